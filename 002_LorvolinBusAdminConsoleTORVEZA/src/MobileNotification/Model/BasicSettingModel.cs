/*
 * Keeps the single basic-settings row (index 1 of t_basic_setting) as a change-notifying model and
 * moves it between the local database and a remote server. GetSetting loads the row. UpdateSetting
 * and UpdateAllSetting post a "setup-basic" RequestData through HttpHelper.BasicAuthPost with
 * server_user and server_password. On a "success" reply they save locally through UpdateDB,
 * refresh SingletonHelper.Instance.CurrentBasicSetting with a new GetSetting and store tool_id in
 * the registry. InitDefaultBasicSetting saves only the server connection fields and password.
 * Writes open MNT.db in the app data path, run one UPDATE in a transaction and pass each committed
 * statement to Utility.WriteDbRestore.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.TORVEZA;
using System;
using System.Data;
using System.Linq;
using System.Text;
using AcCommon = Lorvolin.Bus.AdminConsole.AcCommon;
using dbAccess = Lorvolin.Bus.AdminConsole.dbAccess;

namespace MobileNotification.Model
{
    public class BasicSettingModel: NotifyObject
    {
        private int _index;
        private String _tool_id;
        private String _tool_name;
        private String _tool_port;
        private String _tool_pass;
        /// <summary>
        /// Pending new password. GetSetting never fills it, so only callers set it; it is read when
        /// building requests and by UpdateDB, which stores it in place of tool_pass whenever it is
        /// non-empty.
        /// </summary>
        private String _tool_pass_new;
        private String _server_url;
        private String _server_user;
        private String _server_password;

        /// <summary>
        /// This and the two flags below are request options only. GetSetting does not read them
        /// from the table, so a freshly loaded model has all three false until a caller sets them.
        /// </summary>
        private bool _registration;

        private bool _password_changed;
        private bool _password_reset;

        /// <summary>
        /// Every setter stores the value and then calls RaisePropertyChanged with the property's
        /// own name, even when the new value equals the old one.
        /// </summary>
        public int index { get { return _index; } set { _index = value; RaisePropertyChanged("index"); } }
        public String tool_id { get { return _tool_id; } set { _tool_id = value; RaisePropertyChanged("tool_id"); } }
        public String tool_name { get { return _tool_name; } set { _tool_name = value; RaisePropertyChanged("tool_name"); } }
        public String tool_port { get { return _tool_port; } set { _tool_port = value; RaisePropertyChanged("tool_port"); } }
        public String tool_pass { get { return _tool_pass; } set { _tool_pass = value; RaisePropertyChanged("tool_pass"); } }
        public String tool_pass_new { get { return _tool_pass_new; } set { _tool_pass_new = value; RaisePropertyChanged("tool_pass_new"); } }
        public String server_url { get { return _server_url; } set { _server_url = value; RaisePropertyChanged("server_url"); } }

        public String server_user { get { return _server_user; } set { _server_user = value; RaisePropertyChanged("server_user"); } }
        public String server_password { get { return _server_password; } set { _server_password = value; RaisePropertyChanged("server_password"); } }

        public bool registration { get { return _registration; } set { _registration = value; RaisePropertyChanged("registration"); } }

        public bool password_changed { get { return _password_changed; } set { _password_changed = value; RaisePropertyChanged("password_changed"); } }
        public bool password_reset { get { return _password_reset; } set { _password_reset = value; RaisePropertyChanged("password_reset"); } }

        /// <summary>
        /// Reads row index 1 of t_basic_setting into a new model, or returns null when the row
        /// cannot be read. server_user and server_password are loaded here but UpdateDB never
        /// writes them back.
        /// </summary>
        public static BasicSettingModel GetSetting()
        {
            try
            {
                DataTable dTable = new DataTable();
                // The read goes through the shared ReadOnlyDbAccess, while UpdateDB and
                // InitDefaultBasicSetting open their own DBAccess on MNT.db for writing.
                SingletonHelper.Instance.ReadOnlyDbAccess.SelectDB(dTable, "select *  from t_basic_setting where [index] = 1");

                // Exactly one row is required: zero rows, or more than one row with index 1, both
                // give null, the same result as a read error.
                if (dTable != null && dTable.Rows.Count == 1)
                {
                    BasicSettingModel basicSetting = new BasicSettingModel();

                    // ToString on a database null gives an empty string, so an empty or null
                    // tool_id ends up as null here. Columns such as tool_name keep an empty string
                    // instead.
                    if (string.IsNullOrEmpty(dTable.Rows[0]["tool_id"].ToString()))
                    {
                        basicSetting.tool_id = null;
                    }
                    else
                    {
                        basicSetting.tool_id = dTable.Rows[0]["tool_id"].ToString();
                    }
                    basicSetting.tool_name = dTable.Rows[0]["tool_name"].ToString();
                    basicSetting.tool_port = dTable.Rows[0]["tool_port"].ToString();

                    if (string.IsNullOrEmpty(dTable.Rows[0]["tool_pass"].ToString()))
                    {
                        basicSetting.tool_pass = null;
                    }
                    else
                    {
                        basicSetting.tool_pass = dTable.Rows[0]["tool_pass"].ToString();
                    }

                    basicSetting.server_url = dTable.Rows[0]["server_url"].ToString();
                    basicSetting.server_user = dTable.Rows[0]["server_user"].ToString();
                    basicSetting.server_password = dTable.Rows[0]["server_password"].ToString();

                    return basicSetting;
                }
                else
                {
                    return null;
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into null, so callers cannot tell a failed read
                // from a missing row.
                SharedInstance.AppLog.Write(AcCommon.AppLogCtrl.LogLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    "", System.Reflection.MethodBase.GetCurrentMethod().Name,"基本設定取得エラー", ex.Message, ex.StackTrace, "");
                return null;
            }
            
        }


        /// <summary>
        /// Posts the basic settings to the server and saves them locally. Returns 0 when model is
        /// null or has no tool_id, and 1 on full success. Returns 3 when the follow-up system-info
        /// update reports code 2, -4 when that update fails, and -1 on a local database failure or
        /// any unexpected exception. A non-success server reply is rethrown as ServerException.
        /// </summary>
        public static int UpdateSetting(BasicSettingModel model)
        {
            try
            {
                int result = 0;
                if (model == null || string.IsNullOrEmpty(model.tool_id))
                {
                    return result;
                }

                // An empty tool_pass is replaced on the caller's model with the login password, so
                // the later UpdateDB call also stores that password.
                if (string.IsNullOrEmpty(model.tool_pass))
                {
                    model.tool_pass = SingletonHelper.Instance.LoginPassWord;
                }

                RequestData r = new RequestData(model.tool_id , model.tool_pass, model.tool_name);
                r.operation = "setup-basic";
                r.registration = model.registration;
                // The model's tool_pass is switched to the new value only after the request was
                // built. The request therefore keeps the old password from its constructor and
                // carries the new one in tool_pass_new, while the model now holds only the new
                // one.
                if (model.password_changed && !string.IsNullOrEmpty(model.tool_pass_new))
                {
                    model.tool_pass = model.tool_pass_new;
                    r.tool_pass_new = model.tool_pass_new;
                }

                if (model.password_reset)
                {
                    // The reset value is the Base64 of tool_id's bytes under Encoding.Default; for
                    // tool_id "abc" that is "YWJj".
                    r.tool_pass_reset = Convert.ToBase64String(Encoding.Default.GetBytes(model.tool_id));
                }


                var res = HttpHelper.BasicAuthPost(model.server_url, r, model.server_user, model.server_password);
                // The reply must equal "success" exactly, with ordinal, case-sensitive comparison.
                // A null result throws here and falls into the generic catch, which returns -1.
                if (res.result.Equals("success"))
                {
                    bool bRet = UpdateDB(model);
                    if (bRet)
                    {
                        // Reloads the cached setting from the database so the singleton reflects
                        // what was just written, including fields UpdateDB does not touch.
                        SingletonHelper.Instance.CurrentBasicSetting = GetSetting();
                        result = 1;
                    }
                    else
                    {
                        SharedInstance.AppLog.Write(AcCommon.AppLogCtrl.LogLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                        "", System.Reflection.MethodBase.GetCurrentMethod().Name, "通信データ-基本設定：DB更新失敗", "", "", "");
                        result = -1;
                    }

                    if (bRet)
                    {
                        // tool_id is written to the registry only after the database update
                        // succeeded.
                        Utility.SetRegistry("SOFTWARE\\\\garsaVik\\\\MobileNotification", "tid", model.tool_id);
                    }

                    //基本設定保存後、システム情報を更新する
                    try
                    {
                        // This step runs even when the database update failed, and its outcome
                        // overrides result. Code 2 gives 3, and a negative code or a
                        // ServerException gives -4. Any other code leaves the 1 or -1 set above.
                        int retCode = SystemModel.UpdateSystemInfo(res.system);
                        if (retCode == 2)
                        {
                            SharedInstance.AppLog.Write(AcCommon.AppLogCtrl.LogLevel.Info, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                "", System.Reflection.MethodBase.GetCurrentMethod().Name, "通信データ-基本設定：システム情報更新、メンテナンスある", "", "", "");
                            result = 3;
                        }
                        else if (retCode < 0)
                        {
                            result = -4;
                        }
                    }
                    catch (ServerException sEx)
                    {
                        // A ServerException from the system-info update is logged and mapped to -4
                        // instead of being propagated, unlike the one thrown below for a failed
                        // setup request.
                        SharedInstance.AppLog.Write(AcCommon.AppLogCtrl.LogLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                        "", System.Reflection.MethodBase.GetCurrentMethod().Name, "通信データ-基本設定通信エラー-メンテナンス", sEx.Message, sEx.StackTrace, "");
                        result = -4;
                    }

                    return result;
                }
                else
                {
                    SharedInstance.AppLog.Write(AcCommon.AppLogCtrl.LogLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    "", System.Reflection.MethodBase.GetCurrentMethod().Name, "通信データ-基本設定通信エラー", res.error_code, res.result, "");
                    // This throw lands in the outer ServerException handler below, so the failure
                    // is logged twice before it reaches the caller.
                    throw new ServerException(res.result, res.error_code);
                }
            }
            catch (ServerException sEx)
            {
                SharedInstance.AppLog.Write(AcCommon.AppLogCtrl.LogLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    "", System.Reflection.MethodBase.GetCurrentMethod().Name, "通信データ-基本設定通信エラー", sEx.Message, sEx.StackTrace, "");
                // Callers get a new ServerException with the same message and ErrorCode; the
                // original stack trace survives only in the log entry above.
                throw new ServerException(sEx.Message, sEx.ErrorCode);
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AcCommon.AppLogCtrl.LogLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    "", System.Reflection.MethodBase.GetCurrentMethod().Name, "通信データ-基本設定異常発生", ex.Message, ex.StackTrace, "");
                // Unexpected exceptions also return -1, the same value as a failed database
                // update, so callers cannot tell the two cases apart.
                return -1;
            }

        }


        /// <summary>
        /// Works like UpdateSetting but also sends the thumbnail host and port, and can skip local
        /// saving. Returns 0 for a null model or empty tool_id, and 1 whenever the server replies
        /// "success", whatever the local save results. Returns -5 for server error code "E001" and
        /// -1 for unexpected exceptions. Any other server error is thrown as ServerException.
        /// </summary>
        public static int UpdateAllSetting(BasicSettingModel model, ThumbnailSettingModel thumbnail, bool updateDb)
        {
            try
            {
                if (model == null || string.IsNullOrEmpty(model.tool_id))
                {
                    return 0;
                }

                if (string.IsNullOrEmpty(model.tool_pass))
                {
                    model.tool_pass = SingletonHelper.Instance.LoginPassWord;
                }

                RequestData r = new RequestData(model.tool_id , model.tool_pass, model.tool_name);
                r.operation = "setup-basic";
                r.registration = model.registration;
                // tool_pass_new is sent as the new password when set, matching what UpdateDB
                // stores; otherwise tool_pass itself is sent as the new password.
                if (model.password_changed && !string.IsNullOrEmpty(model.tool_pass_new))
                {
                    r.tool_pass_new = model.tool_pass_new;
                }
                else if (model.password_changed && !string.IsNullOrEmpty(model.tool_pass))
                {
                    r.tool_pass_new = model.tool_pass ;
                }

                if (model.password_reset)
                {
                    r.tool_pass_reset = Convert.ToBase64String(Encoding.Default.GetBytes(model.tool_id));
                }

                // thumbnail must not be null: a null reference here is caught by the generic
                // handler and returns -1 before anything is sent.
                if (thumbnail.thumbnail_used)
                {
                    r.thumbnail_host = thumbnail.thumbnail_host;
                    r.thumbnail_port = thumbnail.thumbnail_port;
                }

                var res = HttpHelper.BasicAuthPost(model.server_url, r, model.server_user, model.server_password);
                if (res.result.Equals("success"))
                {
                    // With updateDb false nothing is saved locally, and the cached setting and
                    // registry stay unchanged; only the server is updated.
                    if (updateDb)
                    {
                        bool bRet = UpdateDB(model);
                        if (bRet)
                        {
                            SingletonHelper.Instance.CurrentBasicSetting = GetSetting();
                            Utility.SetRegistry("SOFTWARE\\\\garsaVik\\\\MobileNotification", "tid", model.tool_id);
                        }
                        // The thumbnail settings are saved even when the basic settings update
                        // failed, and neither result changes the returned 1.
                        ThumbnailSettingModel.UpdateDB(thumbnail);
                    }
                    return 1;
                }
                else
                {
                    // "E001" is the only error code answered with a return value (-5); every other
                    // code ends in a thrown ServerException.
                    if (res.error_code == "E001")
                    {
                        SharedInstance.AppLog.Write(AcCommon.AppLogCtrl.LogLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                        "", System.Reflection.MethodBase.GetCurrentMethod().Name, "（全）通信データ-基本設定通信エラー", res.error_code, res.result, "");
                        return -5;
                    }
                    else
                    {
                        SharedInstance.AppLog.Write(AcCommon.AppLogCtrl.LogLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                        "", System.Reflection.MethodBase.GetCurrentMethod().Name, "（全）通信データ-基本設定通信エラー", res.error_code, res.result, "");
                        throw new ServerException(res.result, res.error_code);
                    }

                }
            }
            catch (ServerException sEx)
            {
                SharedInstance.AppLog.Write(AcCommon.AppLogCtrl.LogLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    "", System.Reflection.MethodBase.GetCurrentMethod().Name, "（全）通信データ-基本設定通信エラー", sEx.ErrorCode, sEx.Message, "");

                throw new ServerException(sEx.Message, sEx.ErrorCode);
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AcCommon.AppLogCtrl.LogLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    "", System.Reflection.MethodBase.GetCurrentMethod().Name, "（全）通信データ-基本設定異常発生", ex.Message, ex.StackTrace, "");
                return -1;
            }

        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the surrounding quoted literal; for
        /// example O'Neil becomes O''Neil. Null passes through and concatenates as an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Writes tool_name, tool_port and server_url to row index 1, adds tool_id and tool_pass
        /// when available, and stamps modified. Returns true only after a commit or when no
        /// statement is run.
        /// </summary>
        public static bool UpdateDB(BasicSettingModel model)
        {
            try
            {
                String strSQL = "update t_basic_setting set tool_name ='" + EscapeSql(model.tool_name) +
                    "', "+ "    tool_port ='" + EscapeSql(model.tool_port) +
                    "',     server_url ='" + EscapeSql(model.server_url) +"'";
                // An empty tool_id leaves the stored tool_id unchanged instead of clearing it.
                if (!string.IsNullOrEmpty(model.tool_id))
                {
                    strSQL = strSQL + ",tool_id ='" + EscapeSql(model.tool_id) +"'";
                }
                // tool_pass_new takes precedence over tool_pass whenever it is non-empty, whatever
                // password_changed says. With both empty, the stored password is kept.
                if (!string.IsNullOrEmpty(model.tool_pass_new))
                {
                    strSQL = strSQL + ",tool_pass ='" + EscapeSql(model.tool_pass_new) + "'";
                }
                else if (!string.IsNullOrEmpty(model.tool_pass))
                {
                    strSQL = strSQL + ",tool_pass ='" + EscapeSql(model.tool_pass) + "'";
                }
                // modified is local time, zero-padded with a 24-hour clock, in the form yyyy/MM/dd
                // HH:mm:ss.
                strSQL = strSQL + ",modified = '" +System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "'";
                strSQL = strSQL + " where [index] = 1;";

                // excute SQL
                if (!string.IsNullOrEmpty(strSQL))
                {
                    var dbAccess = new dbAccess.DBAccess(System.IO.Path.Combine(SharedInstance.AppDataPath, "MNT.db"), SingletonHelper.Instance.SqliteDBPassWord);
                    dbAccess.innerDBOpen();
                    dbAccess.innerBeginTransaction();
                    // Exec returning 0 is treated as success and committed; any other return value
                    // rolls the transaction back and yields false.
                    if (dbAccess.Exec(strSQL) == 0)
                    {
                        dbAccess.innerCommit();
                        dbAccess.innerDBClose();
                        // The exact statement is passed to Utility.WriteDbRestore only after a
                        // successful commit, so rolled-back updates never reach it.
                        Utility.WriteDbRestore(strSQL);
                        return true;
                    }
                    else
                    {
                        dbAccess.innerRollback();
                        dbAccess.innerDBClose();
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions, including one thrown by Exec, are logged and reported as false.
                SharedInstance.AppLog.Write(AcCommon.AppLogCtrl.LogLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    "", System.Reflection.MethodBase.GetCurrentMethod().Name, "基本設定DB更新の時異常発生", ex.Message, ex.StackTrace, "");
                return false;
            }
        }

        /// <summary>
        /// Writes only server_url, server_user, server_password and, when non-empty, tool_pass to
        /// row index 1, leaving tool_id, tool_name and tool_port as stored. Commit, rollback and
        /// WriteDbRestore follow the same rules as in UpdateDB.
        /// </summary>
        public static bool InitDefaultBasicSetting(BasicSettingModel model)
        {
            try
            {
                String strSQL = "update t_basic_setting set server_url ='" + EscapeSql(model.server_url) +
                    "', "+ "    server_user ='" + EscapeSql(model.server_user) +
                    "',     server_password ='" + EscapeSql(model.server_password) + "'";
                // An empty tool_pass keeps the stored password; this method never reads
                // tool_pass_new.
                if (!string.IsNullOrEmpty(model.tool_pass))
                {
                    strSQL = strSQL + ",tool_pass ='" + EscapeSql(model.tool_pass) + "'";
                }
                strSQL = strSQL + ",modified = '" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "'";
                strSQL = strSQL + " where [index] = 1;";

                // excute SQL
                if (!string.IsNullOrEmpty(strSQL))
                {
                    var dbAccess = new dbAccess.DBAccess(System.IO.Path.Combine(SharedInstance.AppDataPath, "MNT.db"), SingletonHelper.Instance.SqliteDBPassWord);
                    dbAccess.innerDBOpen();
                    dbAccess.innerBeginTransaction();
                    if (dbAccess.Exec(strSQL) == 0)
                    {
                        dbAccess.innerCommit();
                        dbAccess.innerDBClose();
                        Utility.WriteDbRestore(strSQL);
                        return true;
                    }
                    else
                    {
                        dbAccess.innerRollback();
                        dbAccess.innerDBClose();
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AcCommon.AppLogCtrl.LogLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    "", System.Reflection.MethodBase.GetCurrentMethod().Name, "基本設定DB更新（公開サーバー情報）の時異常発生", ex.Message, ex.StackTrace, "");
                return false;
            }
        }
    }
}
