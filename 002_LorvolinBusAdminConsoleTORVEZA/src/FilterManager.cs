/*
 * Builds the column choices and filter settings for a data grid's text filter. MakeFilterItemList
 * lists an "all" entry with ID -1 plus one entry per string or integer column, using that column's
 * position in ColDataList as its ID. MakeFilterSetting turns a selected ID and a search word back
 * into column names and an escaped filter word. Both rely on ColDataList keeping the same order
 * between the two calls.
 */
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Collections.Generic;
using System.Text;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// フィルター管理クラス
    /// </summary>
    public class FilterManager
    {

        #region メンバ変数

        /// <summary>
        /// 全てを意味するID
        /// </summary>
        public const int WILDCARD_ID = -1;

        /// <summary>
        /// カラム情報一覧
        /// </summary>
        public List<DataGridCustomColumnData> ColDataList { get; set; }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="colDataList">カラムデータリスト</param>
        public FilterManager(List<DataGridCustomColumnData> colDataList)
        {
            // A null list is replaced with an empty one, so later loops never meet null.
            if (colDataList == null)
            {
                ColDataList = new List<DataGridCustomColumnData>();
                return;
            }
            ColDataList = colDataList;
        }

        /// <summary>
        /// フィルターアイテムリストを作成する
        /// </summary>
        /// <returns></returns>
        public List<ComboItemInfo> MakeFilterItemList()
        {
            var ret = new List<ComboItemInfo>();
            var wMan = AcCommon.SharedInstance.Wording;
            // The looked-up word is wrapped in "*(" and ")" to form the caption of the all-columns
            // entry.
            var caption = $"*({wMan.GetWord(11130049)})";

            //（すべて）を追加
            ret.Add(new ComboItemInfo(WILDCARD_ID, caption));

            if (ColDataList == null)
                return ret;

            var id = 0;

            foreach (var col in ColDataList)
            {
                if (col.Type == DataGridCustomColumnData.ColumnType.eCOL_STYLE_STR
                    || col.Type == DataGridCustomColumnData.ColumnType.eCOL_STYLE_INT)
                {
                    ret.Add(new ComboItemInfo(id, col.HeaderDispWord));
                }
                // id counts every column, listed or not, so each ID equals the column's index in
                // ColDataList; columns [string, date, int] give IDs 0 and 2.
                id++;
            }

            return ret;
        }

        /// <summary>
        /// フィルター設定を作成する
        /// </summary>
        /// <param name="selID">選択肢ID</param>
        /// <param name="filterWord">検索文字列</param>
        /// <returns>フィルター設定</returns>
        public DataGridCustomFilterSetting MakeFilterSetting(int selID, string filterWord)
        {
            var columnName = GetDeviceListDataFilter(selID);

            var filterSet = new DataGridCustomFilterSetting()
            {
                ColumnName = columnName,
                FilterWord = ConvertFilterStr(filterWord),
                Condition = true
            };

            return filterSet;
        }

        /// <summary>
        /// デバイスリスト表示のデータグリッド フィルター条件を作成
        /// </summary>
        /// <param name="selID">選択ID</param>
        /// <returns>生成文字列(カンマ区切り)</returns>
        public string GetDeviceListDataFilter(int selID)
        {
            //デフォルトで全てを表す文字列
            string columnName = string.Empty;

            // A non-negative ID indexes ColDataList directly, and an ID past its end throws
            // ArgumentOutOfRangeException. A negative ID such as WILDCARD_ID instead joins every
            // string and integer column name with commas, for example "A,B".
            if (selID >= 0)
            {
                columnName = ColDataList[selID].ColumnName;
            }
            else
            {
                var sb = new StringBuilder();

                foreach (var col in ColDataList)
                {
                    if (col.Type == DataGridCustomColumnData.ColumnType.eCOL_STYLE_STR
                        || col.Type == DataGridCustomColumnData.ColumnType.eCOL_STYLE_INT)
                    {
                        if (sb.Length > 0) sb.Append(",");
                        sb.Append(col.ColumnName);
                    }
                }

                columnName = sb.ToString();
            }

            return columnName;
        }

        /// <summary>
        /// 指定した文字列をSQL文字列向けに変換する
        /// </summary>
        /// <param name="filterStr"></param>
        /// <returns></returns>
        private string ConvertFilterStr(string filterStr)
        {
            // Null or empty input is returned unchanged. Otherwise "[" , "*" and "%" are bracketed
            // and single quotes doubled, so "50%'s" becomes "50[%]''s". "[" is replaced first so
            // the brackets added for "*" and "%" are not escaped a second time.
            if (string.IsNullOrEmpty(filterStr)) return filterStr;

            //フィルター利用可能文字列変換
            filterStr = filterStr.Replace("[", "[[]")
                .Replace("*", "[*]")
                .Replace("%", "[%]")
                .Replace("'", "''");

            return filterStr;
        }
    }
}
