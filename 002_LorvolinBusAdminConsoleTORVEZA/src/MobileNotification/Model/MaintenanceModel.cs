using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.dbAccess;
using Lorvolin.Bus.AdminConsole.TORVEZA;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;

namespace MobileNotification.Model
{
    /// <summary>
    /// メンテナンス情報 (t_maintenance の1行、通知サーバーの system.maintenance の1件)
    /// A window is "valid" while it covers the current time; it is "open" until its end has
    /// passed (so an announced window is open but not yet valid). start/end are kept as the
    /// server sends them and read with DateTime.TryParse (current culture), as the flyouts do.
    /// </summary>
    public class MaintenanceModel
    {
        #region メンバープロパティ

        /// <summary>番号 (t_maintenance.[index]; 0 for data from the server)</summary>
        public int index { get; set; }

        /// <summary>開始日時</summary>
        public string start { get; set; }

        /// <summary>終了日時</summary>
        public string end { get; set; }

        /// <summary>案内のリンク (日本語)</summary>
        public string link_jp { get; set; }

        /// <summary>案内のリンク (英語)</summary>
        public string link_en { get; set; }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// 表示するメンテナンス情報取得: valid windows the user has not hidden (unshow).
        /// </summary>
        /// <returns>一覧 (null when there is none or on a read error)</returns>
        public static List<MaintenanceModel> GetValidShowMaintenance()
        {
            DateTime now = DateTime.Now;
            List<MaintenanceModel> list = ReadFromDB(true);
            if (list == null)
            {
                return null;
            }
            list = list.Where(m => IsValid(m, now)).ToList();
            return list.Count > 0 ? list : null;
        }

        /// <summary>
        /// 最新なメンテナンス情報取得: the newest (highest index) open window, hidden or not.
        /// </summary>
        /// <returns>1件の一覧 (null when there is none or on a read error)</returns>
        public static List<MaintenanceModel> GetOpenMaintenance()
        {
            DateTime now = DateTime.Now;
            List<MaintenanceModel> list = ReadFromDB(false);
            if (list == null)
            {
                return null;
            }
            MaintenanceModel newest = list.Where(m => IsOpen(m, now)).OrderByDescending(m => m.index).FirstOrDefault();
            return newest == null ? null : new List<MaintenanceModel> { newest };
        }

        /// <summary>
        /// メンテナンス中か (a stored window covers the current time)
        /// </summary>
        public static bool HasValidMaintenance()
        {
            DateTime now = DateTime.Now;
            List<MaintenanceModel> list = ReadFromDB(false);
            return list != null && list.Any(m => IsValid(m, now));
        }

        /// <summary>
        /// t_maintenance 更新 (the given statement in one transaction on MNT.db)
        /// </summary>
        /// <param name="sql">SQL</param>
        /// <returns>更新できたか</returns>
        public static bool UpdateDB(string sql)
        {
            try
            {
                DBAccess dba = new DBAccess(Path.Combine(SharedInstance.AppDataPath, "MNT.db"), SingletonHelper.Instance.SqliteDBPassWord);
                dba.innerDBOpen();
                dba.innerBeginTransaction();
                if (dba.Exec(sql) == 0)
                {
                    dba.innerCommit();
                    dba.innerDBClose();
                    Utility.WriteDbRestore(sql);
                    return true;
                }
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "メンテナンス情報DB更新失敗");
                dba.innerRollback();
                dba.innerDBClose();
                return false;
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "メンテナンス情報DB更新の時異常発生", e.Message, e.StackTrace);
                return false;
            }
        }

        #endregion

        #region 内部メソッド

        /// <summary>
        /// 有効 (start &lt;= now &lt;= end)
        /// </summary>
        internal static bool IsValid(MaintenanceModel m, DateTime now)
        {
            DateTime start;
            DateTime end;
            return DateTime.TryParse(m.start, out start) && DateTime.TryParse(m.end, out end)
                && start <= now && now <= end;
        }

        /// <summary>
        /// 公開中 (now &lt;= end)
        /// </summary>
        internal static bool IsOpen(MaintenanceModel m, DateTime now)
        {
            DateTime end;
            return DateTime.TryParse(m.end, out end) && now <= end;
        }

        /// <summary>
        /// t_maintenance 読み込み
        /// </summary>
        /// <param name="shownOnly">非表示 (unshow) の行を除くか</param>
        /// <returns>一覧 (null on a read error)</returns>
        private static List<MaintenanceModel> ReadFromDB(bool shownOnly)
        {
            try
            {
                DataTable dt = new DataTable();
                SingletonHelper.Instance.ReadOnlyDbAccess.SelectDB(dt, "select [index], [start], [end], [link_jp], [link_en], [unshow] from t_maintenance");
                List<MaintenanceModel> list = new List<MaintenanceModel>();
                foreach (DataRow row in dt.Rows)
                {
                    // MessageUnShow writes 'true'; the column default is false.
                    string unshow = row["unshow"].ToString();
                    bool hidden;
                    if (shownOnly && ((bool.TryParse(unshow, out hidden) && hidden) || unshow == "1"))
                    {
                        continue;
                    }
                    list.Add(new MaintenanceModel
                    {
                        index = Convert.ToInt32(row["index"]),
                        start = row["start"].ToString(),
                        end = row["end"].ToString(),
                        link_jp = row["link_jp"] == DBNull.Value ? null : row["link_jp"].ToString(),
                        link_en = row["link_en"] == DBNull.Value ? null : row["link_en"].ToString(),
                    });
                }
                return list;
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "メンテナンス情報取得の時異常発生", e.Message, e.StackTrace);
                return null;
            }
        }

        #endregion
    }
}
