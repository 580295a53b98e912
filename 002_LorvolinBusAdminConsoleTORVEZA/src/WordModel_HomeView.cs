/*
 * Fills a set of display strings for the home screen: one for each screen title, list column,
 * right-click menu item and message. The constructor leaves every property null, and SetWord then
 * fills each one with a single call to SharedInstance.Wording.GetWord. Each property is tied to
 * its text only by the explicit number passed in its line, not by the order of the lines or by its
 * name. The class raises no change notification, so SetWord should run before the instance is
 * handed to anything that reads the properties only once. Calling SetWord again looks every word
 * up afresh and overwrites all the properties.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ホーム画面ワードデータ
    /// The word numbers are chosen here (137000001-137000022) except those the other pages already use for
    /// the same text: OK button 140000002, error title 11150034, delete menu 11130044.
    /// </summary>
    public class WordModel_HomeView
    {
        #region プロパティ (画面)

        /// <summary>通知サービスID (タイトル)</summary>
        public string NotificationToolIdTitle { get; set; }

        /// <summary>注記</summary>
        public string Note { get; set; }

        /// <summary>注記 (サムネイル)</summary>
        public string NoteThumbnail { get; set; }

        /// <summary>端末一覧 (タイトル)</summary>
        public string TerminalListTitle { get; set; }

        /// <summary>アラーム通知許可数 (タイトル)</summary>
        public string PermitAlarmTitle { get; set; }

        /// <summary>サムネイル通知許可数 (タイトル)</summary>
        public string PermitThumbnailTitle { get; set; }

        /// <summary>更新日時 (タイトル)</summary>
        public string UpdateTimeTitle { get; set; }

        /// <summary>自動更新</summary>
        public string AutoUpdate { get; set; }

        /// <summary>OKボタン</summary>
        public string BtnOk { get; set; }

        #endregion

        #region プロパティ (一覧の列)

        /// <summary>アラーム通知 (列)</summary>
        public string PermitAlarm { get; set; }

        /// <summary>サムネイル通知 (列)</summary>
        public string PermitThumbnail { get; set; }

        /// <summary>端末名 (列)</summary>
        public string TerminalName { get; set; }

        /// <summary>端末情報 (列)</summary>
        public string TerminalInfo { get; set; }

        /// <summary>アプリバージョン (列)</summary>
        public string TerminalVersion { get; set; }

        /// <summary>最終アクセス日時 (列)</summary>
        public string AccessDate { get; set; }

        #endregion

        #region プロパティ (右クリックメニュー)

        /// <summary>アラーム通知を許可</summary>
        public string PermitAlarmMenu { get; set; }

        /// <summary>サムネイル通知を許可</summary>
        public string PermitThumbnailMenu { get; set; }

        /// <summary>通知を許可しない</summary>
        public string PermitNotMenu { get; set; }

        /// <summary>削除</summary>
        public string DeleteMenu { get; set; }

        /// <summary>削除の確認メッセージ</summary>
        public string DeleteMessage { get; set; }

        #endregion

        #region プロパティ (メッセージ)

        /// <summary>メンテナンス中</summary>
        public string MaintenanceTime { get; set; }

        /// <summary>通信エラー</summary>
        public string NetworkError { get; set; }

        /// <summary>エラー (タイトル)</summary>
        public string ErrorTitle { get; set; }

        /// <summary>エラー (ホーム画面のタイトル)</summary>
        public string ErrorTitleHome { get; set; }

        /// <summary>サムネイル通知の許可数超過</summary>
        public string ErrorPermitThumbnailCount { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Initializes a new instance of the <see cref="WordModel_HomeView"/> class.
        /// </summary>
        public WordModel_HomeView()
        {
        }

        #endregion

        #region メソッド

        /// <summary>
        /// ワードを設定
        /// </summary>
        public void SetWord()
        {
            // Each property takes whatever GetWord returns for its number, with no check or
            // fallback here. The screen words run 137000001 to 137000008 in the order they are
            // laid out.
            this.NotificationToolIdTitle = SharedInstance.Wording.GetWord(137000001);
            this.Note = SharedInstance.Wording.GetWord(137000002);
            this.NoteThumbnail = SharedInstance.Wording.GetWord(137000003);
            this.TerminalListTitle = SharedInstance.Wording.GetWord(137000004);
            this.PermitAlarmTitle = SharedInstance.Wording.GetWord(137000005);
            this.PermitThumbnailTitle = SharedInstance.Wording.GetWord(137000006);
            this.UpdateTimeTitle = SharedInstance.Wording.GetWord(137000007);
            this.AutoUpdate = SharedInstance.Wording.GetWord(137000008);
            // BtnOk takes a number from outside the 137 range, but it uses no 137 number, so the
            // numbering in the next group carries straight on.
            this.BtnOk = SharedInstance.Wording.GetWord(140000002);

            // 一覧の列見出し
            this.PermitAlarm = SharedInstance.Wording.GetWord(137000009);
            // The column headings continue the sequence 137000009 to 137000014 in column order.
            // Changing one of these numbers changes only the heading that line sets.
            this.PermitThumbnail = SharedInstance.Wording.GetWord(137000010);
            this.TerminalName = SharedInstance.Wording.GetWord(137000011);
            this.TerminalInfo = SharedInstance.Wording.GetWord(137000012);
            this.TerminalVersion = SharedInstance.Wording.GetWord(137000013);
            this.AccessDate = SharedInstance.Wording.GetWord(137000014);

            // 右クリックメニュー
            this.PermitAlarmMenu = SharedInstance.Wording.GetWord(137000015);
            this.PermitThumbnailMenu = SharedInstance.Wording.GetWord(137000016);
            this.PermitNotMenu = SharedInstance.Wording.GetWord(137000017);
            // The menu run has a gap because DeleteMenu uses a number outside the range.
            // DeleteMessage, the text shown when asking to confirm a delete, therefore takes
            // 137000018, the next number after 137000017.
            this.DeleteMenu = SharedInstance.Wording.GetWord(11130044);
            this.DeleteMessage = SharedInstance.Wording.GetWord(137000018);

            // メッセージ
            this.MaintenanceTime = SharedInstance.Wording.GetWord(137000019);
            this.NetworkError = SharedInstance.Wording.GetWord(137000020);
            // ErrorTitle and ErrorTitleHome are looked up separately, one from the shared number
            // and one from a home-screen number, so the two titles can differ.
            this.ErrorTitle = SharedInstance.Wording.GetWord(11150034);
            this.ErrorTitleHome = SharedInstance.Wording.GetWord(137000021);
            // 137000022 is the highest number this class uses. A new word added after it would
            // continue from here.
            this.ErrorPermitThumbnailCount = SharedInstance.Wording.GetWord(137000022);
        }

        #endregion
    }
}
