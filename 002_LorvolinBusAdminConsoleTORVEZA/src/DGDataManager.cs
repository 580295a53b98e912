/*
 * Builds the two inputs of a data grid from device data: a list of column definitions and a
 * DataTable of rows, appended to the caller's list as ViewItemData entries with ItemID 10114 and
 * 10115. Each public entry point first stores the requested column IDs (and, for most, the
 * error-only flag) in fields read by the helpers. It then calls MakeColumnList, MakeDataTable and
 * PackDataTable in that order on the same columnList and camTable instances. The entry points
 * differ in the row source: a dictionary of settings, a single setting, or a list of target device
 * infos.
 */
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class DGDataManager
    {
        public const string VERSIONCOL = "_Ver";
        public const string KEYSTATECOL = "_KeyState";
        public const string KEYNUMCOL = "_KeyNum";
        public const string AKIDCOL = "_AkID";
        public const string CRYPTIDCOL = "_CryptID";

        /// <summary>
        /// Holds the caller's list itself rather than a copy, since it is a reference assignment,
        /// so changes the caller makes to that list later are seen here too.
        /// </summary>
        List<int> _colIDList;
        /// <summary>
        /// The TargetDeviceInfo overload never sets this, so there it keeps the value from the
        /// previous call on this instance, or false on a new one.
        /// </summary>
        bool _isErrOnly;
        public bool IsMultiMode { get; set; }

        public DGDataManager()
        {
            IsMultiMode = false;
            _colIDList = new List<int>();
        }

        public void MakeDgData(ItemWordCtrl objItemWordCtrl, List<int> colList, Dictionary<int, DevSettingData> camDataDic, ref List<ViewItemData> itemDataList, bool getErrItem = false, Dictionary<int, double> colWidthDic = null, List<ExtAppSupportData> supAppList = null, int naviMenuID = -1)
        {
            _colIDList = colList;
            _isErrOnly = getErrItem;
            List<DataGridCustomColumnData> columnList = new List<DataGridCustomColumnData>();
            // Each helper runs a base pass and then a pass with supAppList and naviMenuID on the
            // same columnList or camTable. Columns are handled before the table schema, and the
            // schema before rows are packed.
            MakeColumnList(ref columnList, colWidthDic);
            MakeColumnList(ref columnList, supAppList, naviMenuID);
            DataTable camTable = new DataTable();
            MakeDataTable(ref camTable);
            MakeDataTable(ref camTable, supAppList, naviMenuID);
            PackDataTable(ref camTable, camDataDic, objItemWordCtrl);
            PackDataTable(ref camTable, camDataDic, supAppList, naviMenuID);

            // Results are appended rather than replacing existing entries, so a second call with
            // the same list yields a second 10114/10115 pair. itemDataList must be non-null.
            var model10114 = new ViewItemData();
            model10114.ItemID = 10114;
            model10114.Value = columnList;
            itemDataList.Add(model10114);

            var model10115 = new ViewItemData();
            model10115.ItemID = 10115;
            model10115.Value = camTable;
            itemDataList.Add(model10115);
        }

        public void MakeDgDataUnit(ItemWordCtrl objItemWordCtrl, List<int> colList, DevSettingData camData, ref List<ViewItemData> itemDataList, bool getErrItem = false)
        {
            _colIDList = colList;
            _isErrOnly = getErrItem;
            List<DataGridCustomColumnData> columnList = new List<DataGridCustomColumnData>();
            // The cast fixes which MakeColumnList overload receives the null argument.
            MakeColumnList(ref columnList, (Dictionary<int, double>)null);
            DataTable camTable = new DataTable();
            MakeDataTable(ref camTable);
            PackDataTableUnit(ref camTable, camData, objItemWordCtrl);

            var model10114 = new ViewItemData();
            model10114.ItemID = 10114;
            model10114.Value = columnList;
            itemDataList.Add(model10114);

            var model10115 = new ViewItemData();
            model10115.ItemID = 10115;
            model10115.Value = camTable;
            itemDataList.Add(model10115);
        }

        /// <summary>
        /// Builds rows from TargetDeviceInfo entries instead of setting data. No ItemWordCtrl is
        /// passed, so PackDataTable gets only the device list.
        /// </summary>
        public void MakeDgData(List<int> colList, List<TargetDeviceInfo> devInfos, ref List<ViewItemData> itemDataList)
        {
            _colIDList = colList;
            List<DataGridCustomColumnData> columnList = new List<DataGridCustomColumnData>();
            MakeColumnList(ref columnList, (Dictionary<int, double>)null);
            DataTable camTable = new DataTable();
            MakeDataTable(ref camTable);

            PackDataTable(ref camTable, devInfos);

            var model10114 = new ViewItemData();
            model10114.ItemID = 10114;
            model10114.Value = columnList;
            itemDataList.Add(model10114);

            var model10115 = new ViewItemData();
            model10115.ItemID = 10115;
            model10115.Value = camTable;
            itemDataList.Add(model10115);
        }

        /// <summary>
        /// Same as the first MakeDgData with no width dictionary and no supplementary-app passes.
        /// </summary>
        public void MakeDgData_CamSetting(ItemWordCtrl objItemWordCtrl, List<int> colList, Dictionary<int, DevSettingData> camDataDic, ref List<ViewItemData> itemDataList, bool getErrItem = false)
        {
            _colIDList = colList;
            _isErrOnly = getErrItem;
            List<DataGridCustomColumnData> columnList = new List<DataGridCustomColumnData>();
            MakeColumnList(ref columnList, (Dictionary<int, double>)null);
            DataTable camTable = new DataTable();
            MakeDataTable(ref camTable);
            PackDataTable(ref camTable, camDataDic, objItemWordCtrl);

            var model10114 = new ViewItemData();
            model10114.ItemID = 10114;
            model10114.Value = columnList;
            itemDataList.Add(model10114);

            var model10115 = new ViewItemData();
            model10115.ItemID = 10115;
            model10115.Value = camTable;
            itemDataList.Add(model10115);
        }
    }
}
