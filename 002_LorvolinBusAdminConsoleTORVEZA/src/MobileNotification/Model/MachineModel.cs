/*
 * Reads and writes the registered-device table t_machines. The two readers use the shared
 * read-only access, log any exception and return null, so a caller has to tell null (read error)
 * apart from an empty table (no match). UpdateDB opens its own connection to MNT.db and runs one
 * REPLACE inside a transaction. It commits only when Exec returns 0 and rolls back on any other
 * result.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.dbAccess;
using Lorvolin.Bus.AdminConsole.TORVEZA;
using System;
using System.Data;
using System.IO;
using System.Reflection;

namespace MobileNotification.Model
{
    /// <summary>
    /// 登録機器 (t_machines) のアクセス
    /// The service (003) looks an alarm's sender up by machine_mac, so the MAC is written as
    /// ConvertMAC.ToString gives it, the same text HttpHelper writes and the callers search for.
    /// machine_type: 0 camera/encoder, 1 recorder; machine_ssl: 0 http, 1 https.
    /// </summary>
    public static class MachineModel
    {
        #region 公開メソッド

        /// <summary>
        /// 登録機器一覧取得
        /// </summary>
        /// <returns>t_machines の全行 (null on a read error)</returns>
        public static DataTable GetDataFromDB()
        {
            try
            {
                DataTable dt = new DataTable();
                SingletonHelper.Instance.ReadOnlyDbAccess.SelectDB(dt, "select * from t_machines");
                return dt;
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "機器情報取得の時異常発生", e.Message, e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// MACアドレスで登録機器検索
        /// </summary>
        /// <param name="mac">MACアドレス (compared as text with machine_mac)</param>
        /// <returns>一致した行 (null on a read error)</returns>
        public static DataTable SearchMachine(string mac)
        {
            try
            {
                DataTable dt = new DataTable();
                // The MAC is bound as parameter @p0 and must match the stored text exactly. A MAC
                // written in another format finds no row, and the result is an empty table, not
                // null.
                SingletonHelper.Instance.ReadOnlyDbAccess.SelectDB(dt, "select * from t_machines where machine_mac = @p0", mac);
                return dt;
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "機器情報検索の時異常発生", e.Message, e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// 登録機器の保存 (one t_machines row per MAC address, replaced when present)
        /// </summary>
        /// <param name="devInfo">機器情報</param>
        /// <param name="machineType">機器種別 (0：カメラ・エンコーダ、1：レコーダ)</param>
        /// <returns>保存できたか</returns>
        public static bool UpdateDB(TargetDeviceInfo devInfo, int machineType)
        {
            try
            {
                // created and modified get the same timestamp. When REPLACE overwrites an existing
                // row it inserts a whole new row, so the earlier created value is not kept.
                string now = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                const string sql = "REPLACE INTO t_machines ([machine_name], [machine_model], [machine_mac], [machine_serial], [machine_version], " +
                                   "[machine_host], [machine_port], [machine_user], [machine_password], [machine_ssl], [machine_type], [created], [modified]) " +
                                   "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12);";

                // Writes go through a new connection opened with the SQLite password, not through
                // the shared read-only access used by the two reads above.
                DBAccess dba = new DBAccess(Path.Combine(SharedInstance.AppDataPath, "MNT.db"), SingletonHelper.Instance.SqliteDBPassWord);
                dba.innerDBOpen();
                dba.innerBeginTransaction();
                // The arguments fill @p0 to @p12 in the order of the column list. ModelName fills
                // both machine_name and machine_model, so the two columns hold the same text.
                // Https becomes 1 or 0 to match machine_ssl, and a result of 0 counts as success.
                if (dba.Exec(sql,
                             devInfo.ModelName,
                             devInfo.ModelName,
                             ConvertMAC.ToString(devInfo.MacAddr),
                             devInfo.SerialNo,
                             devInfo.Version,
                             devInfo.IpAddress.ToString(),
                             devInfo.HttpPort.ToString(),
                             devInfo.UserName,
                             devInfo.Password,
                             devInfo.Https ? 1 : 0,
                             machineType,
                             now,
                             now) == 0)
                {
                    dba.innerCommit();
                    dba.innerDBClose();
                    return true;
                }
                // Any nonzero Exec result is logged, the transaction is rolled back and the
                // connection is closed before the method returns false.
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "機器情報DB更新失敗");
                dba.innerRollback();
                dba.innerDBClose();
                return false;
            }
            catch (Exception e)
            {
                // Exceptions from opening, executing or committing are logged with their stack
                // trace and reported as false, the same as a failed Exec.
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "機器情報DB更新の時異常発生", e.Message, e.StackTrace);
                return false;
            }
        }

        #endregion
    }
}
