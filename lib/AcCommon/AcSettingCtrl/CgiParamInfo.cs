namespace Lorvolin.Bus.AdminConsole.AcSettingCtrl
{
    /// <summary>
    /// CGIパラメータ情報
    /// One row of the model DB's CGI tables (t_cgi_param, t_setdata_item_set, t_setdata_item_get):
    /// the parameter name on the camera, the value word on the camera and the setting value
    /// (and device property) it stands for. Built by MainModel.DBfromTableCreate.
    /// </summary>
    public class CgiParamInfo
    {
        #region 定数

        /// <summary>
        /// CgiParamValue of a row whose value word is empty: the item's value is passed as it is
        /// (free text or number) instead of being translated through CgiValueName.
        /// </summary>
        public const int RAW_VALUE = -2;

        #endregion

        #region プロパティ

        /// <summary>CGIパラメータ名 (camera parameter / setdata item name)</summary>
        public string CgiParamName { get; set; }

        /// <summary>CGI値名 (the value as the camera writes it)</summary>
        public string CgiValueName { get; set; }

        /// <summary>設定値 (setting value that CgiValueName stands for; RAW_VALUE = as it is)</summary>
        public int CgiParamValue { get; set; }

        /// <summary>機器プロパティ (DevSettingData.DeviceProperty value, -1 = none)</summary>
        public int DeviceProperty { get; set; }

        /// <summary>チャンネル毎の機器プロパティ (DevSettingData.DevicePropertyCh value, -1 = none)</summary>
        public int DevicePropertyCh { get; set; }

        /// <summary>CGI種別 (AcSettingCtrl.CgiKind value, key of CgiCreate.CgiKindTable; -1 = none)</summary>
        public int CgiParamKinds { get; set; }

        /// <summary>チャンネル (model DB channel: 0 = the device-wide item, n = channel index n-1 of DevicePropertyCh)</summary>
        public int ChNo { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CgiParamInfo()
        {
            CgiParamName = string.Empty;
            CgiValueName = string.Empty;
            CgiParamValue = -1;
            DeviceProperty = -1;
            DevicePropertyCh = -1;
            CgiParamKinds = -1;
            ChNo = 0;
        }

        #endregion
    }
}
