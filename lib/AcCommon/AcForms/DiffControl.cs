using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Lorvolin.Bus.AdminConsole.AcForms
{
    /// <summary>
    /// 差分管理クラス
    /// Saves the setdata read from cameras (the comparison base) and, after settings were sent,
    /// the responses, the setdata before and after and their differences, one file set per device.
    /// Setdata text is "NAME,VALUE" lines (see AcSettingCtrl.SetdataConversion).
    /// File names (chosen here): "&lt;id&gt;_Setdata_Before.txt", "&lt;id&gt;_Setdata_After.txt",
    /// "&lt;id&gt;_Response.txt", "&lt;id&gt;_Diff.txt", all UTF-8.
    /// </summary>
    public class DiffControl
    {
        #region 定数

        /// <summary>変更前setdataファイル名</summary>
        private const string FILE_SETDATA_BEFORE = "{0}_Setdata_Before.txt";

        /// <summary>変更後setdataファイル名</summary>
        private const string FILE_SETDATA_AFTER = "{0}_Setdata_After.txt";

        /// <summary>応答ファイル名</summary>
        private const string FILE_RESPONSE = "{0}_Response.txt";

        /// <summary>差分ファイル名</summary>
        private const string FILE_DIFF = "{0}_Diff.txt";

        #endregion

        #region 公開メソッド

        /// <summary>
        /// Setdataファイル保存 (nothing is written when the folder or the file name is empty)
        /// </summary>
        /// <param name="setData">setdata</param>
        /// <param name="path">保存フォルダ (created when absent)</param>
        /// <param name="fileName">ファイル名</param>
        public void SaveCGIFile(string setData, string path, string fileName)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(fileName))
            {
                return;
            }
            WriteFile(path, fileName, setData);
        }

        /// <summary>
        /// 応答・Setdata・差分ファイル保存 (nothing is written when logPath is empty). For each
        /// device id: the response (from resData, else resFileData), the setdata before and after,
        /// and the differences between them.
        /// </summary>
        /// <param name="resData">機器毎の応答</param>
        /// <param name="beforeData">機器毎の変更前setdata</param>
        /// <param name="resFileData">機器毎の応答 (ファイル保存用)</param>
        /// <param name="afterData">機器毎の変更後setdata</param>
        /// <param name="logPath">保存フォルダ (created when absent)</param>
        public void SaveCGIAndDiffFile(Dictionary<int, string> resData, Dictionary<int, string> beforeData,
            Dictionary<int, string> resFileData, Dictionary<int, string> afterData, string logPath)
        {
            if (string.IsNullOrEmpty(logPath))
            {
                return;
            }

            var ids = new SortedSet<int>();
            AddKeys(ids, resData);
            AddKeys(ids, beforeData);
            AddKeys(ids, resFileData);
            AddKeys(ids, afterData);

            foreach (int id in ids)
            {
                string response = GetText(resData, id) ?? GetText(resFileData, id);
                if (response != null)
                {
                    WriteFile(logPath, string.Format(FILE_RESPONSE, id), response);
                }

                string before = GetText(beforeData, id);
                string after = GetText(afterData, id);
                if (before != null)
                {
                    WriteFile(logPath, string.Format(FILE_SETDATA_BEFORE, id), before);
                }
                if (after != null)
                {
                    WriteFile(logPath, string.Format(FILE_SETDATA_AFTER, id), after);
                }
                if (before != null && after != null)
                {
                    WriteFile(logPath, string.Format(FILE_DIFF, id), MakeDiffText(before, after));
                }
            }
        }

        #endregion

        #region 内部メソッド

        /// <summary>
        /// 差分作成: one line "NAME,before value,after value" per item whose value differs or that
        /// only one side has (empty value on the other side), in the order of the before text and
        /// then the items only the after text has.
        /// </summary>
        private static string MakeDiffText(string before, string after)
        {
            var beforeItems = ParseItems(before);
            var afterItems = ParseItems(after);
            var sb = new StringBuilder();

            foreach (var item in beforeItems)
            {
                string afterValue;
                if (!afterItems.Value.TryGetValue(item, out afterValue) || afterValue != beforeItems.Value[item])
                {
                    sb.AppendLine(item + "," + beforeItems.Value[item] + "," + (afterValue ?? string.Empty));
                }
            }
            foreach (var item in afterItems)
            {
                if (!beforeItems.Value.ContainsKey(item))
                {
                    sb.AppendLine(item + ",," + afterItems.Value[item]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// "NAME,VALUE" 行の解析 (names in their first order; a later line of a name wins)
        /// </summary>
        private static OrderedItems ParseItems(string text)
        {
            var items = new OrderedItems();
            foreach (var line in text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int pos = line.IndexOf(',');
                string name = pos < 0 ? line : line.Substring(0, pos);
                string value = pos < 0 ? string.Empty : line.Substring(pos + 1);
                if (!items.Value.ContainsKey(name))
                {
                    items.Add(name);
                }
                items.Value[name] = value;
            }
            return items;
        }

        /// <summary>
        /// 項目名の並びと値
        /// </summary>
        private class OrderedItems : List<string>
        {
            /// <summary>名前 -> 値</summary>
            public Dictionary<string, string> Value { get; } = new Dictionary<string, string>();
        }

        /// <summary>
        /// キーの追加
        /// </summary>
        private static void AddKeys(SortedSet<int> ids, Dictionary<int, string> data)
        {
            if (data == null)
            {
                return;
            }
            foreach (int id in data.Keys)
            {
                ids.Add(id);
            }
        }

        /// <summary>
        /// 機器の文字列取得 (null = none)
        /// </summary>
        private static string GetText(Dictionary<int, string> data, int id)
        {
            string text;
            if (data == null || !data.TryGetValue(id, out text))
            {
                return null;
            }
            return text;
        }

        /// <summary>
        /// ファイル書き込み
        /// </summary>
        private static void WriteFile(string path, string fileName, string text)
        {
            Directory.CreateDirectory(path);
            File.WriteAllText(Path.Combine(path, fileName), text ?? string.Empty, new UTF8Encoding(false));
        }

        #endregion
    }
}
