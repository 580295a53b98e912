/*
 * Keeps the local t_terminal table of notification devices in step with a server and exposes each
 * row as a bindable object. GetDataFromServer posts an "update" request with the local terminals,
 * or an empty list on a full refresh. It then turns the response's remove, update and terminal
 * lists into one SQL batch, run in a single transaction and capped by the allowed device count.
 * UpdateDataToServer sends changed permit/thumbnail flags, removals and new terminals as
 * "setup-terminals", then writes the server's view of each terminal back. Both pass
 * response.system to SystemModel.UpdateSystemInfo and fold its outcome into their return code;
 * reads use the shared read-only connection, while writes open a fresh DBAccess on MNT.db.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.dbAccess;
using Lorvolin.Bus.AdminConsole.TORVEZA;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace MobileNotification.Model
{
    /// <summary>
    /// Every property setter calls RaisePropertyChanged from NotifyObject, so changes made by the
    /// static loaders below are raised just as edits are.
    /// </summary>
    [Serializable]
    public class DeviceModel : NotifyObject
    {
        #region "property
        /// <summary>
        /// 識別番号
        /// </summary>
        private string _terminal_id;
        /// <summary>
        /// 通知先デバイス識別子
        /// </summary>
        private string _type;
        /// <summary>
        /// APPコード、通知先のインストール端末毎に作られる識別用
        /// </summary>
        private string _device;
        /// <summary>
        /// 通知先デバイスの名称
        /// </summary>
        private string _name;
        /// <summary>
        /// 通知先デバイスで動作するアプリケーションの識別名
        /// </summary>
        private string _id;
        /// <summary>
        /// 認証ステータス
        /// permit_flg:true/false
        /// </summary>
        private bool? _permit;
        /// <summary>
        /// IOSかAndroidの機種名
        /// </summary>
        string _model;
        /// <summary>
        /// IOSかAndroidの機種名
        /// </summary>
        public string model
        {
            get { return this._model; }
            // The "deviceinfo" notification matches the computed model||'/'||os column in
            // GetDataTableFromDB, so listeners of that combined value hear of a change to either
            // part.
            set { this._model = value; RaisePropertyChanged("model"); RaisePropertyChanged("deviceinfo"); }
        }
        /// <summary>
        /// IOSかAndroidのOSバージョン名
        /// </summary>
        private string _os;
        /// <summary>
        /// IOSかAndroidのOSバージョン名
        /// </summary>
        public string os
        {
            get { return this._os; }
            // Like model, a change to os also raises "deviceinfo".
            set { this._os = value; RaisePropertyChanged("os"); RaisePropertyChanged("deviceinfo"); }
        }
        /// <summary>
        /// アプリケーションのVersion
        /// </summary>
        private string _version;
        /// <summary>
        /// サムネイル受信許可の設定。false:許
        /// thumbnail_flg:true/false
        /// </summary>
        private bool? _thumbnail;

        /// <summary>
        /// 通知先デバイスの通信端末のタイムゾーン
        /// </summary>
        private string _utc;

        /// <summary>
        /// 通知先デバイスの通信端末のタイムゾーン
        /// </summary>

        private string _timezone;

        /// <summary>
        /// 通知先デバイスの通信端末の現在日時
        /// </summary>
        private string _datetime;        
        #endregion

        #region "method
        /// <summary>
        /// SQL文字列リテラル用にシングルクォートをエスケープ
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' literal, e.g. it's
            // becomes it''s. Null stays null; concatenated into the query it becomes an empty
            // string, so the column is written as ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// サーバーからデーターの取得
        /// </summary>
        /// <param name="polling">現在のポーリング間隔</param>
        /// <returns>1:成功 -1:通信エラー(失敗) -2:DB更新失敗 -3:通信エラー(サーバ側失敗)</returns>
        public static int GetDataFromServer(int polling, bool updateAll)
        {
            try
            {
                // Created up front but only opened further down, when the response produces a
                // non-empty query.
                DBAccess dbComm = new DBAccess(Path.Combine(SharedInstance.AppDataPath, "MNT.db"), SingletonHelper.Instance.SqliteDBPassWord);
                // The fixed "update" operation and the caller's current polling interval go into
                // the request so the server can answer with a new interval.
                RequestData request = new RequestData(false);
                request.operation = "update";
                request.polling = polling.ToString();
                if (!updateAll)
                {
                    // Taken once before the loop so every row is compared against the same moment.
                    DateTime dateTimeNow = DateTime.Now;
                    DataTable dt = new DataTable();
                    // Reads through the shared read-only connection; the writes below go through
                    // dbComm instead.
                    SingletonHelper.Instance.ReadOnlyDbAccess.SelectDB(dt, "select * from t_terminal");

                    if (dt != null && dt.Rows.Count > 0) {
                        List<DeviceModel> list = new List<DeviceModel>();
                        foreach (DataRow dr in dt.Rows) {
                            var device = new DeviceModel();
                            device.type = dr["device_type"].ToString();
                            device.device = dr["device_code"].ToString();
                            device.id = dr["notify_id"].ToString();
                            // An empty or unparseable cur_time leaves datetime unset for this
                            // terminal, and the terminal is still sent to the server.
                            DateTime parsedTime;
                            bool hasTime = DateTime.TryParse(dr["cur_time"].ToString(), out parsedTime);
                            // On a failed parse parsedTime is DateTime.MinValue, but hasTime then
                            // blocks its use.
                            var dtuse = parsedTime.Date;
                            // CompareTo tests for exact equality with midnight of the parsed date.
                            // Since dateTimeNow carries the time of day, datetime is copied
                            // whenever the parse succeeds and the current moment is not exactly
                            // that midnight.
                            if (hasTime && dateTimeNow.CompareTo(dtuse) != 0)
                            {
                                device.datetime = dr["cur_time"].ToString();
                            }
                            list.Add(device);
                        }
                        // Replaces any terminals list the RequestData constructor may have set
                        // with the rows just read.
                        request.terminals = new List<DeviceModel>();
                        request.terminals.AddRange(list);
                    }
                }
                // Covers updateAll and an empty table, so the request always carries a list, never
                // null.
                if (request.terminals == null)
                {
                    request.terminals = new List<DeviceModel>();
                }
                // Uses the cached basic setting when present, otherwise loads it; URL and
                // Basic-auth credentials come from the same object.
                var setting = SingletonHelper.Instance.CurrentBasicSetting == null ? BasicSettingModel.GetSetting() : SingletonHelper.Instance.CurrentBasicSetting;
                ResponseData response = HttpHelper.BasicAuthPost(setting.server_url, request, setting.server_user, setting.server_password);

                // Any result other than "success" leads to the throw in the else branch, which the
                // outer ServerException handler logs and rethrows to the caller.
                if (response.result.Equals("success"))
                {
                    int maxDeviceCount = SingletonHelper.Instance.maxDeviceCount;
                    // Current row count, used as the starting point for the device cap;
                    // GetDeviceCount returns 0 if its query fails.
                    int deviceCounter = GetDeviceCount();
                    int addCount = 0;
                    int removeCount = 0;
                    String query = "";

                    //delete data by updateAll
                    if (updateAll)
                    {
                        // A full refresh wipes the table in the same batch, ahead of the inserts,
                        // so the cap below counts from zero.
                        query += "DELETE FROM t_terminal;";
                        deviceCounter = 0;
                    }
                    else
                    {
                        //delete data
                        if (response.remove != null)
                        {
                            foreach (DeviceModel device in response.remove)
                            {
                                // Each removal is counted so the cap check below frees one slot
                                // per removed device.
                                query += "delete from t_terminal where device_code = '" + EscapeSql(device.device) + "';";
                                removeCount++;
                            }
                        }
                        //update data
                        if (response.update != null)
                        {
                            foreach (DeviceModel device in response.update)
                            {
                                // Matched on device_code. Only the notify id, type, time fields
                                // and the modified stamp are rewritten here; name, flags, model,
                                // os and version are left as they are.
                                query += "update t_terminal set notify_id = '" + EscapeSql(device.id) + "', " +
                                      "    device_type = '" + EscapeSql(device.type) + "', " +
                                      "    utc_time = '" + EscapeSql(device.utc) + "', " +
                                      "    utc_time = '" + EscapeSql(device.utc) + "', " +
                                      "    timezone = '" + EscapeSql(device.timezone) + "', " +
                                      "    cur_time = '" + EscapeSql(device.datetime) + "', " +
                                      "    modified = '" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "' "+
                                      "where device_code = '" + EscapeSql(device.device) + "';";
                            }
                        }

                    }

                    //add data
                    if (response.terminals != null)
                    {
                        foreach (DeviceModel device in response.terminals)
                        {
                            // Stops adding once current rows minus removals plus additions reaches
                            // the limit. With max 10, 8 rows and 1 removal, three terminals are
                            // added (7, 8, 9 before each add), the fourth sees 10 and breaks, and
                            // the log reports 10 - 8 + 1 = 3 allowed.
                            if (deviceCounter - removeCount + addCount >= maxDeviceCount)
                            {
                                SharedInstance.AppLog.Write(
                                AppLogCtrl.LogLevel.Info,
                                MethodBase.GetCurrentMethod().DeclaringType.Name,
                                "",
                                MethodBase.GetCurrentMethod().Name,
                                "通信データ-情報更新","最大台数超えた", "登録できる台数：" + (maxDeviceCount - deviceCounter + removeCount), "レスポンス中の台数：" + response.terminals.Count);
                                // The rest of response.terminals is dropped, not queued for a
                                // later call.
                                break;
                            }

                            // REPLACE INTO is used rather than INSERT. The flag values are written
                            // as "True"/"False" from bool?.ToString(), or as '' when the server
                            // sent no value.
                            query += "replace into t_terminal(" +
                                "device_type," +
                                "device_code," +
                                "device_name," +
                                "notify_id," +
                                "utc_time," +
                                "timezone," +
                                "cur_time," +
                                "permit_flg," +
                                "thumbnail_flg," +
                                "model," +
                                "os," +
                                "version, " +
                                "created)VALUES('" +
                                EscapeSql(device.type) + "','" +
                                EscapeSql(device.device) + "','" +
                                EscapeSql(device.name) + "','" +
                                EscapeSql(device.id) + "','" +
                                EscapeSql(device.utc) + "','" +
                                EscapeSql(device.timezone) + "','" +
                                EscapeSql(device.datetime) + "','" +
                                device.permit.ToString() + "','" +
                                device.thumbnail.ToString() + "','" +
                                EscapeSql(device.model) + "','" +
                                EscapeSql(device.os) + "','" +
                                EscapeSql(device.version)  + "','" +
                                DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "');";

                            addCount++;
                        }
                    }

                    // 0 means the batch was empty and nothing changed; 1 is a committed batch and
                    // -2 a rolled-back one.
                    int result = 0;
                    if (!String.IsNullOrEmpty(query))
                    {
                        // All the statements joined above run as one Exec call inside one
                        // transaction, so either the whole batch lands or none of it does.
                        dbComm.innerDBOpen();
                        dbComm.innerBeginTransaction();
                        // Exec returning 0 is treated as success; any other value rolls back.
                        if (0 == dbComm.Exec(query))
                        {
                            dbComm.innerCommit();
                            // Only a committed batch is recorded for restore.
                            Utility.WriteDbRestore(query);
                            result = 1;
                        }
                        else
                        {
                            SharedInstance.AppLog.Write(
                                AppLogCtrl.LogLevel.Info,
                                MethodBase.GetCurrentMethod().DeclaringType.Name,
                                "",
                                MethodBase.GetCurrentMethod().Name,
                                "通信データ-情報更新：DB更新失敗"
                                );
                            dbComm.innerRollback();
                            result = -2;
                        }
                        dbComm.innerDBClose();
                    }

                    // The system-info step runs even after a DB failure, and its outcome
                    // overwrites result: 3 when it reports 2, -4 when it reports a negative value
                    // or throws ServerException.
                    try
                    {
                        //システム情報更新
                        int reval = SystemModel.UpdateSystemInfo(response.system);
                        if (reval == 2)
                        {
                            SharedInstance.AppLog.Write(
                               AppLogCtrl.LogLevel.Success,
                               MethodBase.GetCurrentMethod().DeclaringType.Name,
                               "",
                               MethodBase.GetCurrentMethod().Name,
                               "通信データ-情報更新：システム情報更新、メンテナンスある"
                               );
                            result = 3;
                        }
                        else if (reval < 0)
                        {
                            result = -4;
                        }
                    }
                    catch(ServerException ex)
                    {
                        // A ServerException from UpdateSystemInfo is handled here and never
                        // reaches the outer handler, so it does not become a thrown error for the
                        // caller.
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "通信データ-情報更新通信エラー-メンテナンス", ex.Message, ex.StackTrace);
                        result = -4;
                    }
                   
                    
                    //ポールリング更新
                    if (!String.IsNullOrEmpty(response.polling))
                    {
                        // A non-numeric polling value makes Convert.ToInt32 throw, which the
                        // general catch turns into -1, even though the DB batch may already be
                        // committed.
                        int updatePolling = Convert.ToInt32(response.polling);
                        if (polling != updatePolling)
                        {
                            SharedInstance.AppLog.Write(
                                AppLogCtrl.LogLevel.Success,                                
                                MethodBase.GetCurrentMethod().DeclaringType.Name,
                                "",
                                MethodBase.GetCurrentMethod().Name,
                                "通信データ-情報更新：ポーリング間隔変更"
                                );

                            // The new interval is applied in memory and saved under
                            // Setting/polling_interval in MNT_Option.xml, so it survives a
                            // restart.
                            SingletonHelper.Instance.polling_interval = updatePolling;
                            Utility.SaveXmlSet(Path.Combine(SharedInstance.AppDataPath, "MNT_Option.xml"), "Setting/polling_interval", updatePolling.ToString());
                            // A changed interval overrides the code. It returns 5 when maintenance
                            // was reported (result 3) and 2 in every other case, including after
                            // -2 or -4.
                            return result == 3 ? 5 : 2 ;
                        }                        
                    }                    
                    // Reached when the interval is unchanged or absent; the value is one of 0, 1,
                    // -2, 3 or -4 as set above.
                    return result;
                }
                else
                {
                    SharedInstance.AppLog.Write(
                           AppLogCtrl.LogLevel.Info,
                           MethodBase.GetCurrentMethod().DeclaringType.Name,
                           "",
                           MethodBase.GetCurrentMethod().Name,
                           "通信データ-情報更新通信エラー", 
                           response.error_code, response.result);
                    // Thrown inside the try, so the catch below logs it a second time before it
                    // leaves the method.
                    throw new ServerException(response.result, response.error_code);
                }
            }
            catch(ServerException se)
            {
                SharedInstance.AppLog.Write(
                        AppLogCtrl.LogLevel.Info,
                        MethodBase.GetCurrentMethod().DeclaringType.Name,
                        "",
                        MethodBase.GetCurrentMethod().Name,
                        "通信データ-情報更新通信エラー", 
                        se.ErrorCode,se.Message
                        );
                // Rethrown as a new ServerException with the same message and code, so callers
                // receive a ServerException with the original stack trace dropped.
                throw new ServerException(se.Message, se.ErrorCode);
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(
                        AppLogCtrl.LogLevel.Info,
                        MethodBase.GetCurrentMethod().DeclaringType.Name,
                        "",
                        MethodBase.GetCurrentMethod().Name,
                        "通信データ-情報更新異常発生",
                        ex.Message,ex.StackTrace
                        );
                // Any other failure, such as a DB open error or a parse error, is reported as -1
                // rather than thrown.
                return -1;
            }
        }

        /// <summary>
        /// サーバーへ情報更新要求
        /// </summary>
        /// <returns>1:成功 -1:通信エラー(失敗) -2:端末登録解除失敗 -3:通信エラー(サーバ側失敗) -4:メンテナンスDB更新失敗</returns>
        public static int UpdateDataToServer(List<DeviceModel> list, List<DeviceModel> deleted,List<DeviceModel> terminals)
        {
            try
            {
                RequestData request = new RequestData(false);
                request.operation = "setup-terminals";
                // Reads the formatted table, whose permit_flg and thumbnail_flg still hold the
                // stored strings.
                DataTable table = GetDataTableFromDB();
                if (list != null && table != null && table.Rows.Count > 0)
                {
                    request.update = new List<DeviceModel>();
                    foreach (DataRow dr in table.Rows)
                    {
                        // Matches the edited object to the stored row by device_code; rows with no
                        // match in the list add nothing.
                        var dv = list.ToList<DeviceModel>().Find(device => device.device == dr["device_code"].ToString());
                        if (dv != null)
                        {
                            // Convert.ToBoolean accepts the stored "True"/"False"; an empty stored
                            // flag makes it throw, and the outer catch returns -1.
                            if (dv.permit == Convert.ToBoolean(dr["permit_flg"].ToString()) && dv.thumbnail == Convert.ToBoolean(dr["thumbnail_flg"].ToString()))
                            {
                                // Unchanged devices are left out, so request.update only carries
                                // flag changes.
                                continue;
                            }
                            else
                            {
                                // Only type, device code and the two flags are sent for an update.
                                var device = new DeviceModel();
                                device.type = dv.type;
                                device.device = dv.device;
                                device.permit = dv.permit;
                                device.thumbnail = dv.thumbnail;
                                request.update.Add(device);
                            }
                        }
                    }
                }
                if (request.update == null)
                {
                    request.update = new List<DeviceModel>();
                }

                if (deleted != null)
                {
                    request.remove = new List<DeviceModel>();
                    // Removals likewise carry only type and device code.
                    foreach (DeviceModel dt in deleted)
                    {
                        var device = new DeviceModel();
                        device.type = dt.type;
                        device.device = dt.device;
                        request.remove.Add(device);
                    }
                }
                if (request.remove == null)
                {
                    request.remove = new List<DeviceModel>();
                }
                // New terminals are sent as given, with no copying of fields; with a null argument
                // the terminals list stays as the RequestData constructor left it.
                if (terminals != null)
                {
                    request.terminals = new List<DeviceModel>();
                    foreach (DeviceModel dt in terminals)
                    {
                        request.terminals.Add(dt);
                    }
                }
                var setting = SingletonHelper.Instance.CurrentBasicSetting == null ? BasicSettingModel.GetSetting() : SingletonHelper.Instance.CurrentBasicSetting;
                ResponseData response = HttpHelper.BasicAuthPost(setting.server_url, request, setting.server_user, setting.server_password);
                if (response.result.Equals("success"))
                {
                    String query = "";
                    if (response.terminals != null)
                    {
                        foreach (DeviceModel device in response.terminals)
                        {
                            // Each terminal the server returns rewrites every stored column of the
                            // row with the same device_code, flags included; a device_code with no
                            // row changes nothing.
                            query += " update t_terminal set permit_flg = '" + device.permit + "', " +
                                "    thumbnail_flg = '" + device.thumbnail + "', " +
                                "    device_type = '" + EscapeSql(device.type) + "', " +
                                "    notify_id = '" + EscapeSql(device.id) + "', " +
                                "    device_name = '" + EscapeSql(device.name) + "', " +
                                "    model = '" + EscapeSql(device.model) + "', " +
                                "    os = '" + EscapeSql(device.os) + "', " +
                                "    version = '" + EscapeSql(device.version) + "', " +
                                "    utc_time = '" + EscapeSql(device.utc) + "', " +
                                "    timezone = '" + EscapeSql(device.timezone) + "', " +
                                "    cur_time = '" + EscapeSql(device.datetime) + "', " +
                                "    modified = '" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "' " +
                                 ($"where device_code = '{EscapeSql(device.device)}';");
                        }
                    }
                    
                    if (deleted != null)
                    {
                        foreach (DeviceModel device in deleted)
                        {
                            // Local deletion is keyed by terminal_id from the caller's deleted
                            // objects, while the server request used their device code.
                            query += " DELETE FROM t_terminal where terminal_id = '" + EscapeSql(device.terminal_id) + "';";
                        }
                    }
                    // Stays 0 when there is nothing to write and also when Exec fails and rolls
                    // back; 1 only after a commit.
                    int result = 0;
                    if (!String.IsNullOrEmpty(query))
                    {
                        DBAccess dbComm = new DBAccess(Path.Combine(SharedInstance.AppDataPath, "MNT.db"), SingletonHelper.Instance.SqliteDBPassWord);
                        dbComm.innerDBOpen();
                        dbComm.innerBeginTransaction();
                        if (0 == dbComm.Exec(query))
                        {
                            dbComm.innerCommit();
                            dbComm.innerDBClose();
                            // The restore log is written after the connection is closed, using the
                            // same batch text.
                            Utility.WriteDbRestore(query);
                            result = 1;
                        }
                        else
                        {
                            SharedInstance.AppLog.Write(
                                AppLogCtrl.LogLevel.Info,
                                MethodBase.GetCurrentMethod().DeclaringType.Name,
                                "",
                                MethodBase.GetCurrentMethod().Name,
                                "通信データ-端末設定：DB更新失敗"
                                );
                            dbComm.innerRollback();
                            dbComm.innerDBClose();
                        }
                    }

                    // As in GetDataFromServer, the system-info outcome replaces result with 3 or
                    // -4 regardless of the DB step.
                    try
                    {
                        //システム情報更新
                        int reval = SystemModel.UpdateSystemInfo(response.system);
                        if (reval == 2)
                        {
                            SharedInstance.AppLog.Write(
                               AppLogCtrl.LogLevel.Success,
                               MethodBase.GetCurrentMethod().DeclaringType.Name,
                               "",
                               MethodBase.GetCurrentMethod().Name,
                               "通信データ-端末設定：システム情報更新、メンテナンスある"
                               );
                            result = 3;
                        }
                        else if (reval < 0)
                        {
                            result = -4;
                        }
                    }
                    catch (ServerException ex)
                    {
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "通信データ-端末設定通信エラー-メンテナンス", ex.Message, ex.StackTrace);
                        result = -4;
                    }
                    return result;
                }
                else
                {
                    SharedInstance.AppLog.Write(
                           AppLogCtrl.LogLevel.Info,
                           MethodBase.GetCurrentMethod().DeclaringType.Name,
                           "",
                           MethodBase.GetCurrentMethod().Name,
                           "通信データ-端末設定通信エラー",
                           response.error_code, response.result);

                    // Caught by the ServerException handler below, which logs it again and
                    // rethrows.
                    throw new ServerException(response.result, response.error_code);
                }
            }
            catch (ServerException se)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Info,
                        MethodBase.GetCurrentMethod().DeclaringType.Name,
                        "",
                        MethodBase.GetCurrentMethod().Name,
                        "通信データ-端末設定通信エラー", se.ErrorCode, se.Message);

                // Callers see a ServerException for a non-success response; other failures come
                // back as -1.
                throw new ServerException(se.Message, se.ErrorCode);
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Info,
                        MethodBase.GetCurrentMethod().DeclaringType.Name,
                        "",
                        MethodBase.GetCurrentMethod().Name,
                        "通信データ-端末設定異常発生", ex.Message,ex.StackTrace);
                return -1;
            }
        }

        /// <summary>
        /// DBからデータ一覧を取得
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDataTableFromDB()
        {
            try
            {

                DataTable t = new DataTable();
                // Adds deviceinfo as model, '/' and os joined by SQLite's || operator; it is null
                // when either part is null. The two flags are also returned a second time as
                // org_permit_flg and org_thumbnail_flg.
                SingletonHelper.Instance.ReadOnlyDbAccess.SelectDB(t, "select *,model||'/'||os as deviceinfo,permit_flg as org_permit_flg,thumbnail_flg as org_thumbnail_flg  from t_terminal");
                if (t != null)
                {
                    foreach (DataRow dr in t.Rows)
                    {
                        try 
                        { 
                            // NULL cur_time values are left untouched.
                            if (!dr["cur_time"].Equals(DBNull.Value)) { 
                                DateTime dateTime = Convert.ToDateTime(dr["cur_time"]);
                                // Rewrites the stored timestamp as the short date ("d") of the
                                // current thread's culture, dropping the time of day.
                                dr["cur_time"] = dateTime.ToString("d", Thread.CurrentThread.CurrentCulture);                            
                            }
                        }
                        catch (Exception ex)
                        {
                            // A row whose cur_time cannot be converted keeps its stored text; the
                            // loop goes on with the next row.
                            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Info,
                                MethodBase.GetCurrentMethod().DeclaringType.Name,
                                "",
                                MethodBase.GetCurrentMethod().Name,
                                "DBから端末データ取得の時異常発生", ex.Message, ex.StackTrace);
                        }
                    }
                }
                return t;
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Info,
                        MethodBase.GetCurrentMethod().DeclaringType.Name,
                        "",
                        MethodBase.GetCurrentMethod().Name,
                        "DBから端末データ取得の時異常発生", ex.Message, ex.StackTrace);
                // Null, not an empty table, signals a failed query; callers such as
                // UpdateDataToServer check for null.
                return null;
            }
        }

        /// <summary>
        /// 納入デバイス数を取得
        /// </summary>
        /// <returns></returns>
        public static int GetDeviceCount()
        {
            int result = 0;
            try
            {
                DataTable t = new DataTable();
                SingletonHelper.Instance.ReadOnlyDbAccess.SelectDB(t, "select * from t_terminal");
                if (t != null)
                {
                    // Counts rows by loading every column of the table rather than running
                    // COUNT(*).
                    result = t.Rows.Count;
                    
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Info,
                        MethodBase.GetCurrentMethod().DeclaringType.Name,
                        "",
                        MethodBase.GetCurrentMethod().Name,
                        "DBから端末データ取得の時異常発生", ex.Message, ex.StackTrace);
                // A query failure reads as zero devices.
                return 0;
            }
            return result;
        }
        /// <summary>
        /// DBからデータ一覧を取得
        /// </summary>
        /// <returns></returns>
        public static List<DeviceModel> GetDataListFromDB()
        {
            try
            {
                DataTable t = new DataTable();
                SingletonHelper.Instance.ReadOnlyDbAccess.SelectDB(t, "select *  from t_terminal");
                // An empty table also yields null, so callers see the same result for no rows and
                // for an error.
                if (t != null && t.Rows.Count > 0)
                {
                    List<DeviceModel> rsl = new List<DeviceModel>();
                    foreach (DataRow dr in t.Rows)
                    {
                        var m = new DeviceModel();
                        m.terminal_id = dr["terminal_id"].ToString();
                        m.id = dr["notify_id"].ToString();
                        // The stored "True"/"False" strings become bool?. An empty flag string
                        // makes Convert.ToBoolean throw, and the catch then returns null for the
                        // whole list.
                        m.permit = Convert.ToBoolean(dr["permit_flg"].ToString());
                        m.thumbnail = Convert.ToBoolean(dr["thumbnail_flg"].ToString());
                        m.device = dr["device_code"].ToString();
                        m.type = dr["device_type"].ToString();
                        m.name = dr["device_name"].ToString();
                        m.model = dr["model"].ToString();
                        m.os = dr["os"].ToString();
                        m.version = dr["version"].ToString();
                        // cur_time is copied as raw stored text, unlike GetDataTableFromDB, which
                        // reformats it.
                        m.datetime = dr["cur_time"].ToString();
                        m.utc = dr["utc_time"].ToString();
                        m.timezone = dr["timezone"].ToString();
                        rsl.Add(m);
                    }
                    return rsl;
                }
                return null;
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Info,
                        MethodBase.GetCurrentMethod().DeclaringType.Name,
                        "",
                        MethodBase.GetCurrentMethod().Name,
                        "DBから端末データ取得の時異常発生", ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Terminalの削除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool DeleteDevice(int id)
        {
            try
            {
                // Opens its own DBAccess on MNT.db, like the other write paths.
                DBAccess dbComm = new DBAccess(Path.Combine(SharedInstance.AppDataPath, "MNT.db"), SingletonHelper.Instance.SqliteDBPassWord);
                dbComm.Exec("");
                // The id is an int, so it is appended without quoting or escaping.
                String query = "delete from t_terminal where terminal_id = " + id.ToString();
                dbComm.innerDBOpen();
                dbComm.innerBeginTransaction();
                if (0 == dbComm.Exec(query))
                {
                    dbComm.innerCommit();
                    // As in the other write paths, only a committed delete is recorded for
                    // restore.
                    Utility.WriteDbRestore(query);
                }
                else
                {
                    SharedInstance.AppLog.Write(
                        AppLogCtrl.LogLevel.Info,
                        MethodBase.GetCurrentMethod().DeclaringType.Name,
                        "",
                        MethodBase.GetCurrentMethod().Name,
                        "DBから端末データ削除：DB更新失敗"
                        );
                    dbComm.innerRollback();
                }
                dbComm.innerDBClose();
                // Returns true whenever no exception occurs, whether the delete committed or
                // rolled back; false only comes from the catch.
                return true;
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Info,
                        MethodBase.GetCurrentMethod().DeclaringType.Name,
                        "",
                        MethodBase.GetCurrentMethod().Name,
                        "DBから端末データ削除の時異常発生", ex.Message, ex.StackTrace);
                return false;
            }
        }
        #endregion

        #region "property"
    
        /// <summary>
        /// Set only by GetDataListFromDB from the terminal_id column; UpdateDataToServer uses it to
        /// delete rows locally.
        /// </summary>
        public string terminal_id
        {
            get { return this._terminal_id; }
            set { this._terminal_id = value; RaisePropertyChanged("terminal_id"); }
        }
        /// <summary>
        /// 通知先デバイス識別子
        /// </summary>
        public string type
        {
            get { return this._type; }
            set { this._type = value; RaisePropertyChanged("type"); }
        }
        /// <summary>
        /// APPコード、通知先のインストール端末毎に作られる識別用
        /// </summary>
        public string device
        {
            get { return this._device; }
            // Holds device_code, the key every update, replace and remove statement in this class
            // matches on.
            set { this._device = value; RaisePropertyChanged("device"); }
        }
        /// <summary>
        /// 通知先デバイスの名称
        /// </summary>
        public string name
        {
            get { return this._name; }
            set { this._name = value; RaisePropertyChanged("name"); }
        }
        /// <summary>
        /// 通知先デバイスで動作するアプリケーションの識別名
        /// </summary>
        public string id
        {
            get { return this._id; }
            // Holds the notify_id column.
            set { this._id = value; RaisePropertyChanged("id"); }
        }
        
        public string version
        {
            get { return this._version; }
            set { this._version = value; RaisePropertyChanged("version"); }
        }
        /// <summary>
        /// 認証ステータス
        /// permit_flg:true/false
        /// </summary>
        public bool? permit
        {
            // Null means no value was given; written to the DB it becomes an empty string.
            get { return this._permit; }
            set { this._permit = value; RaisePropertyChanged("permit"); }
        }
        
        /// <summary>
        /// サムネイル受信許可の設定。false:許
        /// thumbnail_flg:true/false
        /// </summary>
        public bool? thumbnail
        {
            get { return this._thumbnail; }
            set { this._thumbnail = value; RaisePropertyChanged("thumbnail"); }
        }

        /// <summary>
        /// 通知先デバイスの通信端末のタイムゾーン
        /// </summary>
        public string utc
        {
            get { return this._utc; }
            // Holds utc_time; the SQL writes it and timezone as separate columns.
            set { this._utc = value; RaisePropertyChanged("utc");  }
        }

        /// <summary>
        /// 通知先デバイスの通信端末のタイムゾーン
        /// </summary>
        public string timezone
        {
            get { return this._timezone; }
            set { this._timezone = value; RaisePropertyChanged("timezone"); }
        }

        /// <summary>
        /// 通知先デバイスの通信端末の現在日時
        /// </summary>
        public string datetime
        {
            get { return this._datetime; }
            // Holds cur_time as text. It is not parsed, so whatever string the server or the DB
            // supplied is kept as is.
            set { this._datetime = value; RaisePropertyChanged("datetime"); }
        }
        #endregion

    }
}
