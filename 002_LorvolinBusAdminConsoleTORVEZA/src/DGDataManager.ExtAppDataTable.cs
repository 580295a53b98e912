/*
 * Builds the column layout of a DataTable for a grid by adding a group of columns for each
 * extension-app entry in the list, with the group chosen by the navigation menu ID. Each group
 * starts with a column named by the entry's ExtKind. Its other columns are named by that kind plus
 * a suffix constant of the class, and key columns can get a paired int column named with an extra
 * "_CellStyleInfo" suffix. Only columns are added and no rows are written.
 */
using System.Collections.Generic;
using System.Data;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// DataGrid用データマネージャ。
    /// </summary>
    public partial class DGDataManager
    {
        /// <summary>
        /// PSSCT制御情報テーブル生成メソッド。
        /// </summary>
        /// <param name="dt">データテーブル。</param>
        /// <param name="supportAppList">対応拡張アプリリスト。</param>
        /// <param name="naviMenuID">ナビゲーションメニューID</param>
        public void MakeDataTable(ref DataTable dt, List<ExtAppSupportData> supportAppList, int naviMenuID)
        {
            // A null list leaves the table untouched, and an empty list adds nothing because the
            // loop never runs. dt itself is not checked, so it must be non-null once a column is
            // added.
            if (supportAppList == null)
            {
                return;
            }

            // Negative menu IDs return early. Non-negative IDs other than 16 to 20 also add
            // nothing, because the switch has no default.
            if (naviMenuID < 0)
            {
                return;
            }

            // Groups are appended in list order. The column collection throws
            // DuplicateNameException on a repeated name, so two entries with the same ExtKind, or
            // a table that already holds these columns, make the call fail partway with some
            // columns already added.
            foreach (ExtAppSupportData item in supportAppList)
            {
                string colName = string.Empty;
                string styleColName = string.Empty;

                // メニュー
                switch (naviMenuID)
                {
                    // Menus 16 and 19 add two string columns per entry: the kind and its version
                    // column.
                    case 16:
                    case 19:
                        // テーブルに列を追加
                        dt.Columns.Add(new DataColumn(item.ExtKind, typeof(string)));

                        // バージョンの列名を作製
                        colName = string.Format("{0}{1}", item.ExtKind, VERSIONCOL);

                        // テーブルにバージョン列を追加
                        dt.Columns.Add(new DataColumn(colName, typeof(string)));
                        break;
                    // Menu 17 adds eight columns per entry: kind, key state, then key number,
                    // authentication key and encryption key, each of these three followed by its
                    // int style column. For ExtKind "A", the key-number style column is "A" +
                    // KEYNUMCOL + "_CellStyleInfo".
                    case 17:
                        // テーブルに列を追加
                        // 拡張区分列
                        dt.Columns.Add(new DataColumn(item.ExtKind, typeof(string)));

                        // 鍵状態の列名を作製
                        colName = string.Format("{0}{1}", item.ExtKind, KEYSTATECOL);

                        // テーブルに状態列を追加
                        dt.Columns.Add(new DataColumn(colName, typeof(string)));

                        // 鍵番の列名を作製
                        colName = string.Format("{0}{1}", item.ExtKind, KEYNUMCOL);

                        // テーブルに鍵番列を追加
                        dt.Columns.Add(new DataColumn(colName, typeof(string)));

                        // 鍵番列用のスタイル情報の列名を作製
                        styleColName = string.Format("{0}{1}", colName, "_CellStyleInfo");

                        // テーブルにスタイル情報列を追加
                        dt.Columns.Add(new DataColumn(styleColName, typeof(int)));

                        // 認証鍵の列名を作製
                        colName = string.Format("{0}{1}", item.ExtKind, AKIDCOL);

                        // テーブルに認証鍵を追加
                        dt.Columns.Add(new DataColumn(colName, typeof(string)));

                        // 認証鍵列用のスタイル情報の列名を作製
                        styleColName = string.Format("{0}{1}", colName, "_CellStyleInfo");

                        // テーブルにスタイル情報列を追加
                        dt.Columns.Add(new DataColumn(styleColName, typeof(int)));

                        // 暗号鍵の列名を作製
                        colName = string.Format("{0}{1}", item.ExtKind, CRYPTIDCOL);

                        // テーブルに暗号鍵を追加
                        dt.Columns.Add(new DataColumn(colName, typeof(string)));

                        // 暗号鍵列用のスタイル情報の列名を作製
                        styleColName = string.Format("{0}{1}", colName, "_CellStyleInfo");

                        // テーブルにスタイル情報列を追加
                        dt.Columns.Add(new DataColumn(styleColName, typeof(int)));

                        break;
                    // Menus 18 and 20 add the first four columns of the menu 17 layout: kind, key
                    // state, key number and the key number's style column, without the
                    // authentication and encryption key columns.
                    case 18:
                    case 20:
                        // 拡張区分列
                        dt.Columns.Add(new DataColumn(item.ExtKind, typeof(string)));

                        // 鍵状態の列名を作製
                        colName = string.Format("{0}{1}", item.ExtKind, KEYSTATECOL);

                        // テーブルに状態列を追加
                        dt.Columns.Add(new DataColumn(colName, typeof(string)));

                        // 鍵番の列名を作製
                        colName = string.Format("{0}{1}", item.ExtKind, KEYNUMCOL);

                        // テーブルに鍵番列を追加
                        dt.Columns.Add(new DataColumn(colName, typeof(string)));

                        // 鍵番列用のスタイル情報の列名を作製
                        styleColName = string.Format("{0}{1}", colName, "_CellStyleInfo");

                        // テーブルにスタイル情報列を追加
                        dt.Columns.Add(new DataColumn(styleColName, typeof(int)));

                        break;
                }                
            }
        }
    }
}
