using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public class OptionVersionInfoViewModel : ViewModelBase
    {
        #region 定数
        /// <summary>
        /// Same base view size as the transmission screen, passed to SetViewWidth and
        /// SetViewHeight.
        /// </summary>
        private const int VIEWWIDTHBASE = 853;
        private const int VIEWHEIGHTBASE = 700;
        #endregion

        #region メンバ
        private WordModel_OptionVersionInfoView _wordModel = null;
        /// <summary>
        /// Wording定義クラスのプロパティ
        /// </summary>
        public WordModel_OptionVersionInfoView WordModel { get { return this._wordModel; } set { this._wordModel = value; } }

        /// <summary>通信項目タイトルのフォントサイズ</summary>
        private double _middleTitleFontSize;
        /// <summary>
        /// 通信項目タイトルのフォントサイズ
        /// </summary>
        public double MiddleTitleFontSize { get { return this._middleTitleFontSize; } set { this._middleTitleFontSize = value; RaisePropertyChanged("MiddleTitleFontSize"); } }

        /// <summary>ハイパーリンク 外部アプリへのURI</summary>
        private string _hyperLinkUri;
        /// <summary>
        /// ハイパーリンク 外部アプリへのURI
        /// </summary>
        public string HyperLinkUri { get { return _hyperLinkUri; } set { _hyperLinkUri = value; RaisePropertyChanged("HyperLinkUri"); } }

        /// <summary>バージョン情報領域マージン</summary>
        public Thickness Margin_cdVersionInfoArea { get; set; }
        /// <summary>バージョン情報タイトルマージン</summary>
        public Thickness Margin_lvlVersionInfoTitle { get; set; }
        /// <summary>バージョン情報ヘッダマージン</summary>
        public Thickness Margin_lvlVersionInfoHeader { get; set; }
        /// <summary>バージョン情報マージン</summary>
        public Thickness Margin_lvlVersionInfo { get; set; }

        /// <summary>
        /// Filled from item 10111 and null until then; it is passed to WordModel.SetWord each time
        /// the wording is rebuilt.
        /// </summary>
        private string _torvezaLatestVer;
        #endregion

        /// <summary>
        /// 初期処理
        /// </summary>
        public OptionVersionInfoViewModel()
        {
            // WordModel must exist before SetWord, which dereferences it.
            this.WordModel = new WordModel_OptionVersionInfoView();
            this.SetWord();
            this.SetMargin();
            this.SetViewWidth(VIEWWIDTHBASE);
            this.SetViewHeight(VIEWHEIGHTBASE);
            this.MiddleTitleFontSize = this.FontSize16px;
        }

        /// <summary>
        /// 文言設定
        /// </summary>
        public override void SetWord()
        {
            // The WordModel setter raises nothing, so the notification below makes bindings
            // re-read every label.
            WordModel.SetWord(_torvezaLatestVer);
            this.RaisePropertyChanged("WordModel");
        }

        /// <summary>
        /// マージン設定
        /// </summary>
        public void SetMargin()
        {
            this.Margin_cdVersionInfoArea = new Thickness(this.Margin8pxW, this.Margin8pxH, this.Margin8pxW, this.Margin10pxH);
            this.Margin_lvlVersionInfoTitle = new Thickness(this.Margin10pxW, this.Margin8pxH, this.Margin10pxW, this.Margin4pxH);
            this.Margin_lvlVersionInfoHeader = new Thickness(this.Margin20pxW, this.Margin2pxH, this.Margin10pxW, this.Margin8pxH);
            this.Margin_lvlVersionInfo = new Thickness(this.Margin20pxW, 0, this.Margin12pxW, this.Margin4pxH);
        }

        /// <summary>
        /// データ項目からコントロールに展開するデータを設定する
        /// </summary>
        /// <param name="itemDataList">ビュー側から返却されたデータ項目格納リスト</param>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            foreach (ViewItemData itemData in itemDataList)
            {
                switch(itemData.ItemID)
                {
                    case 10111:
                        // The value must box a string, or the cast throws.
                        _torvezaLatestVer = (string)itemData.Value;
                        // Wording is rebuilt right away, so the version text refreshes as soon as
                        // the item is applied.
                        SetWord();
                        break;
                    case 10112:
                        //言語が英語の場合はリンク先を変更する
                        if (Utility.GetInstalledLanguage() == "ENG")
                        {
                            HyperLinkUri = "https://products.example/en/security_viewer/";
                        }
                        else
                        {
                            HyperLinkUri = "https://products.example/ja/security_software/app";
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// コントロールからデータ項目に取得した値を格納して返却する
        /// </summary>
        /// <returns>アイテムデータ</returns>
        public override List<ViewItemData> GetItemData()
        {
            List<ViewItemData> returnItemDataList = new List<ViewItemData>();
            ViewItemData itemData;

            itemData = new ViewItemData();
            // The only item returned, always with an empty string.
            itemData.ItemID = 10234;
            itemData.Value = "";
            returnItemDataList.Add(itemData);

            return returnItemDataList;
        }

        /// <summary>
        /// 文言定義クラス
        /// </summary>
        public class WordModel_OptionVersionInfoView
        {
            /// <summary>
            /// バージョン情報/タイトル
            /// </summary>
            public string LvlVersionInfoTitle { get; set; }
            /// <summary>
            /// バージョン/Version：{0}
            /// </summary>
            public string LvlVersionInfoHeader { get; set; }
            /// <summary>
            /// 著作権表示
            /// </summary>
            public string LvlVersionInfo { get; set; }

            /// <summary>
            /// 文言情報の設定
            /// </summary>
            public void SetWord(string latestVersion)
            {
                var myVer = Assembly.GetExecutingAssembly().GetName().Version.ToString();

                LvlVersionInfoTitle = SharedInstance.Wording.GetWord((int)WORD_ID.WORD_13200024);

                // 文字列の穴埋め機能を使用
                LvlVersionInfoHeader = string.Format(SharedInstance.Wording.GetWord((int)WORD_ID.WORD_13200025), myVer);
                // Read again on every SetWord call, like the other labels.
                LvlVersionInfo = SharedInstance.Wording.GetWord((int)WORD_ID.WORD_13200020);
            }
        }
    }    
}
