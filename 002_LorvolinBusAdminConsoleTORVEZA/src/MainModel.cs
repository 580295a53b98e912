/*
 * MainModel is a partial class that holds the console's working state: device setting
 * dictionaries, option data, lookup tables, helper objects built in the constructor, and a
 * one-slot semaphore. InitOptionSetting turns the loaded option data into logger switches and
 * decrypts two download URLs. Initialize fills in a default output directory. InitializeDB creates
 * and seeds the local SQLite file on first run and keeps a restore copy, then publishes a
 * read-only access object and the current basic setting through SingletonHelper. InitializeModelDB
 * builds an in-memory database from script files. InitializeDB logs through SharedInstance.AppLog,
 * which InitOptionSetting replaces with a new logger.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Windows;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.AcForms;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Lorvolin.Bus.AdminConsole.dbAccess;
using utility = Lorvolin.Bus.AdminConsole.AcCommon.Utility;
using appinfo = Lorvolin.Bus.AdminConsole.AcCommon.AppInformation;
using MobileNotification.Model;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class MainModel
    {
        #region フィールド

        private IPDuplicateManager _ipDuplicateMgr;
        /// <summary>
        /// Keyed by an int. The setter is private, so only this class can replace the dictionary.
        /// The constructor creates it empty, so it is non-null from then on.
        /// </summary>
        public Dictionary<int, DevSettingData> DevDataDic { get; private set; }
        /// <summary>
        /// This and the next dictionary are temporary device-setting holders, also created empty in
        /// the constructor.
        /// </summary>
        private Dictionary<int, DevSettingData> _tmpDevDataDic;
        private Dictionary<int, DevSettingData> _tmp2DevDataDic;
        /// <summary>
        /// Reads SharedInstance.Wording on every access instead of keeping its own reference, so it
        /// always returns whatever instance is shared at that moment.
        /// </summary>
        private WordingCtrl WordCtrl { get { return SharedInstance.Wording; } }
        private OptionDataClass _optionData;
        /// <summary>
        /// Returns the same object as _optionData, not a copy, so writes through this property,
        /// such as Initialize setting OutputDirPath, change the shared option state.
        /// </summary>
        public OptionDataClass OptionData { get { return _optionData; } }

        private ExtKindInfoDataClass _extKindData;
        private ExtAppSupportDataClass _extAppData;
        /// <summary>
        /// Reset to false again in the constructor.
        /// </summary>
        private bool _isExistErrDev = false;
        private ExtAppMatchDataClass _extMatchData;
        private ExtAppMatchDeviceDataClass _extAppMatchDeviceData;
        private ExtAppRestrictDataClass _extAppRestrictData;

        //Admin_XML.xmlからのバージョンファイル取得を対応するユーザ
        const string Node_Version_Default = "//xml_data/Version/ADMIN";

        //Admin_XML.xml に記載があるノード名
        const string Node_AreaInfo_P = "//xml_data/ICT_Version/Tool[@area='P']";
        /// <summary>
        /// The area queries pick one Tool element under ICT_Version by its area attribute, one
        /// constant for each of the four area codes.
        /// </summary>
        const string Node_AreaInfo_G = "//xml_data/ICT_Version/Tool[@area='G']";
        const string Node_AreaInfo_J = "//xml_data/ICT_Version/Tool[@area='J']";
        const string Node_AreaInfo_CH = "//xml_data/ICT_Version/Tool[@area='CH']";
        const string Node_Version = "/Ver";
        const string Node_ToolDlUrl = "/ToolDownloadURL";
        /// <summary>
        /// The three Message steps differ only in the lang attribute they match.
        /// </summary>
        const string Node_ToolMessage_J = "/Message[@lang='J']";
        const string Node_ToolMessage_E = "/Message[@lang='E']";
        const string Node_ToolMessage_CH = "/Message[@lang='CH']";
        const string Node_LastUpdated = "/LastUpdated";
        const string Node_NotifyURL = "/NotifyURL";

        private ReportSettingDataClass _reportSettingData;
        private FirmVerDataClass _firmVerData;
        private bool _isTemp = false;

        private List<int> _navigationIDList;
        private NaviMenuDataClass _naviMenuData;
        private Dictionary<int, ThumbnailDataClass> _thumbnailDataList;

        private DeviceModel _objDeviceModel;
        private string _thumbnailTmpPath;
        private string _camStatusLogTmpPath;
        public string _lprResultTmpPath;
        /// <summary>
        /// Public change flags, one for each option area; nothing in this class sets them.
        /// </summary>
        public bool OptionChange_Language;
        public bool OptionChange_ThemeColor;
        public bool OptionChange_NavigationMenu;
        public bool OptionChange_SelNic;
        public bool OptionChange_FontSize;
        public bool OptionChange_Cu980AreaVisible;
        public bool OptionChange_OutputDirPath;
        private DBAccess _objDB;
        private CgiCreate _objCgiCreate;
        private SetdataConversion _objSetdataConversion;
        private ItemWordCtrl _objItemWordCtrl;
        /// <summary>
        /// Maps each device kind to a read-only list of ModelInfo entries. The constructor does not
        /// allocate it.
        /// </summary>
        private Dictionary<SystemAdmin.eSaDeviceKinds, ReadOnlyCollection<ModelInfo>> TypDeviceModelName;
        /// <summary>
        /// Only the first seven int-to-int tables are allocated empty in the constructor.
        /// _modelIdTbl_Rec and every field after it start as null, so code that reads them must
        /// handle null until they are filled.
        /// </summary>
        private Dictionary<int, int> _devicePropertyTbl = null;
        private Dictionary<int, int> _devicePropertyTbl_Ch = null;
        private Dictionary<int, int> _devicePropertyTbl_DayTime = null;
        private Dictionary<int, int> _cgiParamIDTbl = null;
        private Dictionary<int, int> _propertyDataTypeTbl = null;
        private Dictionary<int, int> _propertyDataTypeTbl_Ch = null;
        private Dictionary<int, int> _propertyDataTypeTbl_DayTime = null;
        private Dictionary<int, int> _modelIdTbl_Rec = null;
        private Dictionary<int, int> _modelIdTbl_Cam = null;
        private Dictionary<int, int> _modelIdTbl_Dec = null;
        private List<ComboItemInfo> _modelComboItemList = null;
        private Dictionary<int, int> _channelNumTbl_Cam = null;
        private Dictionary<int, int> _firmUpWaitTimeTbl_Internal_Rec = null;
        private Dictionary<int, int> _firmUpWaitTimeTbl_Display_Rec = null;
        private Dictionary<int, int> _firmUpWaitTimeTbl_Cam = null;
        private Dictionary<int, int> _firmUpWaitTimeTbl_Dec = null;
        private Dictionary<int, int> _firmUploadTypeTbl = null;
        /// <summary>
        /// A nested lookup: an outer int key leads to an inner map from an int to a list of ints.
        /// It starts null.
        /// </summary>
        private Dictionary<int, Dictionary<int, List<int>>> _firmverupCombination_999 = null;
        private Dictionary<int, Dictionary<int, List<int>>> _firmverupCombination_40x = null;
        private ItemInitValueDataClass _itemValue = null;
        private XmlCtrl _adminXmlCtrl;
        private string _explorerOpenPath; // 【MR1-16対応】
        private AuthenticationDataClass _authData;
        private AuthenticateManager _authMgr;
        /// <summary>
        /// With an initial count of 1, at most one caller holds it at a time. It is protected so
        /// derived classes share the same gate.
        /// </summary>
        protected SemaphoreSlim _semaphore;
        private List<int> _dispDevIDList = null; // 【MR2-5対応】
        private bool _isReworkWizard = false;

        // 【MR3-15対応】
        public List<LprResultInfo> _currentLprResultInfo = null;    // 最新ライセンスプレートリーダ判定結果（器機単位）
        public string _currentLprResultPath;                        // 最新ライセンスプレートリーダ判定結果リストJSONファイルの格納ディレクトリ

        #endregion

        #region プロパティ

        /// <summary>
        /// A public auto-property despite its field-style name. It defaults to false.
        /// </summary>
        public bool _basicModeFlg { get; set; }

        public MaterialDesignThemes.Wpf.IBaseTheme ThemeLorD { get; set; }

        public DBAccess ObjDB { get { return _objDB; } }

        public CgiCreate ObjCgiCreate { get { return _objCgiCreate; } }

        public SetdataConversion ObjSetdataConversion { get { return _objSetdataConversion; } }

        public FilterManager FilterMgr { get; set; }

        /// <summary>
        /// PPM対応 端子チェックフラグ
        /// </summary>
        public bool IsPortCheck { get { return _isPortCheck; } set { _isPortCheck = value; } }
        /// <summary>
        /// Backing field for IsPortCheck. It defaults to false.
        /// </summary>
        private bool _isPortCheck;

        #endregion

        // 照会処理と設定処理でデバイス一覧画面の非応答行にて使用するデバイスIDとIPアドレスのテーブル  
        private Dictionary<string, int> _devInfoIpIdTbl;

        // 照会・設定機器のプレーヤ機器（XProtectレコーダ）のIPアドレスリスト
        private List<string> _recorderMachineIps;

        // システム文言エンコード用 _projectName
        private string _projectName = string.Empty;

        #region 外部公開メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MainModel()
        {
            // All three device dictionaries start empty so callers can add entries without null
            // checks.
            this.DevDataDic = new Dictionary<int, DevSettingData>();
            this._tmp2DevDataDic = new Dictionary<int, DevSettingData>();
            this._tmpDevDataDic = new Dictionary<int, DevSettingData>();
            this._ipDuplicateMgr = new IPDuplicateManager();
            this._naviMenuData = new NaviMenuDataClass();
            this._optionData = new OptionDataClass();
            this._reportSettingData = new ReportSettingDataClass();
            this._thumbnailDataList = new Dictionary<int, ThumbnailDataClass>();

            this._extKindData = new ExtKindInfoDataClass();
            this._extAppData = new ExtAppSupportDataClass();
            this._extMatchData = new ExtAppMatchDataClass();
            this._extAppMatchDeviceData = new ExtAppMatchDeviceDataClass();
            this._extAppRestrictData = new ExtAppRestrictDataClass();
            this._isExistErrDev = false;

            this._objDeviceModel = new DeviceModel();
            this._objCgiCreate = new CgiCreate();
            this._objSetdataConversion = new SetdataConversion();
            this._objItemWordCtrl = new ItemWordCtrl();

            this._devicePropertyTbl = new Dictionary<int, int>();
            this._devicePropertyTbl_Ch = new Dictionary<int, int>();
            this._devicePropertyTbl_DayTime = new Dictionary<int, int>();
            this._cgiParamIDTbl = new Dictionary<int, int>();
            this._propertyDataTypeTbl = new Dictionary<int, int>();
            this._propertyDataTypeTbl_Ch = new Dictionary<int, int>();
            this._propertyDataTypeTbl_DayTime = new Dictionary<int, int>();

            // 照会/設定処理のIPアドレスと対応する行の背景色変更用のデータテーブル
            this._devInfoIpIdTbl = new Dictionary<string, int>();

            // 照会・設定機器がレコーダ（XProtectレコーダ）の場合のIPアドレスリスト
            this._recorderMachineIps = new List<string>();

            this._itemValue = new ItemInitValueDataClass();
            // The FilterManager is built with a null argument.
            FilterMgr = new FilterManager(null);
            _authData = new AuthenticationDataClass();
            _authMgr = new AuthenticateManager();

            // 初期起動ファイルからの再作成フラグ
            _isReworkWizard = false;

            // One slot, so the semaphore acts as a mutual-exclusion gate.
            _semaphore = new SemaphoreSlim(1);
        }

        /// <summary>
        /// オプション情報の初期化(OPTION.XML)
        /// </summary>
        public void InitOptionSetting()
        {
            // ログ準備
            _itemValue.Logging = (_optionData.Log != null && _optionData.Log.Logging.HasValue) ? _optionData.Log.Logging == 1 : true;
            SharedInstance.EnableLog = _itemValue.Logging;
            _itemValue.LogInformation = (_optionData.Log != null && _optionData.Log.Information.HasValue) ? _optionData.Log.Information == 1 : true;
            // Verbose behaves differently: it is on only when explicitly 1, so a missing Log
            // section or a null value leaves it off.
            _itemValue.LogVerbose = (_optionData.Log != null && _optionData.Log.Verbose == 1) ? true : false;
            _itemValue.LogError = (_optionData.Log != null && _optionData.Log.Error.HasValue) ? _optionData.Log.Error == 1 : true;
            _itemValue.LogWarning = (_optionData.Log != null && _optionData.Log.Warning.HasValue) ? _optionData.Log.Warning == 1 : true;
            _itemValue.LogCritical = (_optionData.Log != null && _optionData.Log.Critical.HasValue) ? _optionData.Log.Critical == 1 : true;
            // Debug output is forced off whatever the option file says.
            _itemValue.LogDebug = false;
            // The retention count falls back to 90 when the option is absent.
            _itemValue.LogMaxCnt = (_optionData.Log != null && _optionData.Log.LogMaxCnt != null) ? (int)_optionData.Log.LogMaxCnt : 90;

            // Builds a new shared logger, replacing any earlier one, and then copies each output
            // switch from _itemValue onto it.
            SharedInstance.AppLog = new AppLogCtrl(null, _itemValue.Logging);
            SharedInstance.AppLog.Output_I = _itemValue.LogInformation;
            SharedInstance.AppLog.Output_V = _itemValue.LogVerbose;
            SharedInstance.AppLog.Output_E = _itemValue.LogError;
            SharedInstance.AppLog.Output_W = _itemValue.LogWarning;
            SharedInstance.AppLog.Output_C = _itemValue.LogCritical;
            SharedInstance.AppLog.Output_D = _itemValue.LogDebug;
            // ログ保存期間の変更
            SharedInstance.AppLog.LocCnt = _itemValue.LogMaxCnt;
            // Apacheログ削除の閾値（ログ保存期間と統一）
            SharedInstance.AppLog.LocCnt = SingletonHelper.Instance.apache_log_save_day;
            // Runs after every output switch and LocCnt have been assigned.
            SharedInstance.AppLog.InitialSettintLog();

            // バージョンファイル取得用URLの取得
            AESCryptographyManager aesCryptoMgr = new AESCryptographyManager(3);
            try
            {
                // When the option string is empty, _itemValue keeps its current URL. When
                // DecodeHash throws, the URL becomes an empty string and startup continues instead
                // of failing.
                if (!string.IsNullOrEmpty(_optionData.ToolVerDataURL))
                    _itemValue.ToolVerDataURL = aesCryptoMgr.DecodeHash(_optionData.ToolVerDataURL);
            }
            catch
            {
                _itemValue.ToolVerDataURL = string.Empty;
            }

            // ツール本体取得用URLの取得
            try
            {
                // Same handling as the version URL: an empty option leaves the value untouched,
                // and a decode failure gives an empty string.
                if (!string.IsNullOrEmpty(_optionData.ToolDownloadURL))
                    _itemValue.ToolDownloadURL = aesCryptoMgr.DecodeHash(_optionData.ToolDownloadURL);
            }
            catch
            {
                _itemValue.ToolDownloadURL = string.Empty;
            }

            Utility.CompressLogFile(0);
        }

        /// <summary>
        /// 画面設定情報の初期化(INIT.xml)
        /// </summary>
        public void Initialize()
        {
            // OutputDirPath must be non-null here because .Length is read directly. Only an empty
            // path is replaced.
            if (OptionData.OutputDirPath.Length <= 0)
            {
                // 部品の中で絶対パスが欲しいため絶対パスで保存
                OptionData.OutputDirPath = GetDeskTopToolDir();
            }
        }

        public void InitializeDB()
        {
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Information, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "データベース初期化", "開始");

            // existsDB becomes false only when MNT.db is missing. createDB means initialization
            // failed: when it is true, no access object is published and the final log records
            // failure.
            bool existsDB = true;
            bool createDB = false;
            // The main file and its restore copy sit side by side under AppDataPath.
            string dbFile = Path.Combine(SharedInstance.AppDataPath, "MNT.db");
            string dbFileBK = Path.Combine(SharedInstance.AppDataPath, "MNT_Restore.db");
            try
            {
                // Cleared on every call and set true again only at the end of the first-run
                // branch.
                SingletonHelper.Instance.IsDbNotExist = false;

                // データベースファイルの作成、存在テーブル、フィールドの確認
                if (!File.Exists(dbFile))
                {
                    existsDB = false;
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Information, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "データベース初期化", "Mainデータベース初期化");
                    // Creates the parent folder if it is missing, so the database file can be
                    // written there.
                    DirectoryInfo di = Directory.GetParent(dbFile);
                    if (!Directory.Exists(di.FullName))
                        Directory.CreateDirectory(di.FullName);
                    // 初回はデータベースファイルは存在しない
                    SQLiteAccess.CreateDatabase(dbFile, false, SingletonHelper.Instance.SqliteDBPassWord);
                    DBAccess objMainDbAccess = new DBAccess(dbFile, SingletonHelper.Instance.SqliteDBPassWord);
                    objMainDbAccess.innerDBOpen();

                    // MNT.dbデータベース用定義ファイルを実行
                    if (objMainDbAccess.Exec(@"pragma encoding=utf8;
DROP TABLE IF EXISTS t_basic_setting;
CREATE TABLE [t_basic_setting](
  [index] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL UNIQUE, 
  [tool_id] VARCHAR(20) UNIQUE, 
  [tool_name] VARCHAR(70) NOT NULL DEFAULT 'Notification Tool', 
  [tool_port] VARCHAR(5) NOT NULL DEFAULT 1818, 
  [tool_pass] VARCHAR(100), 
  [server_url] VARCHAR(100) NOT NULL, 
  [server_user] VARCHAR(100) NOT NULL, 
  [server_password] VARCHAR(100) NOT NULL, 
  [created] DATETIME, 
  [modified] DATETIME);
  
DROP TABLE IF EXISTS t_terminal;
CREATE TABLE [t_terminal](
  [terminal_id] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL UNIQUE, 
  [device_type] VARCHAR(10) NOT NULL, 
  [device_code] VARCHAR(100) NOT NULL UNIQUE, 
  [device_name] VARCHAR(100) NOT NULL, 
  [notify_id] VARCHAR(300), 
  [model] VARCHAR(100) NOT NULL, 
  [os] VARCHAR(100) NOT NULL, 
  [version] VARCHAR(100) NOT NULL, 
  [permit_flg] BOOL NOT NULL DEFAULT true, 
  [thumbnail_flg] BOOL NOT NULL DEFAULT true, 
  [utc_time] VARCHAR(30), 
  [timezone] VARCHAR(10), 
  [cur_time] VARCHAR(20), 
  [created] DATETIME, 
  [modified] DATETIME);

DROP TABLE IF EXISTS t_machines;
CREATE TABLE [t_machines] (
	[machine_name]	VARCHAR(100),
	[machine_model]	VARCHAR(20),
	[machine_mac]	VARCHAR(100),
	[machine_serial]	VARCHAR(20),
	[machine_version]	VARCHAR(20),
	[machine_host]	VARCHAR(256) NOT NULL,
	[machine_port]	VARCHAR(5) NOT NULL DEFAULT 80,
	[machine_user]	VARCHAR(100) NOT NULL,
	[machine_password]	VARCHAR(100) NOT NULL,
	[machine_type]	TINYINT NOT NULL DEFAULT 0,
	[machine_ssl]	TINYINT NOT NULL DEFAULT 0,
	[created]	DATETIME,
	[modified]	DATETIME,
	UNIQUE([machine_mac])
);

DROP TABLE IF EXISTS t_thumbnail_setting;  
CREATE TABLE [t_thumbnail_setting](
  [thumbnail_host] VARCHAR(256) NOT NULL, 
  [thumbnail_port] VARCHAR(5) NOT NULL DEFAULT 443, 
  [thumbnail_used] BOOL NOT NULL DEFAULT false, 
  [created] DATETIME, 
  [modified] DATETIME);

DROP TABLE IF EXISTS t_maintenance; 
CREATE TABLE [t_maintenance](
  [index] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL UNIQUE, 
  [start] DATETIME NOT NULL, 
  [end] DATETIME NOT NULL, 
  [link_jp] VARCHAR(100), 
  [link_en] VARCHAR(100), 
  [unshow] BOOL DEFAULT false, 
  [created] DATETIME
);

DROP TABLE IF EXISTS t_recorders;
CREATE TABLE t_recorders(
  [recorder_mac] VARCHAR(100), 
  [camera_ch] TINYINT NOT NULL DEFAULT 0, 
  [camera_host] VARCHAR(256) NOT NULL, 
  [camera_port] VARCHAR(5) NOT NULL DEFAULT 80, 
  [camera_user] VARCHAR(100) NOT NULL, 
  [camera_password] VARCHAR(100) NOT NULL, 
  [camera_ssl] TINYINT NOT NULL DEFAULT 0, 
  [created] DATETIME, 
  [modified] DATETIME,
  UNIQUE([recorder_mac],[camera_host],[camera_port])
);") != 0)
                    {
                        // 不要なデータベスファイルを削除
                        objMainDbAccess.innerDBClose();
                        File.Delete(dbFile);
                        createDB = true;
                    }

                    // MNT.dbデータベース用初期化ファイルを実行
                    if (objMainDbAccess.Exec(@"pragma encoding=utf8;
DELETE FROM t_basic_setting ; 
INSERT INTO t_basic_setting ( [index] , tool_name , tool_port , tool_pass , server_url , server_user , server_password , created ) 
       VALUES ( 1, 'Notification Tool' , '1818' , '' , 'https://203.0.113.10:4433/MobileNotification/client' , 'notify_user' , '<SERVER_PASSWORD>' , datetime('now') ) ; 

DELETE FROM t_thumbnail_setting ; 
INSERT INTO t_thumbnail_setting ( [thumbnail_host] , [thumbnail_port], [thumbnail_used], [created] ) 
       VALUES ( '192.168.1.1' , '443', 'false', datetime('now')) ; 
") != 0)
                    {
                        // 不要なデータベスファイルを削除
                        objMainDbAccess.innerDBClose();
                        File.Delete(dbFile);
                        createDB = true;
                    }

                    // Reached whether or not the scripts succeeded. It tells later code that this
                    // run began without a database file.
                    SingletonHelper.Instance.IsDbNotExist = true;
                }

                // An existing database skips this block entirely, because existsDB is false only
                // after the first-run branch. A fresh file whose scripts failed skips it as well.
                if (!existsDB && !createDB)
                {
                    // DB情報取得
                    BasicSettingModel retModel = Utility.ReadServerInfo() is ServerInfo info ? new BasicSettingModel { server_url = info.server_url, server_user = info.server_user, server_password = info.server_password } : null;
                    if (retModel != null)
                    {
                        // パスワード解析
                        retModel.tool_pass = _authMgr.DecodeUserPass(_authData.TORVEZA.Password);
                        // If writing the default basic setting fails, the new file is deleted and
                        // the run counts as failed.
                        if (!BasicSettingModel.InitDefaultBasicSetting(retModel))
                        {
                            // DB情報取得天にエラが発生した場合はDBを初期化し、初期化ツールを再実行
                            File.Delete(dbFile);
                            createDB = true;
                        }
                    }

                    // Always true here, since the outer condition already requires a fresh file.
                    // Any older restore copy is removed first so File.Copy does not meet an
                    // existing target.
                    if (!existsDB)
                    {
                        // バックアップ用最新データベースファイルを作成
                        if (File.Exists(dbFileBK))
                            File.Delete(dbFileBK);
                        File.Copy(dbFile, dbFileBK);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the steps above is logged, then both the main and restore files
                // are deleted and createDB is set, so the next start rebuilds from scratch.
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "データベース初期化異常発生", ex.Message, ex.StackTrace);

                // DB情報取得天にエラが発生した場合はDBを初期化し、初期化ツールを再実行
                File.Delete(dbFile);
                // リストア用DBも消去
                File.Delete(dbFileBK);
                createDB = true;
            }

            // アプリケーションで使用するデータベクラス準備
            if (!createDB)
            {
                // Runs only on success. It opens a read-only accessor on the same MNT.db path with
                // the shared password.
                SingletonHelper.Instance.ReadOnlyDbAccess = new DBAccess(Path.Combine(SharedInstance.AppDataPath, "MNT.db"),
                                                                         SingletonHelper.Instance.SqliteDBPassWord);

                // The stored basic setting becomes the current one. If its tool_pass is empty and
                // a login password is available, the password is copied in and written back to the
                // database.
                SingletonHelper.Instance.CurrentBasicSetting = BasicSettingModel.GetSetting();
                if (string.IsNullOrEmpty(SingletonHelper.Instance.CurrentBasicSetting.tool_pass))
                {
                    // ログイン時は設定ファイルにパスワードがなく初回起動時にセットするため、設定ファイル情報を再更新
                    if (!string.IsNullOrEmpty(SingletonHelper.Instance.LoginPassWord))
                    {
                        SingletonHelper.Instance.CurrentBasicSetting.tool_pass = SingletonHelper.Instance.LoginPassWord;
                        BasicSettingModel.UpdateDB(SingletonHelper.Instance.CurrentBasicSetting);
                    }
                }
            }

            // Logs 完了 when createDB is false and 失敗 when it is true.
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Information, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "データベース初期化", createDB ? "失敗" : "完了");
        }

        /// <summary>
        /// DBの中に、モデル管理用テーブルを作る
        /// </summary>
        public void InitializeModelDB()
        {
            // Every call replaces _objDB with a fresh in-memory database, which ObjDB then
            // exposes. Earlier tables are discarded rather than merged.
            this._objDB = new DBMemAccess();

            // Runs the two script files from DataPath one after the other before the
            // table-building steps.
            this._objDB.ExecFromFile(Path.Combine(SharedInstance.DataPath, TORVEZA_DBCreate));
            this._objDB.ExecFromFile(Path.Combine(SharedInstance.DataPath, TORVEZA_DBInsert));
            this.DBfromTableCreate();
            // _objItemWordCtrl is passed by ref, so the callee may replace the instance this class
            // holds.
            this.DBfromWordsTableCreate(ref this._objItemWordCtrl);
        }

        #endregion
    }
}
