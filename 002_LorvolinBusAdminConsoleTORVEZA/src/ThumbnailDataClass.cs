using System;
using System.Windows.Controls;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// サムネイル表示データ
    /// One thumbnail tile: the device it shows (one tile per channel of a multi-channel camera,
    /// ID = device ID + channel * 10000), its image and the time the image was taken.
    /// </summary>
    public class ThumbnailDataClass
    {
        #region プロパティ

        /// <summary>ID (機器ID、マルチチャンネルは + ch * 10000)</summary>
        public int ID { get; set; }

        /// <summary>表示タイトル (番号 / 機種名[ch])</summary>
        public string Title { get; set; }

        /// <summary>番号</summary>
        public string No { get; set; }

        /// <summary>機種名</summary>
        public string Model { get; set; }

        /// <summary>IPアドレス</summary>
        public string IpAddress { get; set; }

        /// <summary>MACアドレス</summary>
        public string MacAddress { get; set; }

        /// <summary>カメラタイトル</summary>
        public string CamTitle { get; set; }

        /// <summary>バージョン</summary>
        public string Version { get; set; }

        /// <summary>ツールチップ文字列</summary>
        public string ToolTip { get; set; }

        /// <summary>暗号化状態 (0：なし)</summary>
        public int EncryptState { get; set; }

        /// <summary>マルチチャンネルカメラのタイル</summary>
        public bool IsMulti { get; set; }

        /// <summary>画像</summary>
        public Image Img { get; set; }

        /// <summary>画像取得日時</summary>
        public DateTime ImgGetTime { get; set; }

        /// <summary>画像取得日時 (表示用文字列)</summary>
        public string ImgGetTimeStr
        {
            get { return ImgGetTime.ToString("yyyy/MM/dd HH:mm:ss"); }
        }

        #endregion
    }
}
