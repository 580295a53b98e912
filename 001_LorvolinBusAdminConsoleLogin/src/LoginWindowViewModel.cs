using System.Collections.Generic;
using System.Security;
using System.Windows;
using Lorvolin.Bus.AdminConsole.AcWpfControl;

namespace Lorvolin.Bus.AdminConsole.Login
{
    /// <summary>
    /// [クラス概要]
    /// ログイン画面用ビューモデルクラス
    /// </summary>
    public class LoginWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="width">画面の幅</param>
        /// <param name="height">画面の高さ</param>
        /// <param name="marginW">左右の余白</param>
        /// <param name="marginH">上下の余白</param>
        public LoginWindowViewModel(int width, int height, double marginW, double marginH)
        {
            WindowWidth = width;
            WindowHeight = height;
            ContentMargin = new Thickness(marginW, marginH, marginW, marginH);
            Password = new SecureString();
            LoginCommand = new DelegateCommand(Login, () => !string.IsNullOrEmpty(UserName));
        }

        /// <summary>ユーザー名</summary>
        public string UserName { get; set; } = string.Empty;

        /// <summary>パスワード (the view sets it from its PasswordBox)</summary>
        public SecureString Password { get; set; }

        /// <summary>
        /// ログイン結果 (AdminConsoleEventArgs.Result_Int of the LOGIN event: 0 success, 1/2 initialize,
        /// other values log in again)
        /// </summary>
        public int LoginResult { get; private set; }

        /// <summary>自動アップデート (ID 5)</summary>
        public bool VersionUpCheck { get; set; }

        /// <summary>匿名データ送信 (ID 6)</summary>
        public bool SendAnonData { get; set; }

        /// <summary>ログインボタン</summary>
        public DelegateCommand LoginCommand { get; private set; }

        /// <summary>
        /// 画面項目設定 (ID 5, 6: bool)
        /// </summary>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            foreach (var item in itemDataList)
            {
                switch (item.ItemID)
                {
                    case 5:
                        VersionUpCheck = (bool)item.Value;
                        break;
                    case 6:
                        SendAnonData = (bool)item.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// 画面項目取得 (ID 5, 6: bool)
        /// </summary>
        public override List<ViewItemData> GetItemData()
        {
            return new List<ViewItemData>
            {
                new ViewItemData { ItemID = 5, Value = VersionUpCheck },
                new ViewItemData { ItemID = 6, Value = SendAnonData },
            };
        }

        /// <summary>
        /// ログイン: raises LOGIN, keeps its Result_Int and closes the window. The window closes with
        /// false (the tool ends) only after the 10th failure with initialization declined (TOOLEND);
        /// otherwise with true, and the caller logs in again on a non-zero result.
        /// </summary>
        private void Login()
        {
            // A LOGIN that no handler answers counts as a wrong user or password, never as success.
            var args = new AdminConsoleEventArgs
            {
                EventID = (int)AcWpfDefine.CommonEventIdList.LOGIN,
                Result_Bool = false,
                Result_Int = (int)AcWpfDefine.AuthResult.NOTUSER,
            };
            GenerateAdminConsoleEvent(args);

            LoginResult = args.Result_Int;
            CloseWindow(LoginResult != (int)AcWpfDefine.AuthResult.TOOLEND);
        }
    }
}
