using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.dbAccess;
using Lorvolin.Bus.AdminConsole.TORVEZA;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace MobileNotification.Model
{
    /// <summary>
    /// システム情報 (通知サーバー応答の system)
    /// The JSON shape is chosen here, nothing in the code gives it:
    /// "system": { "maintenance": [ { "start", "end", "link-jp", "link-en" } ], "changing-server" }.
    /// UpdateSystemInfo keeps the maintenance list in t_maintenance of MNT.db.
    /// </summary>
    public class SystemModel
    {
        #region 定数

        /// <summary>戻り値：システム情報なし</summary>
        private const int RESULT_NONE = 0;

        /// <summary>戻り値：更新済み、メンテナンス中ではない</summary>
        private const int RESULT_UPDATED = 1;

        /// <summary>戻り値：メンテナンス中 (the callers test for 2)</summary>
        private const int RESULT_MAINTENANCE = 2;

        /// <summary>戻り値：DB更新失敗 (the callers test for &lt; 0)</summary>
        private const int RESULT_DB_ERROR = -1;

        #endregion

        #region メンバープロパティ

        /// <summary>メンテナンス予定・実施中の一覧</summary>
        public List<MaintenanceModel> maintenance { get; set; }

        /// <summary>サーバー切り替えの案内 (changing-server; kept as received, nothing acts on it)</summary>
        public string changing_server { get; set; }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// システム情報更新
        /// The stored maintenance rows are made equal to the received list: a window already
        /// stored (same start and end) keeps its row, index and unshow flag and gets the new links;
        /// new windows are added; windows no longer listed are removed.
        /// </summary>
        /// <param name="system">システム情報 (null: nothing received, nothing changes)</param>
        /// <returns>0：情報なし、1：更新済み、2：メンテナンス中、-1：DB更新失敗</returns>
        public static int UpdateSystemInfo(SystemModel system)
        {
            if (system == null)
            {
                return RESULT_NONE;
            }

            List<MaintenanceModel> list = system.maintenance ?? new List<MaintenanceModel>();
            List<object> values = new List<object>();
            StringBuilder sql = new StringBuilder();

            // 一覧にない行を削除
            sql.Append("DELETE FROM t_maintenance");
            for (int i = 0; i < list.Count; i++)
            {
                sql.Append(i == 0 ? " WHERE " : " AND ");
                sql.Append($"NOT ([start] = @p{values.Count} AND [end] = @p{values.Count + 1})");
                values.Add(list[i].start);
                values.Add(list[i].end);
            }
            sql.Append(";");

            // 既存の行はリンクを更新、新しい行は追加
            string now = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            foreach (MaintenanceModel m in list)
            {
                string pStart = "@p" + values.Count;
                string pEnd = "@p" + (values.Count + 1);
                string pJp = "@p" + (values.Count + 2);
                string pEn = "@p" + (values.Count + 3);
                string pNow = "@p" + (values.Count + 4);
                values.Add(m.start);
                values.Add(m.end);
                values.Add(m.link_jp);
                values.Add(m.link_en);
                values.Add(now);
                sql.Append($"UPDATE t_maintenance SET [link_jp] = {pJp}, [link_en] = {pEn} WHERE [start] = {pStart} AND [end] = {pEnd};");
                sql.Append($"INSERT INTO t_maintenance ([start], [end], [link_jp], [link_en], [unshow], [created]) SELECT {pStart}, {pEnd}, {pJp}, {pEn}, 'false', {pNow}" +
                           $" WHERE NOT EXISTS (SELECT 1 FROM t_maintenance WHERE [start] = {pStart} AND [end] = {pEnd});");
            }

            try
            {
                DBAccess dba = new DBAccess(Path.Combine(SharedInstance.AppDataPath, "MNT.db"), SingletonHelper.Instance.SqliteDBPassWord);
                dba.innerDBOpen();
                dba.innerBeginTransaction();
                if (dba.Exec(sql.ToString(), values.ToArray()) != 0)
                {
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "システム情報更新：DB更新失敗");
                    dba.innerRollback();
                    dba.innerDBClose();
                    return RESULT_DB_ERROR;
                }
                dba.innerCommit();
                dba.innerDBClose();
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "システム情報更新の時異常発生", e.Message, e.StackTrace);
                return RESULT_DB_ERROR;
            }

            DateTime current = DateTime.Now;
            return list.Any(m => MaintenanceModel.IsValid(m, current)) ? RESULT_MAINTENANCE : RESULT_UPDATED;
        }

        #endregion
    }
}
