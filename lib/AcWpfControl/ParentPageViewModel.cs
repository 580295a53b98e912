using System.Collections.Generic;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// 親ページ用ビューモデル (a settings page that hosts child pages: words and fonts are passed on to
    /// every child)
    /// </summary>
    public class ParentPageViewModel : ViewModelBase
    {
        /// <summary>子ページのビューモデル</summary>
        private List<ViewModelBase> _childPageList = new List<ViewModelBase>();

        /// <summary>選択中の子ページ</summary>
        private ViewModelBase _selectedPage;

        /// <summary>子ページのビューモデル (表示順)</summary>
        public List<ViewModelBase> ChildPageList
        {
            get { return _childPageList; }
            set
            {
                _childPageList = value ?? new List<ViewModelBase>();
                RaisePropertyChanged(nameof(ChildPageList));
            }
        }

        /// <summary>選択中の子ページ</summary>
        public ViewModelBase SelectedPage
        {
            get { return _selectedPage; }
            set
            {
                _selectedPage = value;
                RaisePropertyChanged(nameof(SelectedPage));
            }
        }

        /// <summary>
        /// 語句設定 (子ページすべて)
        /// </summary>
        public override void SetWord()
        {
            foreach (ViewModelBase page in _childPageList)
            {
                page.SetWord();
            }
        }

        /// <summary>
        /// フォント作成 (自身と子ページすべて)
        /// </summary>
        public override void MakeFont()
        {
            base.MakeFont();
            foreach (ViewModelBase page in _childPageList)
            {
                page.MakeFont();
            }
        }
    }
}
