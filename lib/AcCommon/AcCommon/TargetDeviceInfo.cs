using System;
using System.Net;
using System.Threading;
using System.Xml.Serialization;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 処理対象機器情報
    /// One device handed to a batch process (detection, settings, firmware, thumbnails ...): what the
    /// console knows of it, and what the process reports back (DeviceState, Result ...). The model
    /// identification (ChangeModelNo, IsModel*) is DeviceInfoBasic's.
    /// Kept XmlSerializer-friendly (ItemInitValueDataClass.SearchIPRetryList): the address and the
    /// cancel token are not written.
    /// </summary>
    public class TargetDeviceInfo : DeviceInfoBasic
    {
        #region 定義

        /// <summary>
        /// 機器種別 (DevType): the constants of AcCommon.eDeviceType (Recorder 0, Camera 1).
        /// </summary>
        public class eDeviceType : AcCommon.eDeviceType
        {
            private eDeviceType()
            {
            }
        }

        /// <summary>機器種別 (DevType): カメラ</summary>
        public const int DEVICE_TYPE_CAMERA = AcCommon.eDeviceType.Camera;

        #endregion

        #region 機器情報

        /// <summary>機器ID</summary>
        public int Id { get; set; }

        /// <summary>機器種別 (0:レコーダー 1:カメラ 4:MNO -1:不明)</summary>
        public int DevType { get; set; } = -1;

        /// <summary>型番 (SystemAdmin.ModelCamera / ModelRecorder; -1:不明)</summary>
        public int ModelNo { get; set; } = -1;

        /// <summary>型番名</summary>
        public string ModelName { get; set; } = string.Empty;

        /// <summary>型番名の接尾辞 (appended to the model name before it is converted again)</summary>
        public string Suffix { get; set; } = string.Empty;

        /// <summary>統合モデル (InfoIpAddr.IntegrateModel)</summary>
        public int IntegrateModel { get; set; }

        /// <summary>IPアドレス</summary>
        [XmlIgnore]
        public IPAddress IpAddress { get; set; }

        /// <summary>MACアドレス</summary>
        public byte[] MacAddr { get; set; }

        /// <summary>シリアル番号</summary>
        public string SerialNo { get; set; } = string.Empty;

        /// <summary>HTTPポート番号</summary>
        public int HttpPort { get; set; }

        /// <summary>HTTPS 接続</summary>
        public bool Https { get; set; }

        /// <summary>レコーダー HTTPS ポート番号 (0: HTTPS 無効)</summary>
        public int RecHttpsPort { get; set; }

        /// <summary>FTPポート番号</summary>
        public int FtpPort { get; set; }

        /// <summary>Telnetポート番号</summary>
        public int TelnetPort { get; set; }

        /// <summary>ユーザー名</summary>
        public string UserName { get; set; } = string.Empty;

        /// <summary>パスワード</summary>
        public string Password { get; set; } = string.Empty;

        /// <summary>暗号化状態 (DevSettingData.EncryptState)</summary>
        public int EncryptState { get; set; }

        /// <summary>フェールオーバー状態 (DevSettingData.FailOverState)</summary>
        public int FailOverState { get; set; }

        /// <summary>証明書有効期限 (DateTime.MinValue: 不明)</summary>
        public DateTime CertExpiratDate { get; set; } = DateTime.MinValue;

        /// <summary>撮影モード変更あり</summary>
        public bool ImageCaptureModeChanged { get; set; }

        #endregion

        #region ファームウェア

        /// <summary>ファームウェアバージョン</summary>
        public string Version { get; set; } = string.Empty;

        /// <summary>ファームウェアバージョン (拡張ソフト等)</summary>
        public string VersionExt { get; set; } = string.Empty;

        /// <summary>更新後バージョン</summary>
        public string AfterVersion { get; set; } = string.Empty;

        /// <summary>ファームウェアパス 1</summary>
        public string FirmwarePath1 { get; set; } = string.Empty;

        /// <summary>ファームウェアパス 2</summary>
        public string FirmwarePath2 { get; set; } = string.Empty;

        /// <summary>ファームウェアパス 3</summary>
        public string FirmwarePath3 { get; set; } = string.Empty;

        /// <summary>ファームアップ待ち時間 (DevSettingData.FirmVerUpWaitTimeInternal)</summary>
        public int FirmVerUpWaitTime { get; set; }

        /// <summary>ファームアップ方式 (DevSettingData.FirmUploadType)</summary>
        public int FirmVerUpType { get; set; }

        /// <summary>ファームバージョン詳細表示</summary>
        public bool DispFirmVerDetails { get; set; }

        /// <summary>拡張ソフト名 (KMS)</summary>
        public string KMS_AppName { get; set; } = string.Empty;

        #endregion

        #region 一覧表示

        /// <summary>選択</summary>
        public bool CheckBox { get; set; }

        /// <summary>通知対象</summary>
        public bool CheckBoxNotify { get; set; }

        /// <summary>サムネイル対象</summary>
        public bool CheckBoxThumbnail { get; set; }

        /// <summary>状態 (一覧の状態列)</summary>
        public int State { get; set; }

        /// <summary>台数</summary>
        public int Quantity { get; set; }

        /// <summary>メッセージ</summary>
        public string Message { get; set; } = string.Empty;

        #endregion

        #region 処理結果

        /// <summary>処理進捗状態</summary>
        public SystemAdmin.eProgressDeviceStates DeviceState { get; set; } = SystemAdmin.eProgressDeviceStates.none;

        /// <summary>処理結果 (DeviceCtrl.MakeDllRetCode)</summary>
        public int Result { get; set; }

        /// <summary>処理結果 1</summary>
        public bool Result1 { get; set; }

        /// <summary>処理結果 2</summary>
        public bool Result2 { get; set; }

        /// <summary>処理結果 (拡張)</summary>
        public int ResultExt { get; set; }

        /// <summary>キャンセルトークン</summary>
        [XmlIgnore]
        public CancellationTokenSource CancelTokenSrc { get; set; }

        #endregion
    }
}
