using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// メイン画面ワードデータ
    /// </summary>
    public class WordModel_MainView
    {
        #region プロパティ１

        /// <summary>
        /// ウィンドウタイトル
        /// </summary>
        public string WinTitle { get; set; }

        /// <summary>
        /// ツール名
        /// </summary>
        public string ToolName { get; set; }

        /// <summary>
        /// 新規ボタン
        /// </summary>
        public string New { get; set; }

        /// <summary>
        /// 開く ボタン
        /// </summary>
        public string Open { get; set; }

        /// <summary>
        /// 保存 ボタン
        /// </summary>
        public string Save { get; set; }

        /// <summary>
        /// マニュアル
        /// </summary>
        public string Munual { get; set; }

        /// <summary>
        /// オプション
        /// </summary>
        public string Option { get; set; }

        #endregion

        #region プロパティ２

        /// <summary>
        /// 新規ボタン
        /// </summary>
        public string NewTooltip { get; set; }

        /// <summary>
        /// 開く ボタン
        /// </summary>
        public string OpenTooltip { get; set; }

        /// <summary>
        /// 保存 ボタン
        /// </summary>
        public string SaveTooltip { get; set; }

        /// <summary>
        /// マニュアル
        /// </summary>
        public string MunualTooltip { get; set; }

        /// <summary>
        /// オプション
        /// </summary>
        public string OptionTooltip { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Initializes a new instance of the <see cref="WordModel_MainView"/> class.
        /// </summary>
        public WordModel_MainView()
        {
        }

        #endregion

        #region メソッド

        /// <summary>
        /// ワードを設定
        /// </summary>
        public void SetWord()
        {
            // ToolName is a format string; UpdateTitle fills it with the version, address and
            // port.
            this.ToolName = SharedInstance.Wording.GetWord(140000001);
            // These labels and tooltips are bound one-way, so changing them here alone does not
            // refresh the bound buttons.
            this.New = SharedInstance.Wording.GetWord(11140020);
            this.Open = SharedInstance.Wording.GetWord(11140021);
            this.Save = SharedInstance.Wording.GetWord(11140022);
            this.Munual = SharedInstance.Wording.GetWord(11140023);
            this.Option = SharedInstance.Wording.GetWord(11140024);
            //添加按钮提示
            this.NewTooltip = SharedInstance.Wording.GetWord(13050018);
            this.OpenTooltip = SharedInstance.Wording.GetWord(13050019);
            this.SaveTooltip = SharedInstance.Wording.GetWord(13050020);
            this.MunualTooltip = SharedInstance.Wording.GetWord(13050021);
            this.OptionTooltip = SharedInstance.Wording.GetWord(13050022);
        }

        #endregion
    }
}
