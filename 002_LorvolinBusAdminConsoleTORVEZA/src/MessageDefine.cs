namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 認証パスワード入力の語句ID (values chosen here in the login words' range 130300xx)
    /// </summary>
    public enum MessageDefine
    {
        /// <summary>パスワード ({0}～{1}文字)</summary>
        WDCD_LGN_AUTH_11STR = 13030011,
        /// <summary>パスワード (再入力)</summary>
        WDCD_LGN_AUTH_12STR = 13030012,
        /// <summary>再入力したパスワードが一致しません</summary>
        WDCD_LGN_AUTH_13STR = 13030013,
        /// <summary>半角英数字記号以外の文字があります</summary>
        WDCD_LGN_AUTH_14STR = 13030014,
        /// <summary>使用できない記号があります</summary>
        WDCD_LGN_AUTH_15STR = 13030015,
        /// <summary>{0}文字以上で入力してください</summary>
        WDCD_LGN_AUTH_16STR = 13030016,
        /// <summary>パスワードを表示する</summary>
        WDCD_LGN_AUTH_21STR = 13030021,
    }
}
