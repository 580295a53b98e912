namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 基本設定画面の語句ID (values chosen here, 139000040-139000053; Common_Error_Title is the common
    /// error title 11150034 that the thumbnail page uses)
    /// </summary>
    public enum WordDefine
    {
        /// <summary>通知サービスID</summary>
        NotificationToolId = 139000040,
        /// <summary>通知ツール名</summary>
        NotificationToolName = 139000041,
        /// <summary>受信ポート番号</summary>
        RecvMsgPort = 139000042,
        /// <summary>未設定 (名前)</summary>
        Common_Name_Default = 139000043,
        /// <summary>未設定時の表示 (ポート)</summary>
        Common_Port_Default = 139000044,
        /// <summary>認証パスワード状態 1</summary>
        NotePasswordState1 = 139000045,
        /// <summary>認証パスワード状態 2</summary>
        NotePasswordState2 = 139000046,
        /// <summary>認証パスワード状態: ログインパスワードと同じ</summary>
        NotePasswordState_Same = 139000047,
        /// <summary>認証パスワード状態: ログインパスワードと異なる</summary>
        NotePasswordState_Diff = 139000048,
        /// <summary>ユーザー認証の注記</summary>
        CS_Common_Notic_SelectUserAuth = 139000049,
        /// <summary>保存の注記</summary>
        Save_OK = 139000050,
        /// <summary>OK</summary>
        Common_OK = 139000051,
        /// <summary>エラー (タイトル)</summary>
        Common_Error_Title = 11150034,
        /// <summary>ポート変更エラー</summary>
        ChangePortError = 139000053,
    }
}
