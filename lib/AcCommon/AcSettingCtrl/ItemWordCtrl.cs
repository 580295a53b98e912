using System.Collections.Generic;

namespace Lorvolin.Bus.AdminConsole.AcSettingCtrl
{
    /// <summary>
    /// 項目語句管理クラス
    /// The display-word lists of the model DB (filled by MainModel.DBfromWordsTableCreate): the
    /// selectable camera and recorder models, and for every selection item the words of its
    /// values. Converts a value to its word and a word back to its value.
    /// </summary>
    public class ItemWordCtrl
    {
        #region プロパティ

        /// <summary>カメラ機種リスト (word, ModelCamera value)</summary>
        public List<LanguageItemInfo> ModelProperty { get; set; }

        /// <summary>レコーダー・デコーダー機種リスト (word, ModelRecorder / ModelDecoder value)</summary>
        public List<LanguageItemInfo> RecorderModelProperty { get; set; }

        /// <summary>機器プロパティ毎の値語句リスト</summary>
        public Dictionary<DevSettingData.DeviceProperty, List<LanguageItemInfo>> PropertyString { get; set; }

        /// <summary>チャンネル毎の機器プロパティの値語句リスト</summary>
        public Dictionary<DevSettingData.DevicePropertyCh, List<LanguageItemInfo>> PropertyString_Ch { get; set; }

        /// <summary>日時設定の値語句リスト</summary>
        public Dictionary<DevSettingData.DateTimeProperty, List<LanguageItemInfo>> DateTimeString { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ (empty lists until the DB fills them)
        /// </summary>
        public ItemWordCtrl()
        {
            ModelProperty = new List<LanguageItemInfo>();
            RecorderModelProperty = new List<LanguageItemInfo>();
            PropertyString = new Dictionary<DevSettingData.DeviceProperty, List<LanguageItemInfo>>();
            PropertyString_Ch = new Dictionary<DevSettingData.DevicePropertyCh, List<LanguageItemInfo>>();
            DateTimeString = new Dictionary<DevSettingData.DateTimeProperty, List<LanguageItemInfo>>();
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// 値から表示語句を取得 (text is left as it is when the item or the value has no word)
        /// </summary>
        /// <param name="type">機器プロパティ</param>
        /// <param name="value">値</param>
        /// <param name="text">表示語句</param>
        public void GetItemStringValue(DevSettingData.DeviceProperty type, int value, ref string text)
        {
            List<LanguageItemInfo> list;
            if (PropertyString == null || !PropertyString.TryGetValue(type, out list) || list == null)
            {
                return;
            }
            foreach (var item in list)
            {
                if (item.Value == value)
                {
                    text = item.ValueStr;
                    return;
                }
            }
        }

        /// <summary>
        /// 表示語句から値を取得
        /// </summary>
        /// <param name="type">機器プロパティ</param>
        /// <param name="text">表示語句</param>
        /// <param name="value">値 (unchanged when not found)</param>
        /// <returns>true: found</returns>
        public bool GetItemStringValue(DevSettingData.DeviceProperty type, string text, ref int value)
        {
            return GetItemStringValue(type, text, null, ref value);
        }

        /// <summary>
        /// 表示語句から値を取得 (only a value within the device's range of the item is taken,
        /// when the range has the item)
        /// </summary>
        /// <param name="type">機器プロパティ</param>
        /// <param name="text">表示語句</param>
        /// <param name="paramRange">機器の値範囲 (DevSettingData.ParamRange, key = DeviceProperty value)</param>
        /// <param name="value">値 (unchanged when not found)</param>
        /// <returns>true: found</returns>
        public bool GetItemStringValue(DevSettingData.DeviceProperty type, string text,
            Dictionary<int, List<int>> paramRange, ref int value)
        {
            List<LanguageItemInfo> list;
            if (PropertyString == null || !PropertyString.TryGetValue(type, out list))
            {
                return false;
            }

            List<int> range = null;
            if (paramRange != null)
            {
                paramRange.TryGetValue((int)type, out range);
            }

            int index = SearchItemText(list, text, range);
            if (index < 0)
            {
                return false;
            }
            value = list[index].Value;
            return true;
        }

        /// <summary>
        /// 日時設定の語句リストを取得 (list is left as it is when there is none)
        /// </summary>
        /// <param name="type">日時設定プロパティ</param>
        /// <param name="list">語句リスト</param>
        public void GetDateTimeStringTable(DevSettingData.DateTimeProperty type, ref List<LanguageItemInfo> list)
        {
            List<LanguageItemInfo> found;
            if (DateTimeString != null && DateTimeString.TryGetValue(type, out found))
            {
                list = found;
            }
        }

        /// <summary>
        /// 日時設定の表示語句から値を取得
        /// </summary>
        /// <param name="type">日時設定プロパティ</param>
        /// <param name="text">表示語句</param>
        /// <param name="value">値 (unchanged when not found)</param>
        /// <returns>true: found</returns>
        public bool GetDateTimeStringValue(DevSettingData.DateTimeProperty type, string text, ref int value)
        {
            List<LanguageItemInfo> list;
            if (DateTimeString == null || !DateTimeString.TryGetValue(type, out list))
            {
                return false;
            }

            int index = SearchItemText(list, text, null);
            if (index < 0)
            {
                return false;
            }
            value = list[index].Value;
            return true;
        }

        #endregion

        #region 内部メソッド

        /// <summary>
        /// 語句の検索 (surrounding blanks ignored)
        /// </summary>
        /// <param name="list">語句リスト</param>
        /// <param name="text">表示語句</param>
        /// <param name="range">許可する値 (null = all)</param>
        /// <returns>index in list, -1 = none</returns>
        private static int SearchItemText(List<LanguageItemInfo> list, string text, List<int> range)
        {
            if (list == null || text == null)
            {
                return -1;
            }
            string target = text.Trim();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].ValueStr == null || list[i].ValueStr.Trim() != target)
                {
                    continue;
                }
                if (range != null && !range.Contains(list[i].Value))
                {
                    continue;
                }
                return i;
            }
            return -1;
        }

        #endregion
    }
}
