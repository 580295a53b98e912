/*
 * Reads and writes the thumbnail-server setting and the tables of registered devices and recorder
 * cameras in the local MNT.db SQLite store. Where a change must first be confirmed, it contacts a
 * remote server or the device over HTTP. Reads go through the shared
 * SingletonHelper.Instance.ReadOnlyDbAccess. Each write opens its own DBAccess, runs one SQL batch
 * inside a transaction, commits only when Exec returns 0, and then passes the same SQL to
 * Utility.WriteDbRestore. UpdateSetting posts to the server and calls UpdateDB only after a
 * success reply. UpdateMachine queries the device, stores recorder cameras through SaveRecordInfo,
 * and then inserts or updates the machine row. Most methods log a failure and return null, false
 * or -1 instead of throwing; UpdateSetting rethrows server errors as ServerException.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Lorvolin.Bus.AdminConsole.dbAccess;
using Lorvolin.Bus.AdminConsole.TORVEZA;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security;

namespace MobileNotification.Model
{
    
    /// <summary>
    /// Acts both as a bindable thumbnail-setting model (the three notifying properties) and as a
    /// device record (the Device* properties). The static methods here fill one half or the other,
    /// not both: GetSetting fills the thumbnail fields, and GetDevices and UpdateMachine fill the
    /// device fields.
    /// </summary>
    public class ThumbnailSettingModel : NotifyObject
    {
        /// <summary>UpdateSetting の結果 (1: saved)</summary>
        public enum PortChangeResult { ChangeSuccess = 1 }
        
        #region メンバーフィールド

        private string _thumbnail_host;
        private string _thumbnail_port;
        private bool _thumbnail_used;
        #endregion

        #region メンバープロパティ

        /// <summary>
        /// Each setter stores the value and raises PropertyChanged with the property's own name,
        /// even when the value is unchanged, so bound views refresh on every assignment.
        /// </summary>
        public string thumbnail_host
        {
            get { return _thumbnail_host; }
            set
            {
                _thumbnail_host = value;
                this.RaisePropertyChanged("thumbnail_host");
            }
        }

        public string thumbnail_port
        {
            get { return _thumbnail_port; }
            set
            {
                _thumbnail_port = value;
                this.RaisePropertyChanged("thumbnail_port");
            }
        }

        public bool thumbnail_used
        {
            get { return _thumbnail_used; }
            set
            {
                _thumbnail_used = value;
                this.RaisePropertyChanged("thumbnail_used");
            }
        }

        /// <summary>
        /// The Device* properties are plain auto-properties that raise no change notification.
        /// Views bound to them will not see later changes unless they are rebound.
        /// </summary>
        public string DeviceAddr { get; set; }
        public string DeviceName { get; set; }
        public string DeviceHost { get; set; }
        public string DevicePort { get; set; }
        public int DeviceTypeValue { get; set; }
        public int DeviceSSLValue { get; set; }
        public string DeviceUser { get; set; }
        /// <summary>
        /// GetDevices builds this as a read-only SecureString. UpdateMachine turns it back into a
        /// plain string through SecureStringEx for the HTTP calls and the machine_password column.
        /// </summary>
        public SecureString DevicePassword { get; set; }
        #endregion

        #region 公開メソッド
        

        /// <summary>
        /// DBからサムネイル設情報定を取得
        /// </summary>
        /// <returns></returns>
        public static ThumbnailSettingModel GetSetting()
        {
            try
            {
                DataTable dbData = new DataTable();
                // Only the row with rowid 1 is read. The table is treated as holding one settings
                // row, and UpdateDB targets the same row.
                SingletonHelper.Instance.ReadOnlyDbAccess.SelectDB(dbData, "select *  from t_thumbnail_setting where rowid = 1");
                // Anything other than exactly one row returns null. Callers cannot tell a missing
                // row apart from the null returned after an exception.
                if (dbData != null && dbData.Rows.Count == 1)
                {
                    // thumbnail_used is stored as text. Convert.ToBoolean accepts "True" or
                    // "False" in any case, which matches what UpdateDB writes. An empty or DBNull
                    // value, or any other text, throws and ends in the catch with null.
                    ThumbnailSettingModel model = new ThumbnailSettingModel
                    {
                        thumbnail_host = dbData.Rows[0]["thumbnail_host"].ToString(),
                        thumbnail_port = dbData.Rows[0]["thumbnail_port"].ToString(),
                        thumbnail_used = Convert.ToBoolean(dbData.Rows[0]["thumbnail_used"].ToString())
                    };                                     
                    return model;
                }
                return null;
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "サムネイル設定取得の時異常発生", e.Message, e.StackTrace, "");
                return null;
            }
        }

        /// <summary>
        /// サムネイル設定情報更新
        /// </summary>
        /// <param name="model">サムネイル設定情報モデル</param>
        /// <returns>更新ったか</returns>
        public static int UpdateSetting(ThumbnailSettingModel model)
        {
            try
            {
                // Starts at 0. That is the final result when the server accepts the change, the
                // local DB update fails, and the system-info step neither reports maintenance nor
                // an error.
                int retValue = 0;

                // Prefers the cached basic setting and loads it from storage only when none is
                // cached. Its server_url and credentials are used for the post.
                BasicSettingModel settings = SingletonHelper.Instance.CurrentBasicSetting ?? BasicSettingModel.GetSetting();
                RequestData sendDatas = new RequestData(true);
                // Host and port are only sent when the thumbnail feature is enabled. Otherwise
                // those fields keep whatever RequestData(true) gives them.
                if (model.thumbnail_used)
                {
                    sendDatas.thumbnail_host = model.thumbnail_host;
                    sendDatas.thumbnail_port = model.thumbnail_port;
                }
                sendDatas.operation = "setup-basic";
                // A null response or null result makes the Equals call below throw. The general
                // catch then turns that into -1.
                ResponseData resData = HttpHelper.BasicAuthPost(settings.server_url, sendDatas, settings.server_user, settings.server_password);
                // The local DB is written only after the server replies with exactly "success"
                // (case-sensitive). A rejected change therefore never reaches MNT.db.
                if (resData.result.Equals("success"))
                {
                    //DB更新
                    if (UpdateDB(model))
                    {
                        retValue = 1;
                    }


                    //システム情報更新、メンテナンス対応
                    try
                    {
                        // The reply's system info is applied even if UpdateDB failed, and its
                        // outcome can override retValue. A state of 2 gives 3, any negative state
                        // gives -4, and any other state keeps the 1 or 0 set above.
                        int sysState = SystemModel.UpdateSystemInfo(resData.system);                        
                        if (sysState == 2) //メンテナンス対応
                        {
                            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "サムネイル設定更新：システム情報更新、メンテナンスある");
                            retValue = 3;
                        }
                        else if (sysState < 0) //サーバ通信エラー
                        {
                            retValue = -4;
                        }
                    }
                    catch (ServerException ex)
                    {
                        // A ServerException from the system-info step is absorbed here as -4
                        // instead of reaching the outer handler, so the caller gets a code rather
                        // than an exception.
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "サムネイル設定更新通信エラー-メンテナンス", ex.Message, ex.StackTrace, "");
                        retValue = -4;
                    }

                    return retValue;
                }
                else
                {
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "サムネイル設定更新通信エラー", resData.error_code, resData.result);
                    // A non-success reply is logged and thrown. The outer ServerException handler
                    // logs it a second time and rethrows, so callers of UpdateSetting must catch
                    // ServerException.
                    throw new ServerException(resData.result, resData.error_code);
                }
            }
            catch (ServerException ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "サムネイル設定更新通信エラー", ex.Message, ex.StackTrace);
                // The new instance keeps the message and ErrorCode but starts a fresh stack trace;
                // the original trace survives only in the log line above.
                throw new ServerException(ex.Message, ex.ErrorCode);
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "サムネイル設定更新の時異常発生", e.Message, e.StackTrace);
                // Any other failure, such as a null model or a failed settings lookup, is logged
                // and reported as -1.
                return -1;
            }
        }

        /// <summary>
        /// サムネイル設定情報をDBに更新
        /// </summary>
        /// <param name="model">サムネイル設定情報</param>
        /// <returns>更新ったか</returns>
        public static bool UpdateDB(ThumbnailSettingModel model)
        {
            try
            {
                // Builds one UPDATE for rowid 1. The bool concatenates as "True" or "False", the
                // same form GetSetting parses back. modified is local time formatted as yyyy/MM/dd
                // HH:mm:ss.
                string sSql = "update t_thumbnail_setting set thumbnail_host ='" +
                           EscapeSql(model.thumbnail_host) + "',     thumbnail_port ='" +
                           EscapeSql(model.thumbnail_port) + "',     thumbnail_used ='" +
                           model.thumbnail_used + "',     modified = '" +
                           DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") +
                           "' where rowid = 1";
                if (!string.IsNullOrEmpty(sSql))
                {
                    // Opens a fresh connection to MNT.db under the app data path with the
                    // configured SQLite password, separate from the shared read-only access used
                    // by the readers.
                    DBAccess dba = new DBAccess(Path.Combine(SharedInstance.AppDataPath, "MNT.db"), SingletonHelper.Instance.SqliteDBPassWord);
                    dba.innerDBOpen();
                    dba.innerBeginTransaction();
                    // Exec returning 0 is treated as success. Any other value is logged, rolled
                    // back, and reported as false.
                    if (dba.Exec(sSql) == 0)
                    {
                        // Commit and close happen before the SQL is passed to
                        // Utility.WriteDbRestore, so only committed statements are passed on.
                        dba.innerCommit();
                        dba.innerDBClose();

                        //write
                        Utility.WriteDbRestore(sSql);
                        return true;
                    }
                    else
                    {
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "サムネイル設定DB更新失敗");
                        dba.innerRollback();
                        dba.innerDBClose();
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "サムネイル設定DB更新の時異常発生", e.Message, e.StackTrace, "");
                // Exceptions during open, exec or commit come back as false, the same as a failed
                // Exec.
                return false;
            }
        }
        
        /// <summary>
        /// 機器情報を取得
        /// </summary>
        /// <returns></returns>
        public static List<ThumbnailSettingModel> GetDevices()
        {
            try
            {
                // Rows come from MachineModel.GetDataFromDB. No rows gives an empty list. Any
                // exception, for example int.Parse on a non-numeric machine_type or machine_ssl,
                // discards the whole list and returns null.
                DataTable dt = MachineModel.GetDataFromDB();
                List<ThumbnailSettingModel> list = new List<ThumbnailSettingModel>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        // DeviceAddr is left unset here; within this class only UpdateMachine
                        // assigns it, from the device's reply.
                        ThumbnailSettingModel model = new ThumbnailSettingModel();
                        model.DeviceName = row["machine_name"].ToString();
                        model.DeviceTypeValue = int.Parse(row["machine_type"].ToString());
                        model.DeviceSSLValue = int.Parse(row["machine_ssl"].ToString());
                        model.DeviceHost = row["machine_host"].ToString();
                        model.DevicePort = row["machine_port"].ToString();
                        model.DeviceUser = row["machine_user"].ToString();
                        // Copies the stored password one character at a time into a SecureString
                        // and seals it with MakeReadOnly, so later code can read it but not append
                        // to it.
                        string passStr = row["machine_password"].ToString();
                        SecureString pwd = new SecureString();
                        foreach (var keyChar in passStr)
                        {
                            pwd.AppendChar(keyChar);
                        }
                        pwd.MakeReadOnly();
                        model.DevicePassword = pwd;
                        list.Add(model);
                    }
                }
                return list;
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "サムネイル設定取得の時異常発生", e.Message, e.StackTrace, "");
                return null;
            }
        }

        /// <summary>
        /// DB機器情報削除
        /// </summary>
        /// <param name="host"></param>
        public static void DeleteDevice(string host, string port)
        {
            try
            {
                string sSql = "";
                // Host and port together identify a device. UpdateMachine uses the same pair as
                // its UPDATE key, and HasDeviceHostPort uses it for lookup.
                sSql = "delete from t_machines where machine_host = '" + EscapeSql(host) + "'       and machine_port = '" + EscapeSql(port) + "'";
                DBAccess dba = new DBAccess(Path.Combine(SharedInstance.AppDataPath, "MNT.db"), SingletonHelper.Instance.SqliteDBPassWord);
                dba.innerDBOpen();
                dba.innerBeginTransaction();
                if (dba.Exec(sSql) == 0)
                {
                    dba.innerCommit();

                    //write
                    Utility.WriteDbRestore(sSql);
                }
                else
                {
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "機器データ削除失敗");
                    dba.innerRollback();
                }
                // Close runs after either the commit or the rollback.
                dba.innerDBClose();
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed. With a void return, the caller cannot tell
                // a failed delete from a successful one.
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "機器データ削除の時異常発生", e.Message, e.StackTrace, "");
            }
        }
       
        /// <summary>
        /// ホストとポートのが存在チェック
        /// </summary>
        /// <param name="host">ホスト</param>
        /// <param name="port">ポート</param>
        /// <returns>存在か</returns>
        public static bool HasDeviceHostPort(string host, string port)
        {
            try
            {
                DataTable dbData = new DataTable();
                SingletonHelper.Instance.ReadOnlyDbAccess.SelectDB(dbData, "select * from t_machines where machine_host = '" + EscapeSql(host) + "'       and machine_port = '" + EscapeSql(port) + "'");
                // Returns true only for exactly one match. No rows, two or more rows with the same
                // host and port, or an exception all give false.
                if (dbData != null && dbData.Rows.Count == 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "ホストとポート存在チェックの時異常発生", e.Message, e.StackTrace, "");
                return false;
            }
        }
        
        

        /// <summary>
        /// 機器情報を更新
        /// </summary>
        /// <returns></returns>
        public static int UpdateMachine(ThumbnailSettingModel model, bool isUpdate)
        {
            // Starts as an OK response so the variable has a value before the try. The first
            // device call below replaces it.
            CameraResponseData response = new CameraResponseData((int)HttpStatusCode.OK);
            try
            {
                // The plain-text password is needed both for the device HTTP calls and for the
                // machine_password column written below.
                string password = SecureStringEx.ConvertToString(model.DevicePassword);
                // Only SslState.SslOff selects http; any other DeviceSSLValue selects https.
                string state = model.DeviceSSLValue == (int)SslState.SslOff ? "http" : "https";

                // Encoders use GetEncorderName and every other type uses GetRecorderName. Either
                // call returns the device's address and name, which are read below.
                if (model.DeviceTypeValue == (int)DeviceType.Encoder)
                {
                    response = HttpHelper.GetEncorderName(state, model.DeviceHost, model.DevicePort, model.DeviceUser, password);
                }
                else
                {
                    response = HttpHelper.GetRecorderName(state, model.DeviceHost, model.DevicePort, model.DeviceUser, password);
                }
                // A non-200 reply is returned as-is before anything is written. The result can
                // therefore be a device HTTP status, 200 on success, or -1 for a DB or other
                // failure.
                if ((int)HttpStatusCode.OK != response.code)
                {                    
                    return response.code;
                }
                // The address and name reported by the device overwrite whatever the caller put in
                // the model, and these are the values stored in t_machines.
                model.DeviceAddr = response.addr;
                model.DeviceName = response.name;

                if(model.DeviceTypeValue != (int)DeviceType.Encoder)
                {
                    // Only non-encoder devices get this second call. Its contents go to
                    // SaveRecordInfo, which commits the camera rows in its own transaction before
                    // the machine row is written. Its boolean result does not change what this
                    // method returns.
                    response = HttpHelper.GetMachineInfo(state, model.DeviceHost, model.DevicePort, model.DeviceUser, password);

                    if ((int)HttpStatusCode.OK != response.code)
                    {
                        return response.code;
                    }
                    //Record
                    SaveRecordInfo(model.DeviceAddr, response.contents);
                }
                
                if ((int)HttpStatusCode.OK == response.code)
                {
                    string sSql = "";
                    // isUpdate chooses an UPDATE of the row keyed by host and port, which leaves
                    // host, port and created untouched, or an INSERT with created and modified
                    // both set to now.
                    if (isUpdate)
                    {
                        sSql = "update t_machines set machine_name = '" +
                                   EscapeSql(model.DeviceName) + "',     machine_type = " +
                                   model.DeviceTypeValue + ",     machine_ssl = " +
                                   model.DeviceSSLValue + ",     machine_mac = '" +
                                   EscapeSql(model.DeviceAddr) + "',     machine_user = '" +
                                   EscapeSql(model.DeviceUser) + "',     machine_password = '" +
                                   EscapeSql(password) + "',     modified = '" +
                                   DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") +
                                   "' where machine_host = '" + EscapeSql(model.DeviceHost) + "'       and machine_port = '" + EscapeSql(model.DevicePort) + "'";
                    }
                    else
                    {
                        sSql = "insert into t_machines (machine_name, machine_host, machine_port, " +
                                    "machine_type, machine_ssl, machine_mac, machine_user, " +
                                    "machine_password, created, modified) values ('" +
                                    EscapeSql(model.DeviceName) + "','" + EscapeSql(model.DeviceHost) + "','" +
                                    EscapeSql(model.DevicePort) + "'," + model.DeviceTypeValue + "," +
                                    model.DeviceSSLValue + ",'" + EscapeSql(model.DeviceAddr) + "','" +
                                    EscapeSql(model.DeviceUser) + "','" + EscapeSql(password) + "','" +
                                    DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "','" +
                                    DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "')";
                    }

                    // A failed write is logged and rolled back, and the caller receives -1.
                    DBAccess dba = new DBAccess(Path.Combine(SharedInstance.AppDataPath, "MNT.db"), SingletonHelper.Instance.SqliteDBPassWord);
                    dba.innerDBOpen();
                    dba.innerBeginTransaction();
                    if (dba.Exec(sSql) == 0)
                    {
                        dba.innerCommit();
                        dba.innerDBClose();

                        //write
                        Utility.WriteDbRestore(sSql);
                        // On success this returns the 200 held from the last device response.
                        return response.code;
                    }
                    else
                    {
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "機器データ更新失敗");
                        dba.innerRollback();
                        dba.innerDBClose();
                        return -1;
                    }
                }

                return response.code;
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "機器データ更新の時異常発生", e.Message, e.StackTrace, "");
                // Exceptions, including a failed password conversion or HTTP call, come back as
                // -1, the same value as a failed write.
                return -1;
            }
        }

        /// <summary>
        /// レコード情報を保存
        /// </summary>
        /// <returns></returns>
        public static bool SaveRecordInfo(string recordAddr, string info)
        {
            var retValue = false;
            try
            {
                // Parses info as key=value pairs. A null dictionary skips all DB work, and the
                // method returns false.
                var dic = Utility.ParseToDictionary(info, "=");
                if (dic != null)
                {
                    var sSql = "";

                    // Scans channels 1 to 128. PadLeft(2) turns 5 into "05CH" and leaves 128 as
                    // "128CH", so the keys look like CAM_ADD_05CH and CAM_ADD_128CH.
                    for (int i = 1; i <= 128; i++)
                    {
                        string ch = i.ToString().PadLeft(2, '0') + "CH";
                        // camera_ssl defaults to "0" when SEC_HTTPS for the channel is absent;
                        // otherwise the reply's text is stored unchanged.
                        string https = "0";
                        if (dic.ContainsKey("SEC_HTTPS_" + ch))
                        {
                            https = dic["SEC_HTTPS_" + ch];
                        }
                        
                        // A channel is stored only if its address, port, user and password keys
                        // all exist and the address is non-empty. For example, CAM_ADD_07CH= with
                        // an empty value skips channel 7.
                        if (dic.ContainsKey("CAM_ADD_" + ch) && dic.ContainsKey("CAM_HPORT_" + ch)
                             && dic.ContainsKey("CAM_USER_" + ch) && dic.ContainsKey("CAM_PWD_" + ch)
                             && !string.IsNullOrEmpty(dic["CAM_ADD_" + ch]))
                        {
                            // camera_ch is written as the plain loop number, for example 5 rather
                            // than 05, while the recorder MAC has its dashes removed.
                            var cameraIp = dic["CAM_ADD_" + ch];
                            var cameraPort = dic["CAM_HPORT_" + ch];
                            var cameraUser = dic["CAM_USER_" + ch];
                            var cameraPwd = dic["CAM_PWD_" + ch];

                            //REPLACE
                            sSql += $@"REPLACE INTO t_recorders ( [recorder_mac] , [camera_ch], [camera_host], [camera_port], [camera_user], [camera_password], [camera_ssl], [created], [modified])
VALUES('{EscapeSql(recordAddr.Replace("-", ""))}','{i}','{EscapeSql(cameraIp)}','{EscapeSql(cameraPort)}','{EscapeSql(cameraUser)}','{EscapeSql(cameraPwd)}','{EscapeSql(https)}','{DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")}','{DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")}');";

                        }
                    }

                    // The recorder's rows are deleted first in the same batch, so channels missing
                    // from info disappear and the REPLACE rows become the full set. The MAC loses
                    // its dashes, so 00-1A-2B becomes 001A2B.
                    var deleteSql = $"DELETE FROM t_recorders WHERE recorder_mac = '{EscapeSql(recordAddr.Replace("-", ""))}';";

                    DBAccess dba = new DBAccess(Path.Combine(SharedInstance.AppDataPath, "MNT.db"), SingletonHelper.Instance.SqliteDBPassWord);
                    dba.innerDBOpen();
                    dba.innerBeginTransaction();

                    // The delete and all REPLACE statements go to Exec as one string inside one
                    // transaction and are committed or rolled back together. If no channel
                    // qualifies, only the delete runs, which clears that recorder's cameras.
                    var sqlCommond = deleteSql + sSql;
                    if (dba.Exec(sqlCommond) == 0)
                    {
                        dba.innerCommit();

                        //write
                        Utility.WriteDbRestore(sqlCommond);
                        retValue = true;
                    }
                    else
                    {
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "レコード情報処理失敗");
                        dba.innerRollback();
                    }
                    dba.innerDBClose();
                }
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "レコード情報処理の時異常発生", e.Message, e.StackTrace, "");
                // A null recordAddr or any DB exception ends here as false; retValue stays false
                // as well when Exec fails.
                return false;
            }
            return retValue;
        }

        /// <summary>
        /// カメラ・レコーダ＆登録機器更新処理
        /// </summary>
        /// <returns></returns>
        public static bool SaveMachineRecordInfo(DevSettingData devData, string recordAddr, string info, int type)
        {
            var retValue = false;
            try
            {
                var recSql = "";
                var camSql = "";

                #region 機器情報
                // 機器情報
                object mac = "";
                // Each holder starts as an empty string and is filled by reference from devData.
                // Their ToString values are what reach the SQL.
                object ip = "";
                object port = "";
                object userName = "";
                object loginPWD = "";
                object model = "";
                object serialId = "";
                object version = "";
                                
                devData.GetItemValue(DevSettingData.DeviceProperty.DevMacAddress, ref mac);
                // DevdetailUrl is read as the host and stored in machine_host; DevdetailPort goes
                // to machine_port.
                devData.GetItemValue(DevSettingData.DeviceProperty.DevdetailUrl, ref ip);
                devData.GetItemValue(DevSettingData.DeviceProperty.DevdetailPort, ref port);
                devData.GetItemValue(DevSettingData.DeviceProperty.DevLoginUserName, ref userName);
                devData.GetItemValue(DevSettingData.DeviceProperty.DevLoginPassWord, ref loginPWD);
                devData.GetItemValue(DevSettingData.DeviceProperty.DevModelName, ref model);
                devData.GetItemValue(DevSettingData.DeviceProperty.DevProductNumber, ref serialId);
                devData.GetItemValue(DevSettingData.DeviceProperty.DevMainVersion, ref version);
                #endregion
                               
                // Work happens only when exactly one machine matches the MAC with dashes removed.
                // With no match or several, nothing is written and the method returns false.
                var dt = MachineModel.SearchMachine(mac.ToString().Replace("-", ""));
                if (dt != null && dt.Rows.Count == 1)
                {
                    // machine_name and machine_model both receive the device's model name.
                    // machine_ssl is "1" or "0" from devData.HttpsState, machine_type is the
                    // caller's type argument, and created and modified are both set to now.
                    recSql = $@"REPLACE INTO t_machines ( [machine_name] , [machine_model], [machine_mac], [machine_serial], [machine_version], 
[machine_host], [machine_port], [machine_user], [machine_password], [machine_ssl],[machine_type],[created], [modified])
VALUES('{EscapeSql(model.ToString())}','{EscapeSql(model.ToString())}','{EscapeSql(mac.ToString().Replace("-", ""))}','{EscapeSql(serialId.ToString())}','{EscapeSql(version.ToString())}','{EscapeSql(ip.ToString())}','{EscapeSql(port.ToString())}','{EscapeSql(userName.ToString())}','{EscapeSql(loginPWD.ToString())}','{(devData.HttpsState ? "1" : "0")}','{type}','{DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")}','{DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")}');";

                    // Camera rows are built the same way as in SaveRecordInfo. If info does not
                    // parse, only the machine REPLACE runs, and t_recorders is left untouched.
                    var dic = Utility.ParseToDictionary(info, "=");
                    if (dic != null)
                    {
                        for (int i = 1; i <= 128; i++)
                        {
                            string ch = i.ToString().PadLeft(2, '0') + "CH";
                            string https = "0";
                            if (dic.ContainsKey("SEC_HTTPS_" + ch))
                            {
                                https = dic["SEC_HTTPS_" + ch];
                            }
                            if (dic.ContainsKey("CAM_ADD_" + ch) && dic.ContainsKey("CAM_HPORT_" + ch)
                                 && dic.ContainsKey("CAM_USER_" + ch) && dic.ContainsKey("CAM_PWD_" + ch) 
                                 && !string.IsNullOrEmpty(dic["CAM_ADD_" + ch]))
                            {
                                var cameraIp = dic["CAM_ADD_" + ch];
                                var cameraPort = dic["CAM_HPORT_" + ch];
                                var cameraUser = dic["CAM_USER_" + ch];
                                var cameraPwd = dic["CAM_PWD_" + ch];
                                
                                //REPLACE
                                camSql += $@"REPLACE INTO t_recorders ( [recorder_mac] , [camera_ch], [camera_host], [camera_port], [camera_user], [camera_password], [camera_ssl], [created], [modified])
VALUES('{EscapeSql(recordAddr.Replace("-", ""))}','{i}','{EscapeSql(cameraIp)}','{EscapeSql(cameraPort)}','{EscapeSql(cameraUser)}','{EscapeSql(cameraPwd)}','{EscapeSql(https)}','{DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")}','{DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")}');";

                            }
                        }

                        // The delete goes ahead of the camera statements only when info parsed, so
                        // the existing camera set is cleared only when a new set has been read.
                        var deleteSql = $"DELETE FROM t_recorders WHERE recorder_mac = '{EscapeSql(recordAddr.Replace("-", ""))}';";

                        camSql = deleteSql + camSql;
                    }

                    DBAccess dba = new DBAccess(Path.Combine(SharedInstance.AppDataPath, "MNT.db"), SingletonHelper.Instance.SqliteDBPassWord);
                    dba.innerDBOpen();
                    dba.innerBeginTransaction();
                    
                    // The machine row comes first, then the delete and the camera rows, all sent
                    // in one Exec call inside one transaction.
                    var sqlCommond = recSql + camSql;
                    if (string.IsNullOrEmpty(sqlCommond)) { return true; }

                    if (dba.Exec(sqlCommond) == 0)
                    {
                        dba.innerCommit();

                        //write
                        Utility.WriteDbRestore(sqlCommond);
                        retValue = true;
                    }
                    else
                    {
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "カメラ・レコーダ＆登録機器更新処理失敗");
                        dba.innerRollback();
                    }
                    dba.innerDBClose();
                }
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "カメラ・レコーダ＆登録機器更新処理異常発生", e.Message, e.StackTrace, "");
                // Any exception, including a null value from GetItemValue or a null recordAddr,
                // returns false after logging.
                return false;
            }
            return retValue;
        }

        /// <summary>
        /// ホストとポートの存在チェック
        /// </summary>
        /// <param name="ipAdr">DBから設定したIP</param>
        /// <param name="port">DBから設定したポート</param>
        /// <returns>真：存在する、偽：存在しない </returns>
        public static bool ExistRecordInfo(string ipAdr, string port)
        {
            try
            {
                DataTable dbData = new DataTable();
                // Matches cameras of any recorder by camera host and port. One or more rows gives
                // true, unlike HasDeviceHostPort, which needs exactly one.
                SingletonHelper.Instance.ReadOnlyDbAccess.SelectDB(dbData, "select * from t_recorders where camera_host = '" + EscapeSql(ipAdr) + "'       and camera_port = '" + EscapeSql(port) + "'");
                if (dbData != null && dbData.Rows.Count > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "ホストとポート存在チェックの時異常発生", e.Message, e.StackTrace, "");
                return false;
            }
        }
        #endregion

        #region 非公開メソッド

        /// <summary>
        /// SQL文字列リテラル用エスケープ
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>エスケープ後の値</returns>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside its quoted literal; for example,
            // a'b becomes a''b. Null stays null, and a null concatenated into the SQL text becomes
            // an empty literal.
            return value?.Replace("'", "''");
        }
        #endregion
        
    }
}
