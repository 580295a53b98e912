using System.Collections.Generic;
using System.Windows.Media;
using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// ナビゲーションメニュー情報 (メニューIDごとの名称・ツールチップ・アイコン・親子関係)
    /// Menu ids 2-11 follow the navigation ids of the first view (FirstViewModel), 16-20 are the
    /// extension-app menus (DGDataManager.ExtAppColumnList.cs, DGDataManager.ExtAppDataTable.cs), 0 is Home and 1/13 the rework-wizard pages
    /// (MainModel.Initialize_NaviMenu). The word ids of 2-11 and 15 are those the first view uses for
    /// the same functions; the others (0, 1, 13, 16-22 and their tooltips) and the parent id 15 of the
    /// extension-app menus are chosen here.
    /// </summary>
    public class NaviMenuDataClass
    {
        #region 定義

        /// <summary>親なし</summary>
        private const int NO_PARENT = -1;

        /// <summary>
        /// メニュー定義
        /// </summary>
        private class MenuDefinition
        {
            public int WordId;
            public int ToolTipWordId;
            public string IconKey;
            public int ParentId;

            public MenuDefinition(int wordId, int toolTipWordId, string iconKey, int parentId = NO_PARENT)
            {
                WordId = wordId;
                ToolTipWordId = toolTipWordId;
                IconKey = iconKey;
                ParentId = parentId;
            }
        }

        /// <summary>
        /// メニューID → 定義
        /// </summary>
        private static readonly Dictionary<int, MenuDefinition> MenuDefinitions = new Dictionary<int, MenuDefinition>()
        {
            { 0, new MenuDefinition(13050001, 13050002, "navigation_Home") },                   // ホーム
            { 1, new MenuDefinition(13040010, 13050003, "navigation_RecvCamDiscover") },        // 機器の検出
            { 2, new MenuDefinition(13070001, 13050008, "navigation_IpSetting") },              // IP接続設定
            { 3, new MenuDefinition(13080001, 13050009, "navigation_AdminUser") },              // 管理者ユーザー設定
            { 4, new MenuDefinition(13100001, 13050010, "navigation_CamSetting") },             // カメラ詳細設定
            { 5, new MenuDefinition(13110001, 13050011, "navigation_RecSetting") },             // 記録先設定
            { 6, new MenuDefinition(13120001, 13050012, "navigation_CgiListSend") },            // カメラ制御CGI一括送信
            { 7, new MenuDefinition(13130001, 13050013, "navigation_CaCertificate") },          // IEEE802.1x設定
            { 8, new MenuDefinition(13150001, 13050014, "navigation_Download") },               // 設定のバックアップ
            { 9, new MenuDefinition(13140001, 13050015, "navigation_Upload") },                 // 設定の適用
            { 10, new MenuDefinition(13160001, 13050016, "navigation_FirmVerUp") },             // ファームウェアの更新
            { 11, new MenuDefinition(13040004, 13050004, "navigation_Initialize") },            // 初期設定
            { 13, new MenuDefinition(13050048, 13050049, "navigation_ApplyAssignIp") },         // IPアドレスの割り当て
            { 15, new MenuDefinition(13600001, 13600002, "navigation_ExtSoftware") },           // 外部アプリケーション
            { 16, new MenuDefinition(13600009, 13600009, "navigation_ExtInstall", 15) },        // インストール/更新
            { 17, new MenuDefinition(13600004, 13600004, "navigation_ExtKeyIssue", 15) },       // 鍵の発行
            { 18, new MenuDefinition(13600005, 13600005, "navigation_ExtKeyEntry", 15) },       // 鍵の登録
            { 19, new MenuDefinition(13600006, 13600006, "navigation_ExtSetting", 15) },        // 設定
            { 20, new MenuDefinition(13600008, 13600008, "navigation_ExtUninstall", 15) },      // アンインストール
            { 21, new MenuDefinition(140000031, 140000032, "navigation_ThumbnailSettings") },   // サムネイル設定
            { 22, new MenuDefinition(140000033, 140000034, "navigation_AreaSettings") },        // エリア設定
        };

        #endregion

        #region フィールド

        /// <summary>メニュー名称 (SetWord で作成)</summary>
        private readonly Dictionary<int, string> _words = new Dictionary<int, string>();

        /// <summary>ツールチップ (SetWord で作成)</summary>
        private readonly Dictionary<int, string> _toolTipWords = new Dictionary<int, string>();

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NaviMenuDataClass()
        {
            SetWord();
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 語句設定 (現在の言語で名称とツールチップを作り直す)
        /// </summary>
        public void SetWord()
        {
            _words.Clear();
            _toolTipWords.Clear();
            WordingCtrl wording = SharedInstance.Wording;
            foreach (KeyValuePair<int, MenuDefinition> menu in MenuDefinitions)
            {
                _words[menu.Key] = wording?.GetWord(menu.Value.WordId) ?? string.Empty;
                _toolTipWords[menu.Key] = wording?.GetWord(menu.Value.ToolTipWordId) ?? string.Empty;
            }
        }

        /// <summary>
        /// メニュー名称取得
        /// </summary>
        /// <param name="menuId">メニューID</param>
        /// <returns>名称 (未定義のIDは空文字)</returns>
        public string GetWord(int menuId)
        {
            string word;
            return _words.TryGetValue(menuId, out word) ? word : string.Empty;
        }

        /// <summary>
        /// ツールチップ取得
        /// </summary>
        /// <param name="menuId">メニューID</param>
        /// <returns>ツールチップ (未定義のIDは空文字)</returns>
        public object GetToolTipWord(int menuId)
        {
            string word;
            return _toolTipWords.TryGetValue(menuId, out word) ? word : string.Empty;
        }

        /// <summary>
        /// メニューアイコン取得
        /// </summary>
        /// <param name="menuId">メニューID</param>
        /// <param name="brush">アイコンの色</param>
        /// <returns>アイコン (未定義のIDは null)</returns>
        public static object GetIcon(int menuId, SolidColorBrush brush)
        {
            MenuDefinition menu;
            if (!MenuDefinitions.TryGetValue(menuId, out menu))
            {
                return null;
            }
            return new IconItemData(menu.IconKey, brush).Icon;
        }

        /// <summary>
        /// 子メニューか否か
        /// </summary>
        /// <param name="menuId">メニューID</param>
        /// <param name="parentId">親メニューID (-1：いずれかの親の子であるか)</param>
        public static bool IsMenuChild(int menuId, int parentId)
        {
            MenuDefinition menu;
            if (!MenuDefinitions.TryGetValue(menuId, out menu) || menu.ParentId == NO_PARENT)
            {
                return false;
            }
            return parentId == NO_PARENT || menu.ParentId == parentId;
        }

        /// <summary>
        /// 親メニューか否か (子メニューを持つか)
        /// </summary>
        /// <param name="menuId">メニューID</param>
        public static bool IsMenuParent(int menuId)
        {
            foreach (MenuDefinition menu in MenuDefinitions.Values)
            {
                if (menu.ParentId == menuId)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
