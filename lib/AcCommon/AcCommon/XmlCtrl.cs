using System.Xml;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// XML設定ファイル読み込みクラス
    /// </summary>
    public class XmlCtrl
    {
        private XmlDocument _doc;

        /// <summary>
        /// XMLファイル読み込み (throws when the file is missing or not XML)
        /// </summary>
        /// <param name="path">ファイルパス</param>
        public bool Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            _doc = doc;
            return true;
        }

        /// <summary>
        /// ルート要素からのパスでテキスト取得
        /// </summary>
        /// <param name="path">ルート以下のパス (例: Log/Logging)</param>
        /// <param name="value">取得値</param>
        /// <returns>要素がある場合 true</returns>
        public bool GetXmlText(string path, ref string value)
        {
            XmlNode node = _doc?.DocumentElement?.SelectSingleNode(path);
            if (node == null)
            {
                return false;
            }
            value = node.InnerText;
            return true;
        }
    }
}
