using System.Collections.Generic;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// フライアウトメッセージの種類 (values chosen here)
    /// </summary>
    public enum eMessageType
    {
        /// <summary>お知らせ</summary>
        Information = 0,
        /// <summary>注意</summary>
        Attention = 1,
    }

    /// <summary>
    /// フライアウトメッセージ情報
    /// The model fills it and hands it to the navigation content view (item 10025 / ItemID_AddMessage),
    /// which shows the message with its control (link or button) and raises EventID when that control
    /// is used.
    /// </summary>
    public class FlyoutMessageCtrl
    {
        #region プロパティ

        /// <summary>メッセージの種類</summary>
        public eMessageType MessageType { get; set; }

        /// <summary>フライアウト名 (同じ名前のメッセージは置き換える)</summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>表示メッセージ (語句ID → 書式の引数、引数なしは null)</summary>
        public Dictionary<int, object[]> CtrlMessageID { get; set; } = new Dictionary<int, object[]>();

        /// <summary>操作コントロール (リンク/ボタン) の語句ID</summary>
        public int CtrlControlID { get; set; }

        /// <summary>チェックボックスの語句ID (0：なし)</summary>
        public int CtrlCheckBoxID { get; set; }

        /// <summary>操作時に発行するイベントID</summary>
        public int EventID { get; set; }

        /// <summary>表示時に発行するイベントID (0：なし)</summary>
        public int DisplayEventID { get; set; }

        /// <summary>メッセージ種別 (呼び出し側の区分)</summary>
        public int MessageKind { get; set; }

        /// <summary>リンク先URL (空：リンクなし)</summary>
        public string LinkUrl { get; set; } = string.Empty;

        /// <summary>メンテナンス情報の番号</summary>
        public int MaintenanceID { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ (お知らせ)
        /// </summary>
        public FlyoutMessageCtrl() : this(eMessageType.Information)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="messageType">メッセージの種類</param>
        public FlyoutMessageCtrl(eMessageType messageType)
        {
            MessageType = messageType;
        }

        #endregion
    }
}
