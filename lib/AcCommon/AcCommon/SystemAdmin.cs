using System.Collections.Generic;
using System.Linq;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// システム管理共通定義
    /// Shared enums and constants of the admin console (device kinds, model numbers, progress states,
    /// destinations). The model enums are also looked up by simple type name from the model DB
    /// ("ModelCamera::NAME" words, MainModel.ConvertWordToEnumValue), so no other type of this assembly
    /// may be named ModelCamera, ModelRecorder, ModelDecoder or ModelMNO.
    /// </summary>
    public static class SystemAdmin
    {
        #region 進捗状態

        /// <summary>
        /// 機器ごとの処理進捗状態 (TargetDeviceInfo.DeviceState)
        /// Values chosen here. The callers name one state several ways: every "finished, see Result"
        /// spelling (End, DevEnd, COMPLETED, Completed, Success, operateCompleted_page2, PHASE_UPDATED)
        /// is the one value End, so a process that reports the end under one name is seen by a
        /// caller that waits for another; the result itself is in TargetDeviceInfo.Result.
        /// </summary>
        public enum eProgressDeviceStates
        {
            /// <summary>未処理</summary>
            none = 0,

            /// <summary>処理中</summary>
            Normal = 1,
            /// <summary>処理中 (HttpHelper)</summary>
            PHASE_UPDATING = Normal,

            /// <summary>処理終了 (結果は Result)</summary>
            End = 2,
            DevEnd = End,
            COMPLETED = End,
            Completed = End,
            Success = End,
            operateCompleted_page2 = End,
            PHASE_UPDATED = End,

            /// <summary>異常終了 (対象外機種、応答なし等)</summary>
            Error = 3,
            ERROR = Error,

            /// <summary>処理対象外</summary>
            Ignore = 4,

            /// <summary>ファイル名取得エラー</summary>
            FileNameGetError = 5,
        }

        #endregion

        #region 機器種別

        /// <summary>
        /// 機器種別 (DeviceInfoBasic.DeviceModelNames keys; also the device type ChangeModelNo gives,
        /// MainModel.Firmware.cs casts it back). Recorder 0 and Camera 1 are the DevType values of the code;
        /// MNO 4 is the type MainModel.DetectIPRange.cs gives a switch; Decoder 3 is the decoder model type of
        /// MainModel.ModelDBWords.cs DevSettingDataInstanceCreate.
        /// </summary>
        public enum eSaDeviceKinds
        {
            Recorder = eDeviceType.Recorder,
            Camera = eDeviceType.Camera,
            Decoder = 3,
            MNO = 4,
        }

        /// <summary>
        /// 機器種別 (TargetDeviceInfo.DevType of the IP range search: REC 0, CAM 1)
        /// </summary>
        public enum DeviceType
        {
            REC = eDeviceType.Recorder,
            CAM = eDeviceType.Camera,
        }

        #endregion

        #region 型番

        /// <summary>
        /// カメラ型番 (TargetDeviceInfo.ModelNo of a camera)
        /// The model DB names these members ("ModelCamera::NAME"). Values chosen here except
        /// WV_SFN311 (311, CertificateMngModel) and DCNV (331: the shared model id key of
        /// MainModel.ModelDBWords.cs and SystemAdmin.Constants.MODEL_NO_331). UN_SET is the "no model" number -1.
        /// </summary>
        public enum ModelCamera
        {
            UN_SET = -1,
            AWRP50 = 1,
            AWW3000 = 2,
            WV_X6541LNT_1a_2b_99 = 3,
            /// <summary>the sample camera of the model DB and of the sample data (value chosen here)</summary>
            CAM_1 = 4,
            WV_SFN311 = 311,
            DCNV = 331,
        }

        /// <summary>
        /// レコーダー型番 (TargetDeviceInfo.ModelNo of a recorder; decoders use ModelDecoder numbers
        /// in the same field). Values chosen here; U400/U500 are the recorders HttpHelper names as
        /// not supported. Decoder numbers (ModelDecoder) start at 1001 so they never equal these.
        /// </summary>
        public enum ModelRecorder
        {
            /// <summary>the sample recorder of the model DB and of the sample data (value chosen here)</summary>
            REC_1 = 1,
            U400 = 400,
            U500 = 500,
        }

        /// <summary>
        /// デコーダー型番 (cast to ModelRecorder by the callers; no member is named by the code: the
        /// model DB may only use names declared here). Values from 1001.
        /// </summary>
        public enum ModelDecoder
        {
        }

        /// <summary>
        /// MNO (スイッチ) 型番 (no member is named by the code: the model DB may only use names
        /// declared here). Values from 2001.
        /// </summary>
        public enum ModelMNO
        {
        }

        #endregion

        #region 仕向け

        /// <summary>
        /// 仕向け (SharedInstance.CountryDestinationType)
        /// J = Japan, P = System (MainModel.VersionUrlsPorts.cs reads the P area node for System), G = Global; China is
        /// the Global destination with ItemInitValueDataClass.CountryIsCh (MainModel.VersionUrlsPorts.cs), so ch = G.
        /// Values chosen here (J first: 0 is the value of an unset destination).
        /// </summary>
        public enum CountryDestinationTypes
        {
            J = 0,
            Japan = J,
            P = 1,
            System = P,
            G = 2,
            Global = G,
            ch = G,
            CountryDestinationTypeL = 3,
        }

        #endregion

        #region 定数

        /// <summary>
        /// 共通定数
        /// </summary>
        public static class Constants
        {
            /// <summary>型番 331 (shared model id key, MainModel.ModelDBWords.cs)</summary>
            public const int MODEL_NO_331 = (int)ModelCamera.DCNV;
        }

        /// <summary>
        /// SA共通定義
        /// </summary>
        public static class SaCommonDefine
        {
            #region 入力可能記号

            /// <summary>
            /// 入力可能記号 (ユーザー名、CGIリスト): every printable ASCII symbol and the space
            /// (MainModel.CgiAndFileUpload.cs checks the raw CGI list lines, with '/', '?', '=', '&amp;' and '#', against it).
            /// </summary>
            public const string ValidSpecialStringsDeviceAccessUserName = " !\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~";

            /// <summary>
            /// 入力可能記号 (機器アクセスユーザー名、ファイル取込): the symbols that fit an HTTP Basic
            /// user name and a CGI query unquoted, so no space, '"', '&amp;', ':' or '\'.
            /// </summary>
            public const string ValidSpecialStringsDeviceAccessUserName2 = "!#$%'()*+,-./;<=>?@[]^_`{|}~";

            /// <summary>
            /// 入力可能記号 (機器アクセスパスワード、ファイル取込): as the user name, and ':' (allowed in a
            /// Basic password).
            /// </summary>
            public const string ValidSpecialStringsDeviceAccessPassword2 = "!#$%'()*+,-./:;<=>?@[]^_`{|}~";

            #endregion

            #region 番号

            /// <summary>
            /// チャンネル番号 (設定ファイル取込の「カメラ番号」列): 0 is the device itself, IN_CH1 the
            /// first channel, CONNECT_DEC2 the highest number accepted. Values chosen here.
            /// </summary>
            public enum ChNo
            {
                IN_CH1 = 1,
                CONNECT_DEC2 = 16,
            }

            /// <summary>
            /// 機器ID: IDs at or above CONNECT_DEC are not registered devices (MainModel.DetectIPRange.cs gives
            /// IP range targets 50000 + n). Value chosen here.
            /// </summary>
            public enum DeviceId
            {
                CONNECT_DEC = 50000,
            }

            /// <summary>
            /// 機器メッセージID (detail code of TargetDeviceInfo.Result)
            /// W_ID_M_CRTDE_CERT_MNG_NOT_SUPPORTED is 28049, the code the console already shows as
            /// "model not supported" (SetDataRequestModel, MainModel.ProgressMessages.cs).
            /// </summary>
            public enum DevMsgIds
            {
                W_ID_M_CRTDE_CERT_MNG_NOT_SUPPORTED = 28049,
            }

            #endregion

            #region 予約ポート

            /// <summary>
            /// 機器が自ら使うサービスのポート (well-known ports: FTP, Telnet, SMTP, DNS, DHCP, TFTP,
            /// HTTP, POP3, NTP, SNMP, HTTPS, RTSP, POP3S, UPnP/SSDP, WS-Discovery, mDNS). Chosen here.
            /// </summary>
            private static readonly int[] ServicePorts =
            {
                20, 21, 23, 25, 42, 53, 67, 68, 69, 80, 110, 123, 161, 162, 443, 554, 995, 1900, 3702, 5353,
            };

            private const int PORT_HTTP = 80;
            private const int PORT_HTTPS = 443;
            private const int PORT_NTP = 123;

            /// <summary>予約ポート (レコーダー HTTP ポート): the service ports other than HTTP's own</summary>
            public static List<int> GetReservedPort_RecHttp()
            {
                return ServicePortsExcept(PORT_HTTP);
            }

            /// <summary>予約ポート (レコーダー HTTPS ポート)</summary>
            public static List<int> GetReservedPort_RecHttps()
            {
                return ServicePortsExcept(PORT_HTTPS);
            }

            /// <summary>予約ポート (カメラ HTTP ポート)</summary>
            public static List<int> GetReservedPort_CamHttp()
            {
                return ServicePortsExcept(PORT_HTTP);
            }

            /// <summary>予約ポート (カメラ HTTPS ポート)</summary>
            public static List<int> GetReservedPort_CamHttps()
            {
                return ServicePortsExcept(PORT_HTTPS);
            }

            /// <summary>予約ポート (ユニキャスト/マルチキャスト ポート): every service port</summary>
            public static List<int> GetReservedPort_UniMulchCast()
            {
                return ServicePorts.ToList();
            }

            /// <summary>予約ポート (アラーム通知ポート): every service port</summary>
            public static List<int> GetReservedPort_Notice()
            {
                return ServicePorts.ToList();
            }

            /// <summary>予約ポート (NTP ポート): the service ports other than NTP's own</summary>
            public static List<int> GetReservedPort_NTP()
            {
                return ServicePortsExcept(PORT_NTP);
            }

            private static List<int> ServicePortsExcept(int ownPort)
            {
                return ServicePorts.Where(p => p != ownPort).ToList();
            }

            #endregion
        }

        #endregion
    }
}
