using Lorvolin.Bus.AdminConsole.AcSettingCtrl;

namespace Lorvolin.Bus.AdminConsole.AcProtocol
{
    /// <summary>
    /// 機器検出で見つかったカメラ情報 (one reply of BootpCamera.DetectDevices)
    /// </summary>
    public class DetectedDeviceInfoCamera : InfoIpAddr
    {
        /// <summary>
        /// 検出情報の状態
        /// </summary>
        public enum eErrorInformation
        {
            /// <summary>正常 (the reply carried every required item)</summary>
            Normality = 0,
        }

        /// <summary>MACアドレス</summary>
        public byte[] MacAddr { get; set; }

        /// <summary>機種名</summary>
        public string ModelName { get; set; }

        /// <summary>代替機種名 (リワーク時、機種名が不明の場合に使用)</summary>
        public string AltModelName { get; set; }

        /// <summary>カメラタイトル</summary>
        public string CamTitle { get; set; }

        /// <summary>シリアル番号</summary>
        public string SerialNumber { get; set; }

        /// <summary>ファームウェアバージョン (as the device reports it)</summary>
        public string CamVersion { get; set; }

        /// <summary>ユーザー認証状態 (1：認証済み、2：ユーザー認証なし、3：未確認)</summary>
        public int UserAuthState { get; set; }

        /// <summary>HTTPS接続</summary>
        public bool HttpsState { get; set; }

        /// <summary>検出情報の状態</summary>
        public eErrorInformation ErrorInformation { get; set; }
    }
}
