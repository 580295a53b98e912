using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 語句管理クラス
    /// Word files are UTF-8 CSV: a header line, then "ID,Japanese,English" (one text column per
    /// LanguageType, in its order). A field may be double-quoted ("" stands for one quote). An empty
    /// text for the language falls back to the first text column. The first file that holds an ID wins.
    /// </summary>
    public class WordingCtrl
    {
        /// <summary>
        /// 言語 (the value is the text column of the word files, counted from 0 after the ID)
        /// </summary>
        public enum LanguageType
        {
            Japanese = 0,
            English = 1,
            /// <summary>中国語 (no column in the word files yet: its words fall back to the first text column)</summary>
            Chinese = 2,
            JAPANESE = Japanese,
            ENGLISH = English,
            CHINESE = Chinese,
        }

        private readonly Dictionary<int, string> _words = new Dictionary<int, string>();

        /// <summary>
        /// 語句ファイル読み込み
        /// </summary>
        /// <param name="langId">言語 (LanguageType)</param>
        /// <param name="csvFiles">語句ファイル (読む順)</param>
        public void LoadFile(int langId, string[] csvFiles)
        {
            foreach (string file in csvFiles)
            {
                if (!File.Exists(file))
                {
                    // A missing word file leaves its words empty; the tool still starts.
                    SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(WordingCtrl), nameof(LoadFile), "語句ファイルなし", file);
                    continue;
                }

                bool header = true;
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    if (header || line.Trim().Length == 0)
                    {
                        header = false;
                        continue;
                    }

                    List<string> fields = SplitCsv(line);
                    int id;
                    if (fields.Count < 2 || !int.TryParse(fields[0].Trim(), out id) || _words.ContainsKey(id))
                    {
                        continue;
                    }

                    string text = langId + 1 < fields.Count ? fields[langId + 1] : string.Empty;
                    _words[id] = text.Length > 0 ? text : fields[1];
                }
            }
        }

        /// <summary>
        /// 語句取得 (an unknown ID gives an empty string)
        /// </summary>
        public string GetWord(int id)
        {
            string text;
            return _words.TryGetValue(id, out text) ? text : string.Empty;
        }

        /// <summary>
        /// 語句設定 (replaces or adds the word of the ID for the running language)
        /// </summary>
        public void SetWord(int id, string text)
        {
            _words[id] = text ?? string.Empty;
        }

        /// <summary>
        /// 語句の正規化 (a value read from a CSV cell): surrounding blanks and one pair of surrounding double
        /// quotes are removed and "" becomes ", so that it compares equal to the word text.
        /// </summary>
        public static void AdjustWording(ref string text)
        {
            if (text == null)
            {
                return;
            }
            string value = text.Trim();
            if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
            {
                value = value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
            }
            text = value;
        }

        private static List<string> SplitCsv(string line)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }
            fields.Add(field.ToString());
            return fields;
        }
    }
}
