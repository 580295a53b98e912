using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Lorvolin.Bus.AdminConsole.AcSettingCtrl
{
    /// <summary>
    /// CGI作成クラス
    /// Builds the setting CGIs of a camera from a DevSettingData, with the parameter tables of
    /// the model DB (MainModel.DBfromTableCreate fills them). The result goes to
    /// DevSettingData.CgiSendTable: one line per CGI kind, "CGI path?name=value&amp;name=value"
    /// (path = CgiKindTable[kind]; values URL-encoded), in CGI kind order.
    /// </summary>
    public class CgiCreate
    {
        #region 定数

        /// <summary>IEEE802.1X CGI parameter: 実行種別 (ExecutionType)</summary>
        private const string IEEE_PARAM_EXECUTION = "ieee8021x_exec";

        /// <summary>IEEE802.1X CGI parameter: 入／切 (IEEE802_1x_Setting)</summary>
        private const string IEEE_PARAM_ONOFF = "ieee8021x";

        /// <summary>IEEE802.1X CGI parameter: EAP方式 (EAPMethods)</summary>
        private const string IEEE_PARAM_EAP_METHOD = "eap_method";

        /// <summary>IEEE802.1X CGI parameter: ユーザーID (UserId)</summary>
        private const string IEEE_PARAM_USER = "eap_user";

        /// <summary>IEEE802.1X CGI parameter: パスワード (Password)</summary>
        private const string IEEE_PARAM_PASSWORD = "eap_pass";

        /// <summary>
        /// メンテナンスモード項目 (the items MainModel.MakeInitializeSettingModel sets)
        /// </summary>
        private static readonly DevSettingData.DeviceProperty[] MaintenanceProperties =
        {
            DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_LAN1,
            DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_LAN2,
            DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_WIFI,
            DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_WMA,
            DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_STREAM,
            DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_EASYSETUP,
            DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_DISPLAY_CAMERA_VIDEO_THETA,
        };

        #endregion

        #region プロパティ

        /// <summary>
        /// 設定用CGIパラメータテーブル (key = AcSettingCtrl.CgiParamItem value; one CgiParamInfo per
        /// value word of the item)
        /// </summary>
        public Dictionary<int, List<CgiParamInfo>> CgiParamNameSetTable { get; set; }

        /// <summary>
        /// setdata取得用パラメータテーブル (shared with SetdataConversion.CgiParamNameGetTable)
        /// </summary>
        public Dictionary<int, List<CgiParamInfo>> CgiParamNameGetTable { get; set; }

        /// <summary>
        /// CGI種別テーブル (key = AcSettingCtrl.CgiKind value, value = CGI path)
        /// </summary>
        public Dictionary<int, string> CgiKindTable { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ (empty tables until the model DB fills them)
        /// </summary>
        public CgiCreate()
        {
            CgiParamNameSetTable = new Dictionary<int, List<CgiParamInfo>>();
            CgiParamNameGetTable = new Dictionary<int, List<CgiParamInfo>>();
            CgiKindTable = new Dictionary<int, string>();
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// 設定CGI作成: the items whose value was changed (DevSettingData change flags), device-wide
        /// and per channel.
        /// </summary>
        /// <param name="devData">機器設定</param>
        public void CgiCreateProc(ref DevSettingData devData)
        {
            devData.CgiSendTable = MakeCgiList(devData, null);
        }

        /// <summary>
        /// メンテナンスモード設定CGI作成: the maintenance-mode items that hold a value, changed or not.
        /// </summary>
        /// <param name="devData">機器設定</param>
        public void CgiCreateProc_Maintenance(ref DevSettingData devData)
        {
            devData.CgiSendTable = MakeCgiList(devData, MaintenanceProperties);
        }

        /// <summary>
        /// IEEE802.1X設定CGI作成 from DevSettingData.IEEE802_1x (the CA certificate file is sent
        /// on its own by the sender; the re-entered password is not sent). No CGI when the model DB
        /// has no IEEE802.1X CGI kind.
        /// </summary>
        /// <param name="devData">機器設定</param>
        public void CreateCgiIEEE802_1x(ref DevSettingData devData)
        {
            var cgiList = new List<string>();
            string path;
            var ieee = devData.IEEE802_1x;
            if (ieee != null && CgiKindTable != null
                && CgiKindTable.TryGetValue((int)AcSettingCtrl.CgiKind.SET_IEEE802_1X, out path))
            {
                var param = new List<KeyValuePair<string, string>>();
                param.Add(new KeyValuePair<string, string>(IEEE_PARAM_EXECUTION, ieee.ExecutionType.ToString(CultureInfo.InvariantCulture)));
                param.Add(new KeyValuePair<string, string>(IEEE_PARAM_ONOFF, ieee.IEEE802_1x_Setting.ToString(CultureInfo.InvariantCulture)));
                param.Add(new KeyValuePair<string, string>(IEEE_PARAM_EAP_METHOD, ieee.EAPMethods.ToString(CultureInfo.InvariantCulture)));
                if (!string.IsNullOrEmpty(ieee.UserId))
                {
                    param.Add(new KeyValuePair<string, string>(IEEE_PARAM_USER, ieee.UserId));
                }
                if (!string.IsNullOrEmpty(ieee.Password))
                {
                    param.Add(new KeyValuePair<string, string>(IEEE_PARAM_PASSWORD, ieee.Password));
                }
                cgiList.Add(MakeCgiLine(path, param));
            }
            devData.CgiSendTable = cgiList;
        }

        #endregion

        #region 内部メソッド

        /// <summary>
        /// CGIリスト作成
        /// </summary>
        /// <param name="devData">機器設定</param>
        /// <param name="onlyProperties">null: changed items; else these device items, changed or not</param>
        /// <returns>one CGI line per CGI kind</returns>
        private List<string> MakeCgiList(DevSettingData devData, DevSettingData.DeviceProperty[] onlyProperties)
        {
            // CGI kind -> parameters (in table order, each name once)
            var paramByKind = new SortedDictionary<int, List<KeyValuePair<string, string>>>();

            if (CgiParamNameSetTable != null && CgiKindTable != null)
            {
                foreach (var paramList in CgiParamNameSetTable.Values)
                {
                    foreach (var info in paramList)
                    {
                        if (!CgiKindTable.ContainsKey(info.CgiParamKinds))
                        {
                            continue;
                        }

                        if (info.DeviceProperty >= 0)
                        {
                            var prop = (DevSettingData.DeviceProperty)info.DeviceProperty;
                            if (onlyProperties != null)
                            {
                                if (Array.IndexOf(onlyProperties, prop) < 0)
                                {
                                    continue;
                                }
                            }
                            else if (!devData.GetValueChangeFlag(prop))
                            {
                                continue;
                            }

                            object value = null;
                            devData.GetItemValue(prop, ref value);
                            string text;
                            if (TryGetCgiValue(info, value, out text))
                            {
                                AddParam(paramByKind, info.CgiParamKinds, info.CgiParamName, text);
                            }
                        }
                        else if (info.DevicePropertyCh >= 0 && onlyProperties == null)
                        {
                            // Channel index ch is model DB channel ch + 1, that is camera
                            // channel ch + 2 (DB channel 0 is the device-wide item, camera channel
                            // 1); a "{0}" in the parameter name takes the camera channel.
                            var propCh = (DevSettingData.DevicePropertyCh)info.DevicePropertyCh;
                            for (int ch = 0; ch < devData.ChannelNum - 1; ch++)
                            {
                                if (!devData.GetValueChangeFlag(propCh, ch))
                                {
                                    continue;
                                }
                                object value = null;
                                devData.GetItemValue(propCh, ref value, ch);
                                string text;
                                if (TryGetCgiValue(info, value, out text))
                                {
                                    string name = string.Format(CultureInfo.InvariantCulture, info.CgiParamName, ch + 2);
                                    AddParam(paramByKind, info.CgiParamKinds, name, text);
                                }
                            }
                        }
                    }
                }
            }

            var cgiList = new List<string>();
            foreach (var kv in paramByKind)
            {
                cgiList.Add(MakeCgiLine(CgiKindTable[kv.Key], kv.Value));
            }
            return cgiList;
        }

        /// <summary>
        /// 設定値をCGI値に変換
        /// </summary>
        /// <param name="info">パラメータ情報</param>
        /// <param name="value">設定値</param>
        /// <param name="text">CGI値</param>
        /// <returns>true: this row gives the value's CGI text</returns>
        private static bool TryGetCgiValue(CgiParamInfo info, object value, out string text)
        {
            text = null;
            if (value == null)
            {
                return false;
            }

            if (info.CgiParamValue == CgiParamInfo.RAW_VALUE)
            {
                text = ToCgiText(value);
                return true;
            }

            int intValue;
            if (!TryToInt(value, out intValue) || intValue != info.CgiParamValue)
            {
                return false;
            }
            text = info.CgiValueName;
            return true;
        }

        /// <summary>
        /// 値の文字列化 (bool as 1/0)
        /// </summary>
        private static string ToCgiText(object value)
        {
            if (value is bool)
            {
                return (bool)value ? "1" : "0";
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 値の整数化 (int, enum, bool or a number text)
        /// </summary>
        internal static bool TryToInt(object value, out int result)
        {
            result = 0;
            if (value == null)
            {
                return false;
            }
            if (value is bool)
            {
                result = (bool)value ? 1 : 0;
                return true;
            }
            if (value is Enum || value is int || value is short || value is long || value is byte)
            {
                result = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                return true;
            }
            return int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer,
                CultureInfo.InvariantCulture, out result);
        }

        /// <summary>
        /// パラメータ追加 (a name already given for the kind is kept)
        /// </summary>
        private static void AddParam(SortedDictionary<int, List<KeyValuePair<string, string>>> paramByKind,
            int kind, string name, string text)
        {
            List<KeyValuePair<string, string>> list;
            if (!paramByKind.TryGetValue(kind, out list))
            {
                list = new List<KeyValuePair<string, string>>();
                paramByKind.Add(kind, list);
            }
            foreach (var param in list)
            {
                if (param.Key == name)
                {
                    return;
                }
            }
            list.Add(new KeyValuePair<string, string>(name, text));
        }

        /// <summary>
        /// CGI文字列作成: "path?name=value&amp;..."
        /// </summary>
        private static string MakeCgiLine(string path, List<KeyValuePair<string, string>> param)
        {
            var sb = new StringBuilder(path);
            for (int i = 0; i < param.Count; i++)
            {
                sb.Append(i == 0 ? "?" : "&");
                sb.Append(param[i].Key);
                sb.Append("=");
                sb.Append(Uri.EscapeDataString(param[i].Value ?? string.Empty));
            }
            return sb.ToString();
        }

        #endregion
    }
}
