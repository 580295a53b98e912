using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// フライアウトメッセージ表示用ビューモデル
    /// It keeps the messages handed over as FlyoutMessageCtrl (one per Name) and builds their texts from
    /// the word IDs; SetWord builds them again in the current language.
    /// </summary>
    public class FlyoutMessageViewModel : ViewModelBase
    {
        /// <summary>
        /// 表示中のメッセージ
        /// </summary>
        public class MessageItem
        {
            /// <summary>メッセージ情報</summary>
            public FlyoutMessageCtrl Ctrl { get; set; }

            /// <summary>表示文 (語句を改行でつないだもの)</summary>
            public string Text { get; set; }

            /// <summary>操作コントロール (リンク/ボタン) の文言</summary>
            public string ControlText { get; set; }

            /// <summary>チェックボックスの文言 (空：なし)</summary>
            public string CheckBoxText { get; set; }
        }

        /// <summary>表示中のメッセージ (追加順)</summary>
        public ObservableCollection<MessageItem> MessageList { get; } = new ObservableCollection<MessageItem>();

        /// <summary>メッセージあり</summary>
        public bool HasMessage => MessageList.Count > 0;

        /// <summary>
        /// メッセージ追加 (a message with the same Name replaces the one shown)
        /// </summary>
        public void AddMessage(FlyoutMessageCtrl ctrl)
        {
            MessageItem old = MessageList.FirstOrDefault(m => m.Ctrl.Name == ctrl.Name);
            var item = new MessageItem { Ctrl = ctrl };
            MakeText(item);
            if (old != null)
            {
                MessageList[MessageList.IndexOf(old)] = item;
            }
            else
            {
                MessageList.Add(item);
            }
            RaisePropertyChanged(nameof(HasMessage));
        }

        /// <summary>
        /// メッセージ削除 (by Name)
        /// </summary>
        public void RemoveMessage(string name)
        {
            MessageItem old = MessageList.FirstOrDefault(m => m.Ctrl.Name == name);
            if (old != null)
            {
                MessageList.Remove(old);
                RaisePropertyChanged(nameof(HasMessage));
            }
        }

        /// <summary>
        /// 画面項目設定: every item whose value is a FlyoutMessageCtrl is added
        /// </summary>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            foreach (ViewItemData item in itemDataList)
            {
                var ctrl = item.Value as FlyoutMessageCtrl;
                if (ctrl != null)
                {
                    AddMessage(ctrl);
                }
            }
        }

        /// <summary>
        /// 語句設定 (表示文を作り直す)
        /// </summary>
        public override void SetWord()
        {
            for (int i = 0; i < MessageList.Count; i++)
            {
                var item = new MessageItem { Ctrl = MessageList[i].Ctrl };
                MakeText(item);
                MessageList[i] = item;
            }
        }

        private static void MakeText(MessageItem item)
        {
            WordingCtrl wording = SharedInstance.Wording;
            var lines = new List<string>();
            foreach (KeyValuePair<int, object[]> message in item.Ctrl.CtrlMessageID)
            {
                string word = wording?.GetWord(message.Key) ?? string.Empty;
                lines.Add(message.Value == null ? word : string.Format(word, message.Value));
            }
            item.Text = string.Join(System.Environment.NewLine, lines);
            item.ControlText = item.Ctrl.CtrlControlID == 0 ? string.Empty : wording?.GetWord(item.Ctrl.CtrlControlID) ?? string.Empty;
            item.CheckBoxText = item.Ctrl.CtrlCheckBoxID == 0 ? string.Empty : wording?.GetWord(item.Ctrl.CtrlCheckBoxID) ?? string.Empty;
        }
    }
}
