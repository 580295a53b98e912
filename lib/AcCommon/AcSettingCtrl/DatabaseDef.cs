namespace Lorvolin.Bus.AdminConsole.AcSettingCtrl
{
    /// <summary>
    /// モデルDB定義
    /// Code values of the in-memory model DB (Data\ICT_Create.sql, ICT_Insert.sql).
    /// </summary>
    public static class DatabaseDef
    {
        /// <summary>
        /// 機種種別 (t_model_info.model_types). 0 and 1 are the two camera kinds, 2 recorders and
        /// 3 decoders, as MainModel.DBfromWordsTableCreate reads them; 4 (MNO) is chosen here.
        /// </summary>
        public enum ModelKind
        {
            /// <summary>HDカメラ</summary>
            eMK_HD = 0,
            /// <summary>セコム向けカメラ</summary>
            eMK_Secom = 1,
            /// <summary>レコーダー</summary>
            eMK_Recorder = 2,
            /// <summary>デコーダー</summary>
            eMK_Decorder = 3,
            /// <summary>MNO</summary>
            eMK_MNO = 4,
        }

        /// <summary>
        /// 仕向け (t_model_info.destination). 1 is the value MainModel.DBfromWordsTableCreate lists.
        /// </summary>
        public enum DestinationKind
        {
            /// <summary>国内</summary>
            eDK_Domestic = 1,
        }
    }
}
