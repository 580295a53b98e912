/*
 * Appends data-grid column definitions to the caller's list, one contiguous group per supported
 * external app, in the order of the app list. The navigation menu ID picks the group's shape. Each
 * group opens with a column keyed by the app's kind and ends with columns keyed by that kind plus
 * a suffix constant, all built through MakeTextTypeColumn.
 */
using System.Collections.Generic;

using Lorvolin.Bus.AdminConsole;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// データグリッドデータマネージャー
    /// </summary>
    public partial class DGDataManager
    {
        /// <summary>
        /// カラムデータを作る
        /// </summary>
        /// <param name="colDataList">カラム用データリスト</param>
        /// <param name="supportAppList">サポート対象アプリリスト</param>
        /// <param name="naviMenuID">ナビメニューID</param>
        public void MakeColumnList(ref List<DataGridCustomColumnData> colDataList, List<ExtAppSupportData> supportAppList, int naviMenuID)
        {
            //サポート対象アプリリスト
            if (supportAppList == null)
            {
                // A null app list returns before anything is added, so the caller's list keeps
                // whatever it already held.
                return;
            }

            // A negative menu ID also adds nothing.
            if (naviMenuID < 0)
            {
                return;
            }

            foreach (ExtAppSupportData supportApp in supportAppList)
            {
                DataGridCustomColumnData colData = new DataGridCustomColumnData();
                string colKey = string.Empty;
                int wordID;

                // For the XAE203W kind, when the destination type is not L, a fixed word ID
                // replaces the app's own WordId for the first column's title; every other case
                // uses supportApp.WordId.
                if (supportApp.ExtKind == Define.ExtKinds.XAE203W &&
                        SharedInstance.CountryDestinationType != Lorvolin.Bus.AdminConsole.AcCommon.SystemAdmin.CountryDestinationTypes.CountryDestinationTypeL)
                {
                    wordID = 13600109;
                }
                else
                {
                    wordID = supportApp.WordId;
                }

                // Menu IDs other than 16 to 20 add no columns for any app, so the list is returned
                // unchanged.
                switch (naviMenuID)
                {
                    // Menus 16 and 19 add two columns per app: the app column and a version
                    // column.
                    case 16:
                    case 19:
                        colData = MakeTextTypeColumn(supportApp.ExtKind, wordID, false);
                        colDataList.Add(colData);

                        {
                            // Suffix keys stay unique per app as long as ExtKind values differ,
                            // since each key is the kind followed by a fixed suffix.
                            colKey = string.Format("{0}{1}", supportApp.ExtKind, VERSIONCOL);
                            colData = MakeTextTypeColumn(colKey, 11130039, false);
                            colDataList.Add(colData);
                        }
                        break;

                    // Menu 17 adds five columns per app, so two apps give ten, with the first
                    // app's five coming before the second's.
                    case 17:
                        colData = MakeTextTypeColumn(supportApp.ExtKind, wordID, false);
                        colDataList.Add(colData);

                        {
                            colKey = string.Format("{0}{1}", supportApp.ExtKind, KEYSTATECOL);
                            colData = MakeTextTypeColumn(colKey, 13600209, false);
                            colDataList.Add(colData);

                            colKey = string.Format("{0}{1}", supportApp.ExtKind, KEYNUMCOL);
                            // Only the key number, AKID and CRYPTID columns pass true as the third
                            // argument.
                            colData = MakeTextTypeColumn(colKey, 13600208, true);
                            colDataList.Add(colData);

                            colKey = string.Format("{0}{1}", supportApp.ExtKind, AKIDCOL);
                            colData = MakeTextTypeColumn(colKey, 13600206, true);
                            colDataList.Add(colData);

                            colKey = string.Format("{0}{1}", supportApp.ExtKind, CRYPTIDCOL);
                            colData = MakeTextTypeColumn(colKey, 13600207, true);
                            colDataList.Add(colData);
                        }
                        break;

                    // Menus 18 and 20 add three columns per app: the app column, key state and key
                    // number.
                    case 18:
                    case 20:
                        colData = MakeTextTypeColumn(supportApp.ExtKind, wordID, false);
                        colDataList.Add(colData);

                        {
                            colKey = string.Format("{0}{1}", supportApp.ExtKind, KEYSTATECOL);
                            colData = MakeTextTypeColumn(colKey, 13600209, false);
                            colDataList.Add(colData);

                            colKey = string.Format("{0}{1}", supportApp.ExtKind, KEYNUMCOL);
                            colData = MakeTextTypeColumn(colKey, 13600208, true);
                            colDataList.Add(colData);
                        }
                        break;
                }
            }
        }
    }
}
