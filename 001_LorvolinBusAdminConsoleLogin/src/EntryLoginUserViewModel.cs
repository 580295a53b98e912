using System.Collections.Generic;
using System.Security;
using System.Windows;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;

namespace Lorvolin.Bus.AdminConsole.Login
{
    /// <summary>
    /// [クラス概要]
    /// 新規ユーザー登録用ビューモデルクラス
    /// </summary>
    public class EntryLoginUserViewModel : ViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="width">画面の幅</param>
        /// <param name="height">画面の高さ</param>
        /// <param name="marginW">左右の余白</param>
        /// <param name="marginH">上下の余白</param>
        /// <param name="isPasswordConfirm">パスワード確認入力の有無 (true: the password must be typed twice)</param>
        public EntryLoginUserViewModel(int width, int height, double marginW, double marginH, bool isPasswordConfirm)
        {
            WindowWidth = width;
            WindowHeight = height;
            ContentMargin = new Thickness(marginW, marginH, marginW, marginH);
            RePasswordVisible = isPasswordConfirm ? Visibility.Visible : Visibility.Collapsed;
            Password = new SecureString();
            RePassword = new SecureString();
            RegisterCommand = new DelegateCommand(() => CloseWindow(true), CanRegister);
        }

        /// <summary>ユーザー名 (ID 7)</summary>
        public string UserName { get; set; } = string.Empty;

        /// <summary>パスワード (ID 8; the view sets it from its PasswordBox)</summary>
        public SecureString Password { get; set; }

        /// <summary>パスワード (確認)</summary>
        public SecureString RePassword { get; set; }

        /// <summary>パスワード (確認) の表示</summary>
        public Visibility RePasswordVisible { get; private set; }

        /// <summary>自動アップデート (ID 9)</summary>
        public bool VersionUpCheck { get; set; }

        /// <summary>匿名データ送信 (ID 10)</summary>
        public bool SendAnonData { get; set; }

        /// <summary>登録ボタンの表示 (ID 11)</summary>
        public Visibility RegisterVisible { get; set; } = Visibility.Collapsed;

        /// <summary>登録ボタン</summary>
        public DelegateCommand RegisterCommand { get; private set; }

        /// <summary>
        /// 画面項目設定 (ID 9, 10: bool, 11: Visibility)
        /// </summary>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            foreach (var item in itemDataList)
            {
                switch (item.ItemID)
                {
                    case 9:
                        VersionUpCheck = (bool)item.Value;
                        break;
                    case 10:
                        SendAnonData = (bool)item.Value;
                        break;
                    case 11:
                        RegisterVisible = (Visibility)item.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// 画面項目取得 (ID 7: string, 8: SecureString, 9, 10: bool)
        /// </summary>
        public override List<ViewItemData> GetItemData()
        {
            return new List<ViewItemData>
            {
                new ViewItemData { ItemID = 7, Value = UserName },
                new ViewItemData { ItemID = 8, Value = Password },
                new ViewItemData { ItemID = 9, Value = VersionUpCheck },
                new ViewItemData { ItemID = 10, Value = SendAnonData },
            };
        }

        /// <summary>
        /// 登録可否: a user name and a password, typed twice alike when the confirmation is asked for.
        /// </summary>
        private bool CanRegister()
        {
            if (string.IsNullOrEmpty(UserName) || Password.Length == 0)
            {
                return false;
            }
            return RePasswordVisible != Visibility.Visible || Password.ConvertToString() == RePassword.ConvertToString();
        }
    }
}
