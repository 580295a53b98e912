using System;
using System.IO;
using System.Xml.Serialization;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// レポート出力設定ファイル (MNT_Report.xml, root report_setting; the file name and root are
    /// chosen here, in the manner of the option file)
    /// </summary>
    [XmlRoot("report_setting")]
    public class ReportSettingDataClass
    {
        #region 定数

        /// <summary>ファイル名</summary>
        public const string FILENAME = "MNT_Report.xml";

        #endregion

        #region プロパティ

        /// <summary>XPS出力</summary>
        public bool OutputXPS { get; set; }

        /// <summary>Excel出力</summary>
        public bool OutputExcel { get; set; }

        /// <summary>表紙作成</summary>
        public bool MakeCover { get; set; }

        #endregion

        #region 所有メソッド

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="dir">保存先フォルダ</param>
        /// <returns>true：成功</returns>
        public bool Save(string dir)
        {
            try
            {
                Directory.CreateDirectory(dir);
                using (FileStream fs = File.Create(Path.Combine(dir, FILENAME)))
                {
                    new XmlSerializer(typeof(ReportSettingDataClass)).Serialize(fs, this);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
