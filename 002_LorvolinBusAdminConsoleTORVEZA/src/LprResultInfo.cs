using System;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ナンバープレート認識結果 (one recognised plate of a device, one grid row)
    /// </summary>
    public class LprResultInfo
    {
        #region プロパティ

        /// <summary>保存画像パス (データフォルダからの相対パス)</summary>
        public string JpegSavePath { get; set; } = string.Empty;

        /// <summary>陸運支局名 (地名)</summary>
        public string Pref { get; set; } = string.Empty;

        /// <summary>分類番号 (3桁)</summary>
        public string ThreeNumber { get; set; } = string.Empty;

        /// <summary>用途 (ひらがな)</summary>
        public string TypeHiragana { get; set; } = string.Empty;

        /// <summary>一連指定番号 (4桁)</summary>
        public string FourNumber { get; set; } = string.Empty;

        /// <summary>プレート種別</summary>
        public int PlateType { get; set; }

        /// <summary>信頼度</summary>
        public int Score { get; set; }

        /// <summary>認識時刻</summary>
        public DateTime RecogTime { get; set; }

        /// <summary>エリア</summary>
        public int Area { get; set; }

        /// <summary>区分 (入出)</summary>
        public int InOut { get; set; }

        /// <summary>位置エリア</summary>
        public int AreaIn { get; set; }

        /// <summary>プレート位置 左中央</summary>
        public int Plate_Lpoint { get; set; }

        /// <summary>プレート位置 右中央</summary>
        public int Plate_Rpoint { get; set; }

        /// <summary>低輝度画素</summary>
        public int Level_Lo { get; set; }

        /// <summary>高輝度画素</summary>
        public int Level_Hi { get; set; }

        /// <summary>プレート幅</summary>
        public int Plate_Width { get; set; }

        /// <summary>PPM</summary>
        public int Ppm { get; set; }

        /// <summary>プレート傾き</summary>
        public int Plate_Tilt { get; set; }

        /// <summary>輝度差</summary>
        public int BrightDiff { get; set; }

        /// <summary>車両ID</summary>
        public int PlateCountID { get; set; }

        #endregion
    }
}
