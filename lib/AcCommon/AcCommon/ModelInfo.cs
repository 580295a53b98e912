using System;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 型番情報 (one model of the model DB: its model number and its model name)
    /// Two entries are equal when they are of the same class and carry the same model number, so a
    /// list of them can skip duplicate DB rows with Contains (MainModel.ModelDBTables.cs).
    /// </summary>
    public class ModelInfo
    {
        #region プロパティ

        /// <summary>型番 (value of SystemAdmin.ModelCamera / ModelRecorder / ModelDecoder / ModelMNO)</summary>
        public int Value { get; private set; }

        /// <summary>型番名</summary>
        public string Name { get; private set; }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="value">型番</param>
        /// <param name="name">型番名</param>
        public ModelInfo(int value, string name)
        {
            Value = value;
            Name = name ?? string.Empty;
        }

        #region 比較

        public override bool Equals(object obj)
        {
            var other = obj as ModelInfo;
            return other != null && other.GetType() == GetType() && other.Value == Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region カメラ型番情報

        /// <summary>
        /// カメラ型番情報 (t_model_info row of a camera: model_types, model_info, attributes)
        /// </summary>
        public class ModelCameraInfo : ModelInfo
        {
            /// <summary>
            /// カメラ種別: HD 0, Secom 1 (MainModel.ModelDBTables.cs maps the DB model kinds to these numbers)
            /// </summary>
            public enum CameraTypes
            {
                HD = 0,
                Secom = 1,
            }

            /// <summary>
            /// UniPhier 種別 (t_model_info.model_info of a camera). Values chosen here: 0 none,
            /// 1 UniPhier S, 2 UniPhier S2.
            /// </summary>
            public enum UniPhierTypes
            {
                None = 0,
                UniphierS = 1,
                UniphierS2 = 2,
            }

            /// <summary>
            /// カメラ属性 (t_model_info.attributes of a camera: the sum of these bits). Bits chosen here.
            /// </summary>
            [Flags]
            public enum CameraAttributes
            {
                None = 0,
                /// <summary>BBカメラ</summary>
                BB = 0x01,
                /// <summary>Valueカメラ</summary>
                ValueCam = 0x02,
                /// <summary>H.265 対応</summary>
                H265 = 0x04,
                /// <summary>拡張ソフト (KMS) 対応</summary>
                KMS = 0x08,
                /// <summary>マルチチャンネル</summary>
                MultiChannel = 0x10,
            }

            /// <summary>カメラ種別</summary>
            public CameraTypes CameraType { get; private set; }

            /// <summary>UniPhier 種別</summary>
            public UniPhierTypes UniPhierType { get; private set; }

            /// <summary>カメラ属性</summary>
            public CameraAttributes Attributes { get; private set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public ModelCameraInfo(int value, string name, CameraTypes cameraType, UniPhierTypes uniPhierType, CameraAttributes attributes)
                : base(value, name)
            {
                CameraType = cameraType;
                UniPhierType = uniPhierType;
                Attributes = attributes;
            }

            /// <summary>属性を持つか</summary>
            public bool Has(CameraAttributes attribute)
            {
                return (Attributes & attribute) == attribute;
            }
        }

        #endregion

        #region レコーダー型番情報

        /// <summary>
        /// レコーダー型番情報 (t_model_info row of a recorder: model_info is the IP address changeability)
        /// </summary>
        public class ModelRecorderInfo : ModelInfo
        {
            /// <summary>
            /// IPアドレス変更可否 (t_model_info.model_info of a recorder). Values chosen here.
            /// </summary>
            public enum IPAddrChangeable
            {
                NotChangeable = 0,
                Changeable = 1,
            }

            /// <summary>IPアドレス変更可否</summary>
            public IPAddrChangeable IPAddrChange { get; private set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public ModelRecorderInfo(int value, string name, IPAddrChangeable ipAddrChange)
                : base(value, name)
            {
                IPAddrChange = ipAddrChange;
            }
        }

        #endregion
    }
}
