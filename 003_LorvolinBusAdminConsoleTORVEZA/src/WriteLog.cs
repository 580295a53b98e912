/*
 * Appends tab-separated lines of timestamp, level, tag and text to a daily log file in the folder
 * given to the constructor. Before each write it reloads the on/off switches from the option XML
 * file in that same folder, so edits take effect on the next call. A static lock serializes writes
 * across instances, and write failures go to the trace listeners instead of the caller.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public class WriteLog
    {
        private readonly string AppDataPath = string.Empty;
        public string XmlSetFileName = "MNT_Option.xml";

        /// <summary>
        /// Switch convention: "0" turns a level off and any other text leaves it on; these defaults
        /// hold until the option file supplies a value.
        /// </summary>
        public string logDug = "0";

        public string logErr = "1";

        public string logInfo = "1";

        public string logging = "1";

        public WriteLog(string path)
        {
            AppDataPath = path;
        }

        /// <summary>
        /// Static, so every WriteLog instance in the process shares one lock, even when their paths
        /// differ.
        /// </summary>
        private static System.Threading.ReaderWriterLockSlim writeLock = new System.Threading.ReaderWriterLockSlim();
        public void WriteLogFile(string level, string strModel, string logText)
        {
            FileStream fileStream = null;
            try
            {
                // A failure while loading options is swallowed by the empty catch below, so the
                // switches keep their previous values and the entry is still written.
                LoadXmlSet();
                if(logging.Equals("0"))
                {
                    return;
                }
                // Levels are matched case-sensitively against "Debug", "Info" and "Error"; any
                // other level string is written whenever logging is on.
                if(level.Equals("Debug") && logDug.Equals("0"))
                {
                    return;
                }
                if(level.Equals("Info") && logInfo.Equals("0"))
                {
                    return;
                }
                if(level.Equals("Error") && logErr.Equals("0"))
                {
                    return;
                }
            }
            catch (Exception)
            {
            }

            try
            {
                string outPath = this.AppDataPath;
                // The yyyyMMdd date becomes part of the file name, so each calendar day gets its
                // own file, created by that day's first write.
                string timeStr = DateTime.Now.ToString("yyyyMMdd");
                writeLock.EnterWriteLock();
                outPath += @"\MobileNotificationRecv_" + timeStr + ".log";
                // A missing file is created; an existing one is opened for append, so lines
                // accumulate across calls.
                if (!File.Exists(outPath))
                {
                    fileStream = new FileStream(outPath, System.IO.FileMode.Create,
                       System.IO.FileAccess.ReadWrite);
                }
                else
                {
                    fileStream = new FileStream(outPath, System.IO.FileMode.Append,
                       System.IO.FileAccess.Write);
                }

                StringBuilder context = new StringBuilder();
                // Microsecond precision lets entries written within the same second be ordered.
                string time = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.ffffff");

                context.Append(time);
                context.Append("\t");
                context.Append(level);
                context.Append("\t");
                context.Append(strModel);
                context.Append("\t");
                context.Append(logText);
                // Closing the writer flushes the line, which is why it is closed before the
                // underlying stream.
                StreamWriter streamWriter = new StreamWriter(fileStream);
                //文字列を書き込む
                streamWriter.WriteLine(context.ToString());
                streamWriter.Close();

                fileStream.Close();
            }
            catch (Exception ex)
            {
                // A write failure cannot go to the log file itself (a retry here would recurse
                // while holding the lock), so it goes to the trace listeners.
                System.Diagnostics.Trace.WriteLine("WriteLogFile: " + ex.Message);
            }
            finally
            {
                // Releases the lock on both the success and failure paths, so later calls are not
                // blocked.
                writeLock.ExitWriteLock();

            }
        }

        /// <summary>
        /// ログoption
        /// </summary>
        private void LoadXmlSet()
        {
            try
            {
                XmlCtrl optionXml = new XmlCtrl();
                optionXml.Load(Path.Combine(AppDataPath, XmlSetFileName));

                string value = String.Empty;
                // Each switch is overridden only when GetXmlText reports its node was found; a
                // missing node leaves the current value.
                if (optionXml.GetXmlText("Log/Logging", ref value))
                { logging = value; }
                if (optionXml.GetXmlText("Log/Information", ref value))
                { logInfo = value; }
                if (optionXml.GetXmlText("Log/Debug", ref value))
                { logDug = value; logDug = "0"; }
                if (optionXml.GetXmlText("Log/Error", ref value))
                { logErr = value; }
            }
            catch (Exception ex)
            {
                // The rethrow reaches the empty catch in WriteLogFile, which discards it.
                throw ex;
            }
        }
    }
}
