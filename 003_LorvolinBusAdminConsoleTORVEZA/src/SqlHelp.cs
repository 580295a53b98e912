/*
 * Reads the admin console's settings and device records from the database through the injected
 * DBAccess, building each query as a string and filling a fresh DataTable on every call. Each
 * lookup uses only the first returned row. When nothing matches it falls back to a default: 0,
 * null, false, an empty list, or ref arguments left untouched. Text placed inside quotes has its
 * single quotes doubled before concatenation. Results and failures go through the shared WriteLog.
 * GetPortInfo, GetDataListFromDB and GetCameraByCh catch their own exceptions, while
 * GeviceTypeInfo and GetThumbnailUsed let them reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvolin.Bus.AdminConsole.dbAccess;
using System.Data;
using Newtonsoft.Json;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// サーバーdb処理
    /// </summary>
    public class SqlHelp
    {

        /// <summary>
        /// ログ管理クラス
        /// </summary>
        private readonly WriteLog writeLog;

        /// <summary>
        /// データアクセス
        /// </summary>
        private DBAccess dbAccess;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="access"></param>
        /// <param name="log"></param>
        public SqlHelp(DBAccess access, WriteLog log)
        {
            // Both dependencies are stored without checks and are shared by every method of the
            // class.
            writeLog = log;
            dbAccess = access;
        }

        /// <summary>
        /// 取得設定値
        /// </summary>
        /// <returns></returns>
        public int GetPortInfo()
        {
            // Stays 0 when the settings table is empty or the read fails, so callers get 0 rather
            // than an exception.
            int portNo = 0;
            string tblName = "t_basic_setting";
            try
            {
                DataTable dtData = new DataTable();
                string sqlQuery = "select tool_port from " + tblName;

                dbAccess.SelectDB(dtData, sqlQuery);
                if (dtData != null && dtData.Rows.Count > 0)
                {
                    // Only the first row is read; a value that cannot convert to an int throws, is
                    // caught below and leaves the port at 0.
                    portNo = Convert.ToInt32(dtData.Rows[0]["tool_port"]);
                    writeLog.WriteLogFile("Debug", "Port情報取得[Port情報取得]", "Port：" + portNo);
                }
            }
            catch (System.Exception e)
            {
                writeLog.WriteLogFile("Error", "GetPortInfo[Port情報取得異常発生]", e.Message);
                return portNo;
            }

            return portNo;
        }

        /// <summary>
        /// 端末料番モデル名取得
        /// </summary>
        /// <param name="mac"></param>
        /// <returns></returns>
        public MachinesModel GeviceTypeInfo(string mac)
        {
            // machineInfo carries the real connection values back to the caller, while
            // printMachineInfo is a second copy built only for the log line, with host, port, user
            // and password masked.
            MachinesModel machineInfo = null;
            MachinesModel printMachineInfo = null;
            string tblName = "t_machines";
            DataTable dtData = new DataTable();
            string sqlQuery = "select * " +
                              " from " + tblName
                                       + " where machine_mac ='" + mac?.Replace("'", "''") + "'";
            dbAccess.SelectDB(dtData, sqlQuery);
            if (dtData != null && dtData.Rows.Count > 0)
            {
                machineInfo = new MachinesModel();
                machineInfo.deviceType = dtData.Rows[0]["machine_type"].ToString();
                machineInfo.ssl = dtData.Rows[0]["machine_ssl"].ToString();
                machineInfo.host = dtData.Rows[0]["machine_host"].ToString();
                machineInfo.port = dtData.Rows[0]["machine_port"].ToString();
                machineInfo.user = dtData.Rows[0]["machine_user"].ToString();
                machineInfo.passWord = dtData.Rows[0]["machine_password"].ToString();
                machineInfo.deviceName = dtData.Rows[0]["machine_name"].ToString();

                printMachineInfo = new MachinesModel();
                printMachineInfo.deviceType = dtData.Rows[0]["machine_type"].ToString();
                printMachineInfo.ssl = dtData.Rows[0]["machine_ssl"].ToString();
                // A masked field becomes "*****" only when the stored value is non-empty, so the
                // log shows which fields are set without showing them; for example, a blank or
                // DBNull password logs as an empty string.
                printMachineInfo.host = !string.IsNullOrEmpty(dtData.Rows[0]["machine_host"].ToString()) ? "*****" : string.Empty;
                printMachineInfo.port = !string.IsNullOrEmpty(dtData.Rows[0]["machine_port"].ToString()) ? "*****" : string.Empty;
                printMachineInfo.user = !string.IsNullOrEmpty(dtData.Rows[0]["machine_user"].ToString()) ? "*****" : string.Empty;
                printMachineInfo.passWord = !string.IsNullOrEmpty(dtData.Rows[0]["machine_password"].ToString()) ? "*****" : string.Empty;
                printMachineInfo.deviceName = dtData.Rows[0]["machine_name"].ToString();
            }
            // When no row matched, printMachineInfo is null and Json.NET writes the text null, so
            // the log records the miss while the method returns null.
            writeLog.WriteLogFile("Info", "機器情報取得結果のデータ：", EntiyToJson(printMachineInfo));
            return machineInfo;
        }


        /// <summary>
        /// DBから通報対象の一覧取得
        /// </summary>
        public List<string> GetDataListFromDB(bool isThumbnail, bool falg)
        {
            string notifyden = "t_terminal";
            List<string> listSid = new List<string>();
            try
            {
                DataTable dtresult = new DataTable();
                string sqlquery = string.Empty;
                // falg is checked first: when it is true the thumbnail flag is ignored and every
                // permitted terminal is returned; otherwise isThumbnail selects terminals whose
                // thumbnail_flg is 'True' or 'False'.
                if (falg)
                {
                    // Flags are matched as the text 'True' or 'False'; a row whose permit_flg
                    // holds any other text is never returned by any branch.
                    sqlquery = "select notify_id  from " + notifyden + " where permit_flg = 'True'";
                }
                else if(isThumbnail)
                {
                    sqlquery = "select notify_id  from " + notifyden + " where permit_flg = 'True' and thumbnail_flg ='True'";
                }
                else
                {
                    sqlquery = "select notify_id  from " + notifyden + " where permit_flg = 'True' and thumbnail_flg ='False'";
                }
                
                dbAccess.SelectDB(dtresult, sqlquery);
                if (dtresult != null && dtresult.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtresult.Rows)
                    {
                        // Each id is taken as text, so a DBNull id becomes an empty string in the
                        // list.
                        listSid.Add(dr["notify_id"].ToString());
                    }
                    return listSid;
                }
                return listSid;
            }
            catch (Exception e)
            {
                writeLog.WriteLogFile("Error", "GetDataListFromDB[DBから端末データ取得異常発生]", e.Message);
                // The ids collected before the error are returned, so the list may be partial or
                // empty.
                return listSid;
            }
        }
        /// <summary>
        /// サムネイル配信設定情報取得
        /// </summary>
        /// <param name="host"></param>
        /// <param name="port"></param>
        public bool GetThumbnailUsed(ref string host, ref string port)
        {
            bool result = false;
            string thTblName = "t_thumbnail_setting";
            DataTable dtData = new DataTable();
            string sqlQuery = "select thumbnail_used,thumbnail_host,thumbnail_port from " + thTblName;
            // Nothing here is caught, so database or conversion errors reach the caller; when the
            // table is empty, host and port keep the caller's values and the result is false.
            dbAccess.SelectDB(dtData, sqlQuery);
            if (dtData != null && dtData.Rows.Count > 0)
            {
                host = dtData.Rows[0]["thumbnail_host"].ToString();
                port = dtData.Rows[0]["thumbnail_port"].ToString();
                // host and port are assigned before this conversion, so if it throws, the caller's
                // ref values are already overwritten; they are also returned when thumbnail_used
                // is false.
                result = Convert.ToBoolean(dtData.Rows[0]["thumbnail_used"]);
                writeLog.WriteLogFile("Debug", "サムネイル設定[host]", host);
                writeLog.WriteLogFile("Debug", "サムネイル設定[port]", port);
                writeLog.WriteLogFile("Info", "サムネイル設定[thumbnailUsed]", result.ToString());
            }
            return result;
        }

        /// <summary>
        /// カメラ設定情報取得
        /// </summary>
        /// <param name="recMac"></param>
        /// <param name="cameraCh"></param>
        public bool GetCameraByCh(string recMac, int cameraCh, ref string host, ref string port, ref string user, ref string passWd, ref string ssl)
        {
            bool cameraInfo = false;
            string tblName = "t_recorders";
            try
            {
                DataTable dtData = new DataTable();
                // The MAC is quoted with single quotes doubled, while the channel is an int
                // appended as a number; for example, recMac "00-11" and channel 2 give
                // recorder_mac ='00-11' And camera_ch = 2.
                string sqlQuery = "select recorder_mac,camera_host,camera_port,camera_user,camera_password,camera_ch,camera_ssl from " + tblName
                                      + " Where  recorder_mac ='" + recMac?.Replace("'", "''") + "'" + " And camera_ch = " + cameraCh;
                dbAccess.SelectDB(dtData, sqlQuery);
                // A hit fills the ref values and returns true; otherwise the result stays false.
                if (dtData != null && dtData.Rows.Count > 0)
                {
                    host = dtData.Rows[0]["camera_host"].ToString();
                    port = dtData.Rows[0]["camera_port"].ToString();
                    user = dtData.Rows[0]["camera_user"].ToString();
                    passWd = dtData.Rows[0]["camera_password"].ToString();
                    ssl = dtData.Rows[0]["camera_ssl"].ToString();
                    cameraInfo = true;
                }
            }
            catch (System.Exception e)
            {
                // Errors, including a null dbAccess, are logged and yield false, the same result
                // as no match.
                writeLog.WriteLogFile("Error", "GetCameraByCh[レコーダデータ取得異常発生]", e.Message);
                return cameraInfo;
            }

            return cameraInfo;
        }


        /// <summary>
        /// jsonに変換
        /// </summary>
        /// <param name="entity">model</param>
        /// <returns>変換結果</returns>
        public string EntiyToJson(object entity)
        {
            // Serializes with Json.NET's default settings; here it renders the masked device model
            // for logging.
            return JsonConvert.SerializeObject(entity);
        }
    }
}
