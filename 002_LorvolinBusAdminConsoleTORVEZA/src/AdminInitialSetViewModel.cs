/*
 * Holds the data of the initial registration dialog. SetItemData fills the device grid's column
 * definitions and DataTable, and GetItemData hands back the camera and recorder user names and
 * passwords under the Define.ItemKey ids. The constructor prepares the words, the commands and the
 * fixed window size before the dialog is shown. Cancel closes the window with false; OK runs
 * ExecutOKCommand.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Collections.Generic;
using System.Data;
using System.Security;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 初期登録設定画面 (ユーザー管理) のViewModel: the devices that MainModel.GetItemData_AdminInitialSetView
    /// lists, and the camera and recorder credentials that SetItemData_AdminInitialSetView reads back
    /// (items Define.ItemKey.ADMIN_INIT_CAM_USER/PASS, ADMIN_INIT_REC_ADMIN_USER/PASS).
    /// </summary>
    public class AdminInitialSetViewModel : ViewModelBase
    {
        #region 定数
        /// <summary>画面の幅・高さ (DIP)</summary>
        private const double WINDOW_WIDTH = 720;
        private const double WINDOW_HEIGHT = 520;
        #endregion

        #region メンバ
        /// <summary>
        /// Backing fields, so that each setter can raise PropertyChanged and the bound grid picks
        /// up a list or table replaced by SetItemData.
        /// </summary>
        private List<DataGridCustomColumnData> _columnList;
        private DataTable _deviceDataTable;

        /// <summary>文言 (the credentials' words of the device input windows)</summary>
        public DeviceInputViewModel.WordModel_DeviceInput WordModel { get; private set; }

        /// <summary>機器一覧の列</summary>
        public List<DataGridCustomColumnData> ColumnList { get { return _columnList; } set { _columnList = value; RaisePropertyChanged(); } }

        /// <summary>機器一覧</summary>
        public DataTable DeviceDataTable { get { return _deviceDataTable; } set { _deviceDataTable = value; RaisePropertyChanged(); } }

        /// <summary>ユーザー名（カメラ）</summary>
        public string CamUser { get; set; } = string.Empty;

        /// <summary>パスワード（カメラ）</summary>
        public SecureString CamPassword { get; set; } = new SecureString();

        /// <summary>ユーザー名（レコーダ）</summary>
        public string RecUser { get; set; } = string.Empty;

        /// <summary>パスワード（レコーダ）</summary>
        public SecureString RecPassword { get; set; } = new SecureString();

        /// <summary>OKボタン</summary>
        public DelegateCommand OkCommand { get; private set; }

        /// <summary>キャンセルボタン</summary>
        public DelegateCommand CancelCommand { get; private set; }
        #endregion

        /// <summary>
        /// 初期処理
        /// </summary>
        public AdminInitialSetViewModel()
        {
            // WordModel is created before SetWord runs, because SetWord calls WordModel.SetWord
            // and would otherwise dereference null.
            WordModel = new DeviceInputViewModel.WordModel_DeviceInput();
            SetWord();
            OkCommand = new DelegateCommand(ExecutOKCommand);
            // Cancel closes the window with the result false and reads none of the entered values.
            CancelCommand = new DelegateCommand(() => CloseWindow(false));
            // Fixed size from the constants (720 × 520), set on the ViewModelBase window
            // properties.
            WindowWidth = WINDOW_WIDTH;
            WindowHeight = WINDOW_HEIGHT;
        }

        /// <summary>
        /// 文言設定
        /// </summary>
        public override void SetWord()
        {
            // WordModel keeps its identity while its words change in place, so the notification is
            // raised for the WordModel property itself so that bindings through it read the new
            // words.
            WordModel.SetWord();
            RaisePropertyChanged(nameof(WordModel));
        }

        /// <summary>
        /// データ項目の設定 (GetItemData_AdminInitialSetView: the devices' columns and rows)
        /// </summary>
        /// <param name="itemDataList">データ項目格納リスト</param>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            // Each known id replaces its whole property. Ids other than ColumnList and DeviceList
            // are ignored, and an id absent from the list keeps its previous value. A Value of
            // another type makes the cast throw InvalidCastException.
            foreach (ViewItemData itemData in itemDataList)
            {
                switch (itemData.ItemID)
                {
                    case (int)Define.ViewItemID.ColumnList:
                        ColumnList = (List<DataGridCustomColumnData>)itemData.Value;
                        break;
                    case (int)Define.ViewItemID.DeviceList:
                        DeviceDataTable = (DataTable)itemData.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// 入力値のデータ項目 (SetItemData_AdminInitialSetView: the users as strings, the passwords as SecureString)
        /// </summary>
        /// <returns>アイテムデータ</returns>
        public override List<ViewItemData> GetItemData()
        {
            // The SecureString objects themselves go into the list, not copies, so the receiver
            // reads whatever the properties hold at this call. Each item carries its own id, so
            // the order of the entries is not relied on.
            return new List<ViewItemData>
            {
                new ViewItemData { ItemID = Define.ItemKey.ADMIN_INIT_CAM_USER, Value = CamUser },
                new ViewItemData { ItemID = Define.ItemKey.ADMIN_INIT_CAM_PASS, Value = CamPassword },
                new ViewItemData { ItemID = Define.ItemKey.ADMIN_INIT_REC_ADMIN_USER, Value = RecUser },
                new ViewItemData { ItemID = Define.ItemKey.ADMIN_INIT_REC_ADMIN_PASS, Value = RecPassword },
            };
        }
    }
}
