using System;
using System.Collections.Generic;
using System.Globalization;

namespace Lorvolin.Bus.AdminConsole.AcSettingCtrl
{
    /// <summary>
    /// Setdata変換クラス
    /// Turns a camera's setdata response (DevSettingData.SetDataBefore / SetDataAfter: one item a
    /// line, "NAME,VALUE", as /cgi-bin/setdata answers) into DevSettingData values, through the
    /// setdata rows of the model DB (CgiParamNameGetTable, filled by MainModel.DBfromTableCreate):
    /// a row's CgiParamName is the setdata item, CgiValueName the camera's value word that stands
    /// for the setting value CgiParamValue (RAW_VALUE: the value is taken as it is). Row channel 0
    /// is the device-wide item; channel n is channel index n-1 of the per-channel item.
    /// </summary>
    public class SetdataConversion
    {
        #region プロパティ

        /// <summary>
        /// setdata取得用パラメータテーブル (key = AcSettingCtrl.CgiParamItem value)
        /// </summary>
        public Dictionary<int, List<CgiParamInfo>> CgiParamNameGetTable { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ (empty table until the model DB fills it)
        /// </summary>
        public SetdataConversion()
        {
            CgiParamNameGetTable = new Dictionary<int, List<CgiParamInfo>>();
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// 複製 (the parameter table is read-only data and is shared)
        /// </summary>
        /// <returns>複製</returns>
        public SetdataConversion Clone()
        {
            var ret = new SetdataConversion();
            ret.CgiParamNameGetTable = this.CgiParamNameGetTable;
            return ret;
        }

        /// <summary>
        /// Setdata変換: sets the values read from SetDataBefore into the items, then takes all
        /// current values as the before values (the camera's state).
        /// </summary>
        /// <param name="devData">機器設定</param>
        /// <returns>true: SetDataBefore was read; false: there is no setdata</returns>
        public bool SetdataConversionProc(ref DevSettingData devData)
        {
            var setdata = ParseSetdata(devData.SetDataBefore);
            if (setdata == null)
            {
                return false;
            }

            var devValues = new Dictionary<int, object>();
            var chValues = new Dictionary<KeyValuePair<int, int>, object>();
            ReadItemValues(devData, setdata, devValues, chValues);

            foreach (var kv in devValues)
            {
                if (kv.Value != null)
                {
                    devData.SetItemValue((DevSettingData.DeviceProperty)kv.Key, kv.Value);
                }
            }
            foreach (var kv in chValues)
            {
                if (kv.Value != null)
                {
                    devData.SetItemValue((DevSettingData.DevicePropertyCh)kv.Key.Key, kv.Value, kv.Key.Value);
                }
            }

            //今の値を取得データとする（比較対象）
            devData.SetItemBeforeValue();
            return true;
        }

        /// <summary>
        /// Setdata差分チェック: every item that SetDataAfter (the setdata read after setting) holds
        /// with a value other than the item's current value is listed in DiffErrorDeviceProperty /
        /// DiffErrorDevicePropertyCh (cleared first). No setdata: no difference.
        /// </summary>
        /// <param name="devData">機器設定</param>
        public void SetdataDiffCheck(ref DevSettingData devData)
        {
            devData.DiffErrorDevicePropertyClear();
            while (devData.DiffErrorDevicePropertyCh.Count < devData.ChannelNum - 1)
            {
                devData.DiffErrorDevicePropertyCh.Add(new List<DevSettingData.DevicePropertyCh>());
            }

            var setdata = ParseSetdata(devData.SetDataAfter);
            if (setdata == null)
            {
                return;
            }

            var devValues = new Dictionary<int, object>();
            var chValues = new Dictionary<KeyValuePair<int, int>, object>();
            ReadItemValues(devData, setdata, devValues, chValues);

            foreach (var kv in devValues)
            {
                var prop = (DevSettingData.DeviceProperty)kv.Key;
                object current = null;
                devData.GetItemValue(prop, ref current);
                if (!IsSameValue(current, kv.Value) && !devData.DiffErrorDeviceProperty.Contains(prop))
                {
                    devData.DiffErrorDeviceProperty.Add(prop);
                }
            }
            foreach (var kv in chValues)
            {
                var propCh = (DevSettingData.DevicePropertyCh)kv.Key.Key;
                int ch = kv.Key.Value;
                object current = null;
                devData.GetItemValue(propCh, ref current, ch);
                if (!IsSameValue(current, kv.Value) && !devData.DiffErrorDevicePropertyCh[ch].Contains(propCh))
                {
                    devData.DiffErrorDevicePropertyCh[ch].Add(propCh);
                }
            }
        }

        /// <summary>
        /// 語句リストから値の位置を検索
        /// </summary>
        /// <param name="list">語句リスト</param>
        /// <param name="value">値</param>
        /// <returns>index of the entry with this value, -1 = none (or no list)</returns>
        public int SearchItemProperty(List<LanguageItemInfo> list, int value)
        {
            if (list == null)
            {
                return -1;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Value == value)
                {
                    return i;
                }
            }
            return -1;
        }

        #endregion

        #region 内部メソッド

        /// <summary>
        /// setdata解析: "NAME,VALUE" lines (the first comma splits; a later line of the same name wins)
        /// </summary>
        /// <param name="text">setdata</param>
        /// <returns>name -> value; null when there is no text</returns>
        private static Dictionary<string, string> ParseSetdata(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            var ret = new Dictionary<string, string>();
            foreach (var line in text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int pos = line.IndexOf(',');
                if (pos <= 0)
                {
                    continue;
                }
                ret[line.Substring(0, pos).Trim()] = line.Substring(pos + 1).TrimEnd('\r');
            }
            return ret;
        }

        /// <summary>
        /// 項目値の読み取り. An item whose setdata entry is present but matches none of its value
        /// words gets null.
        /// </summary>
        /// <param name="devData">機器設定 (channel count and item types)</param>
        /// <param name="setdata">setdata</param>
        /// <param name="devValues">DeviceProperty value -> value</param>
        /// <param name="chValues">(DevicePropertyCh value, channel index) -> value</param>
        private void ReadItemValues(DevSettingData devData, Dictionary<string, string> setdata,
            Dictionary<int, object> devValues, Dictionary<KeyValuePair<int, int>, object> chValues)
        {
            if (CgiParamNameGetTable == null)
            {
                return;
            }
            foreach (var paramList in CgiParamNameGetTable.Values)
            {
                foreach (var info in paramList)
                {
                    string raw;
                    if (string.IsNullOrEmpty(info.CgiParamName) || !setdata.TryGetValue(info.CgiParamName, out raw))
                    {
                        continue;
                    }

                    object value = null;
                    bool matched = false;
                    if (info.CgiParamValue == CgiParamInfo.RAW_VALUE)
                    {
                        value = raw;
                        matched = true;
                    }
                    else if (raw == info.CgiValueName)
                    {
                        value = info.CgiParamValue;
                        matched = true;
                    }

                    if (info.ChNo > 0 && info.DevicePropertyCh >= 0)
                    {
                        int ch = info.ChNo - 1;
                        if (ch >= devData.ChannelNum - 1)
                        {
                            continue;
                        }
                        var key = new KeyValuePair<int, int>(info.DevicePropertyCh, ch);
                        if (matched)
                        {
                            chValues[key] = DevSettingData.ConvertByItemType(value, devData.PropertyDataTypeCh, info.DevicePropertyCh);
                        }
                        else if (!chValues.ContainsKey(key))
                        {
                            chValues.Add(key, null);
                        }
                    }
                    else if (info.ChNo == 0 && info.DeviceProperty >= 0)
                    {
                        if (matched)
                        {
                            devValues[info.DeviceProperty] = DevSettingData.ConvertByItemType(value, devData.PropertyDataType, info.DeviceProperty);
                        }
                        else if (!devValues.ContainsKey(info.DeviceProperty))
                        {
                            devValues.Add(info.DeviceProperty, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 値の比較 (by text; bool as 1/0)
        /// </summary>
        private static bool IsSameValue(object current, object read)
        {
            if (current == null || read == null)
            {
                return current == null && read == null;
            }
            return ToCompareText(current) == ToCompareText(read);
        }

        /// <summary>
        /// 比較用文字列
        /// </summary>
        private static string ToCompareText(object value)
        {
            int intValue;
            if (value is bool || value is Enum)
            {
                CgiCreate.TryToInt(value, out intValue);
                return intValue.ToString(CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
