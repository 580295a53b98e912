using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static Lorvolin.Bus.AdminConsole.AcCommon.ModelInfo;
using static Lorvolin.Bus.AdminConsole.AcCommon.SystemAdmin;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 機器基本情報
    /// Model identification: every answer comes from DeviceModelNames, the model lists that the
    /// console fills from its model DB (MainModel.ModelDBTables.cs), so a model the DB does not carry is unknown
    /// and belongs to no class.
    /// </summary>
    public class DeviceInfoBasic
    {
        #region 定義

        /// <summary>
        /// 機器検出の表示エラー (detail code of TargetDeviceInfo.Result). The values are the codes the
        /// console already uses for the same cases: 3015 IP address in use, 28049 model not
        /// supported, 28004 login failed (MainModel.IPRangeResultManualAdd.cs, MainModel.ThumbnailSetData.cs, MainModel.ProgressMessages.cs).
        /// </summary>
        public enum eDispError
        {
            DISP_ERR_DEV_DETECT_EXIST_IP = 3015,
            DISP_ERR_DEV_DETECT_FOREIGN_MODEL = 28049,
            DISP_ERR_DEV_DETECT_LOGIN_FAIL = 28004,
        }

        /// <summary>DevType of MNO switches (MainModel.DetectIPRange.cs)</summary>
        private const int DEVICE_TYPE_MNO = (int)eSaDeviceKinds.MNO;

        #endregion

        #region 型番リスト

        /// <summary>
        /// 機器種別ごとの型番リスト (set by MainModel.ModelDBTables.cs from the model DB). Empty until then.
        /// </summary>
        public static Dictionary<eSaDeviceKinds, ReadOnlyCollection<ModelInfo>> DeviceModelNames { get; set; }
            = new Dictionary<eSaDeviceKinds, ReadOnlyCollection<ModelInfo>>();

        /// <summary>
        /// MNOスイッチの MAC アドレス先頭 (hex digits without separators, e.g. an OUI "0080F0").
        /// Nothing in the code base says which addresses a switch has, so this set is empty until
        /// the caller fills it; IsMNOSwitch is then true for a MAC starting with one of them.
        /// </summary>
        public static HashSet<string> MNOSwitchMacPrefixes { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region 型番変換

        /// <summary>
        /// 型番名から機器種別・型番へ変換
        /// The name is looked up in DeviceModelNames (case-insensitive), first as it is, then without
        /// a maker prefix ("WV-S1132" and "S1132" are the same model). The device type is 0 for
        /// recorders and decoders (decoders are handled as recorders, MainModel.ThemeDeviceList.cs, MainModel.IPRangeResultManualAdd.cs), 1 for cameras
        /// and 4 for MNO switches.
        /// </summary>
        /// <param name="modelName">型番名</param>
        /// <param name="devType">機器種別 (-1 when the name is unknown)</param>
        /// <param name="modelNo">型番 (-1 when the name is unknown)</param>
        /// <returns>true: 変換できた</returns>
        public static bool ChangeModelNo(string modelName, ref int devType, ref int modelNo)
        {
            devType = -1;
            modelNo = -1;
            if (string.IsNullOrWhiteSpace(modelName))
            {
                return false;
            }

            string name = modelName.Trim();
            KeyValuePair<eSaDeviceKinds, ModelInfo>? found = FindByName(name, false) ?? FindByName(name, true);
            if (found == null)
            {
                return false;
            }

            modelNo = found.Value.Value.Value;
            switch (found.Value.Key)
            {
                case eSaDeviceKinds.Camera:
                    devType = eDeviceType.Camera;
                    break;
                case eSaDeviceKinds.MNO:
                    devType = DEVICE_TYPE_MNO;
                    break;
                default:
                    devType = eDeviceType.Recorder;
                    break;
            }
            return true;
        }

        /// <summary>
        /// MNOスイッチか (MAC アドレスで判定: see MNOSwitchMacPrefixes)
        /// </summary>
        /// <param name="mac">MAC アドレス (any separator or none)</param>
        public static bool IsMNOSwitch(string mac)
        {
            string digits = HexDigits(mac);
            if (digits.Length == 0)
            {
                return false;
            }
            return MNOSwitchMacPrefixes.Any(p => p.Length > 0 && digits.StartsWith(HexDigits(p), StringComparison.OrdinalIgnoreCase));
        }

        #endregion

        #region カメラ判定

        /// <summary>BBカメラか</summary>
        public static bool IsModelCameraBB(ModelCamera model)
        {
            return HasCameraAttribute(model, ModelCameraInfo.CameraAttributes.BB);
        }

        /// <summary>Valueカメラか</summary>
        public static bool IsModelCameraValueCam(ModelCamera model)
        {
            return HasCameraAttribute(model, ModelCameraInfo.CameraAttributes.ValueCam);
        }

        /// <summary>H.265 対応カメラか</summary>
        public static bool IsModelH265(ModelCamera model)
        {
            return HasCameraAttribute(model, ModelCameraInfo.CameraAttributes.H265);
        }

        /// <summary>拡張ソフト (KMS) 対応カメラか</summary>
        public static bool IsModelKMS(ModelCamera model)
        {
            return HasCameraAttribute(model, ModelCameraInfo.CameraAttributes.KMS);
        }

        /// <summary>マルチチャンネルカメラか</summary>
        public static bool IsModelMultiChannel(ModelCamera model)
        {
            return HasCameraAttribute(model, ModelCameraInfo.CameraAttributes.MultiChannel);
        }

        /// <summary>
        /// UniPhier S 系カメラか
        /// </summary>
        /// <returns>the model's UniPhier type number (ModelCameraInfo.UniPhierTypes); 0 when it is none
        /// of them or the model is unknown</returns>
        public static int IsModelUniphierS(ModelCamera model)
        {
            ModelCameraInfo info = FindCamera(model);
            return info == null ? (int)ModelCameraInfo.UniPhierTypes.None : (int)info.UniPhierType;
        }

        /// <summary>UniPhier S2 カメラか</summary>
        public static bool IsModelUniphierS2(ModelCamera model)
        {
            return IsModelUniphierS(model) == (int)ModelCameraInfo.UniPhierTypes.UniphierS2;
        }

        #endregion

        #region レコーダー判定

        /// <summary>デコーダーか (the number is one of the decoder models)</summary>
        public static bool IsModelDecoder(ModelRecorder model)
        {
            return Find(eSaDeviceKinds.Decoder, (int)model) != null;
        }

        /// <summary>
        /// NXレコーダーか: a recorder model whose name, without its maker prefix, starts with "NX"
        /// (the DB gives recorders no other mark of the series).
        /// </summary>
        public static bool IsModelRecorderNx(ModelRecorder model)
        {
            ModelInfo info = Find(eSaDeviceKinds.Recorder, (int)model);
            return info != null && WithoutMakerPrefix(info.Name).StartsWith("NX", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>IPアドレス変更可能なレコーダーか</summary>
        public static bool IsModelRecorderIPAddrChangeable(ModelRecorder model)
        {
            var info = Find(eSaDeviceKinds.Recorder, (int)model) as ModelRecorderInfo;
            return info != null && info.IPAddrChange == ModelRecorderInfo.IPAddrChangeable.Changeable;
        }

        #endregion

        #region 内部処理

        private static ModelInfo Find(eSaDeviceKinds kind, int value)
        {
            var names = DeviceModelNames;
            ReadOnlyCollection<ModelInfo> list;
            if (names == null || !names.TryGetValue(kind, out list) || list == null)
            {
                return null;
            }
            return list.FirstOrDefault(m => m != null && m.Value == value);
        }

        private static ModelCameraInfo FindCamera(ModelCamera model)
        {
            return Find(eSaDeviceKinds.Camera, (int)model) as ModelCameraInfo;
        }

        private static bool HasCameraAttribute(ModelCamera model, ModelCameraInfo.CameraAttributes attribute)
        {
            ModelCameraInfo info = FindCamera(model);
            return info != null && info.Has(attribute);
        }

        private static KeyValuePair<eSaDeviceKinds, ModelInfo>? FindByName(string name, bool ignoreMakerPrefix)
        {
            var names = DeviceModelNames;
            if (names == null)
            {
                return null;
            }
            string key = ignoreMakerPrefix ? WithoutMakerPrefix(name) : name;
            foreach (var kind in names)
            {
                if (kind.Value == null)
                {
                    continue;
                }
                foreach (ModelInfo info in kind.Value)
                {
                    if (info == null)
                    {
                        continue;
                    }
                    string candidate = ignoreMakerPrefix ? WithoutMakerPrefix(info.Name) : info.Name;
                    if (string.Equals(candidate, key, StringComparison.OrdinalIgnoreCase))
                    {
                        return new KeyValuePair<eSaDeviceKinds, ModelInfo>(kind.Key, info);
                    }
                }
            }
            return null;
        }

        /// <summary>"WV-S1132" → "S1132" (the part after the first '-'; a name without '-' as it is)</summary>
        private static string WithoutMakerPrefix(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }
            int pos = name.IndexOf('-');
            return pos < 0 ? name.Trim() : name.Substring(pos + 1).Trim();
        }

        private static string HexDigits(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            return new string(text.Where(Uri.IsHexDigit).ToArray());
        }

        #endregion
    }
}
