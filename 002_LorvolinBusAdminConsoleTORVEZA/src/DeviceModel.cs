using System.Collections.Generic;
using System.Text;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class MainModel
    {
        /// <summary>
        /// 機種情報 (camera/recorder/decoder model helper of MainModel)
        /// Nested in MainModel so that it does not clash with MobileNotification.Model.DeviceModel
        /// (the terminal record). MainModel fills the support levels and the firmware-combination
        /// tables from the model DB (MainModel.ModelDBTables.cs) and reads them when it builds settings (MainModel.ModelDBWords.cs).
        /// </summary>
        public class DeviceModel
        {
            #region プロパティ

            /// <summary>カメラのサポートレベル (key: 機種番号)</summary>
            public Dictionary<int, int> SupportedCameraLevel { get; set; } = new Dictionary<int, int>();

            /// <summary>レコーダーのサポートレベル (key: 機種番号)</summary>
            public Dictionary<int, int> SupportedRecorderLevel { get; set; } = new Dictionary<int, int>();

            /// <summary>デコーダーのサポートレベル (key: 機種番号)</summary>
            public Dictionary<int, int> SupportedDecorderLevel { get; set; } = new Dictionary<int, int>();

            /// <summary>ファームバージョンアップ組み合わせ (999系)</summary>
            public Dictionary<int, Dictionary<int, List<int>>> FirmverupCombination_999 { get; set; } = new Dictionary<int, Dictionary<int, List<int>>>();

            /// <summary>ファームバージョンアップ組み合わせ (40x系)</summary>
            public Dictionary<int, Dictionary<int, List<int>>> FirmverupCombination_40x { get; set; } = new Dictionary<int, Dictionary<int, List<int>>>();

            #endregion

            #region 所有メソッド

            /// <summary>
            /// 機種名の正規化
            /// A model name as a device, the DB or the user gives it, in the form the model tables
            /// use: no surrounding blanks, full-width letters, digits and signs as half-width
            /// (Unicode compatibility form KC). Null gives an empty name.
            /// </summary>
            /// <param name="modelName">機種名</param>
            /// <returns>正規化した機種名</returns>
            public string ChangeModelName(string modelName)
            {
                if (modelName == null)
                {
                    return string.Empty;
                }
                return modelName.Normalize(NormalizationForm.FormKC).Trim();
            }

            #endregion
        }
    }
}
