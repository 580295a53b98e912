/*
 * Tests the receiving service's rules without starting it: the alarm-type check, SqlHelp's
 * recipient queries on a database built by MakeDataFolder, and WriteLog's filtering by the option
 * file. The Collection attribute puts these tests in the same collection as ServiceStartTests, so
 * xUnit runs them one after another.
 */
using System;
using System.IO;
using System.Linq;
using Lorvolin.Bus.AdminConsole.dbAccess;
using Lorvolin.Bus.AdminConsole.TORVEZA;
using Xunit;
using Recv = Lorvolin.Bus.AdminConsole.TORVEZA.MobileNotificationRecv;

namespace MobileNotificationRecv.Tests
{
    /// <summary>The rules the alarm job rests on: alarm types, recipient lists and log levels.</summary>
    [Collection("service")]
    public class ServiceRulesTests
    {
        [Fact]
        public void OnlyWatchdogResetAlarmTypesTakeNoSnapshot()
        {
            var service = new Recv();
            // 0x1F gives false and 0x20 gives true, so 0x20 is the lowest type tested as true;
            // 0xE0 checks a higher one.
            Assert.False(service.IproNotificationID(0x1F));
            Assert.True(service.IproNotificationID(0x20));
            Assert.True(service.IproNotificationID(0xE0));
        }

        [Fact]
        public void RecipientListsFollowPermitAndThumbnailFlags()
        {
            string data = TestData.NewFolder();
            // Writes the sample database into the new folder; its rows supply the tokens expected
            // below.
            Lorvolin.Bus.AdminConsole.MakeDataFolder.Program.Make(data, data, 1818, 18080);
            // The file name and password come from the service's own constants, so the test opens
            // the same file the service would.
            var db = new DBAccess(Path.Combine(data, Recv.DBFileName), Recv.DBPassWord);
            db.innerDBOpenReadOnly();
            var sql = new SqlHelp(db, new WriteLog(data));

            // OrderBy is used because the row order is not fixed; the other cases return one token
            // and need no sorting.
            Assert.Equal(new[] { "token-plain", "token-thumbnail" }, sql.GetDataListFromDB(false, true).OrderBy(x => x));
            Assert.Equal(new[] { "token-thumbnail" }, sql.GetDataListFromDB(true, false));
            Assert.Equal(new[] { "token-plain" }, sql.GetDataListFromDB(false, false));
            // A MAC with no matching device gives null rather than throwing.
            Assert.Null(sql.GeviceTypeInfo("00-00-00-00-00-00"));
            db.innerDBClose();
        }

        [Fact]
        public void LogLevelsOfOptionFileDecideWhatIsWritten()
        {
            string data = TestData.NewFolder();
            // The log file's name carries the current day in yyyyMMdd form.
            string logFile = Path.Combine(data, "MobileNotificationRecv_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            var log = new WriteLog(data);

            // Logging on, Information off, Error on: only the Error line may be written, and the
            // Debug line is dropped as well.
            WriteOption(data, logging: 1, information: 0, error: 1);
            log.WriteLogFile("Info", "model", "info-line");
            log.WriteLogFile("Error", "model", "error-line");
            log.WriteLogFile("Debug", "model", "debug-line");
            string text = File.ReadAllText(logFile);
            Assert.DoesNotContain("info-line", text);
            Assert.DoesNotContain("debug-line", text);
            Assert.Contains("error-line", text);

            // The same WriteLog object sees the new option file, and with Logging at 0 even Error
            // lines are dropped.
            WriteOption(data, logging: 0, information: 1, error: 1);
            log.WriteLogFile("Error", "model", "after-logging-off");
            Assert.DoesNotContain("after-logging-off", File.ReadAllText(logFile));
        }

        [Fact]
        public void UnwritableLogFolderDoesNotBringTheProcessDown()
        {
            // The folder does not exist. The test passes if neither call throws, and the second
            // call shows the object is still usable after a failed write.
            var log = new WriteLog(Path.Combine(TestData.NewFolder(), "missing", "folder"));
            log.WriteLogFile("Error", "model", "lost");
            log.WriteLogFile("Error", "model", "lost again");
        }

        private static void WriteOption(string dir, int logging, int information, int error)
        {
            // Writes only the Log section of MNT_Option.xml, with each flag as 0 or 1.
            File.WriteAllText(Path.Combine(dir, "MNT_Option.xml"),
                "<xml_data><Log><Logging>" + logging + "</Logging><Information>" + information +
                "</Information><Error>" + error + "</Error></Log></xml_data>");
        }
    }
}
