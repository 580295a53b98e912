namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// WPF共通定義
    /// </summary>
    public class AcWpfDefine
    {
        #region 余白

        /// <summary>
        /// 余白 (N px × the screen scaling ratio; set by the tool at start, 1:1 until then)
        /// </summary>
        public static double Margin2pxW = 2, Margin2pxH = 2;
        public static double Margin3pxW = 3, Margin3pxH = 3;
        public static double Margin4pxW = 4, Margin4pxH = 4;
        public static double Margin5pxW = 5, Margin5pxH = 5;
        public static double Margin8pxW = 8, Margin8pxH = 8;
        public static double Margin10pxW = 10, Margin10pxH = 10;
        public static double Margin11pxW = 11, Margin11pxH = 11;
        public static double Margin12pxW = 12, Margin12pxH = 12;
        public static double Margin13pxW = 13, Margin13pxH = 13;
        public static double Margin14pxW = 14, Margin14pxH = 14;
        public static double Margin15pxW = 15, Margin15pxH = 15;
        public static double Margin16pxW = 16, Margin16pxH = 16;
        public static double Margin20pxW = 20, Margin20pxH = 20;
        public static double Margin24pxW = 24, Margin24pxH = 24;
        public static double Margin30pxW = 30, Margin30pxH = 30;
        public static double Margin32pxW = 32, Margin32pxH = 32;
        public static double Margin34pxW = 34, Margin34pxH = 34;
        public static double Margin36pxW = 36, Margin36pxH = 36;
        public static double Margin40pxW = 40, Margin40pxH = 40;
        public static double Margin48pxW = 48, Margin48pxH = 48;
        public static double Margin50pxW = 50, Margin50pxH = 50;
        public static double Margin64pxW = 64, Margin64pxH = 64;
        public static double Margin80pxW = 80, Margin80pxH = 80;
        public static double Margin180pxW = 180, Margin180pxH = 180;
        public static double Margin256pxW = 256, Margin256pxH = 256;
        public static double Margin384pxW = 384, Margin384pxH = 384;
        public static double Margin764pxW = 764, Margin764pxH = 764;

        #endregion

        #region Enum

        /// <summary>
        /// 認証結果
        /// SUCCESS must be 0 (the login window's LoginResult 0 is success). The other values are the
        /// Result_Int codes that the login tool's loop reads: 4 = wrong user or password (login again),
        /// 3 and 5 = initialization declined after the 3rd and 10th failure. 1 and 2 stay free: they
        /// mean "initialization confirmed" there. The Auth* names are the same values under the names
        /// the model returns them by.
        /// </summary>
        public enum AuthResult
        {
            SUCCESS = 0,
            NOTAUTHORITY = 3,
            NOTUSER = 4,
            TOOLEND = 5,

            AuthOK = SUCCESS,
            AuthFailure = NOTUSER,
            AuthFailure3th = NOTAUTHORITY,
            AuthFailure10th = TOOLEND,
        }

        /// <summary>
        /// 共通イベントID (AdminConsoleEventArgs.EventID)
        /// </summary>
        public enum CommonEventIdList
        {
            LOGIN = 100,
        }

        /// <summary>
        /// ログイン画面の追加イベントID (distinct from CommonEventIdList: both are case labels of one switch)
        /// </summary>
        public enum LoginExtraEventIdList
        {
            INFOINITIALIZE = 200,
            DBDISCONNECT = 201,
        }

        #endregion
    }
}
