/*
 * Covers four parts of the model layer: creating MNT.db on first start and reopening it with the
 * receiving service's password, looking up a model by name to get a new DevSettingData, committing
 * and rolling back transactions in a throwaway database file, and how DevSettingData keeps values
 * and flags changes. Tests that touch MNT.db run inside ToolDataFolder.Without, so they start with
 * those files absent from the tool's data folder. Tests share SingletonHelper.Instance and
 * SharedInstance state, such as LoginPassWord and AppLog, so that state is set before a MainModel
 * is built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.dbAccess;
using Lorvolin.Bus.AdminConsole.TORVEZA;
using Xunit;

namespace MobileNotification.Tests
{
    /// <summary>The admin console's model layer (002): MNT.db, the model database, DBAccess and DevSettingData.</summary>
    public class ModelLayerTests
    {
        /// <summary>
        /// The file named by AuthenticationDataClass.FILENAME is listed with the two databases, so
        /// a test starts without it as well.
        /// </summary>
        private static readonly string[] DbFiles = { "MNT.db", "MNT_Restore.db", AuthenticationDataClass.FILENAME };

        /// <summary>Runs the action with no MNT.db, restore copy or auth file in the tool's data folder.</summary>
        private static void WithEmptyAppData(Action action)
        {
            ToolDataFolder.Without(DbFiles, action);
        }

        [Fact]
        public void FirstStartCreatesMntDbThatTheServiceOpensWithTheLoginPassword()
        {
            WithEmptyAppData(() =>
            {
                // Set before InitializeDB, because the new database stores this value as
                // tool_pass, which is asserted below.
                SingletonHelper.Instance.LoginPassWord = "tool-pass-1";
                new MainModel().InitializeDB();

                // IsDbNotExist marks this run as a first start; a new database gets 1818 as
                // tool_port, and a restore copy is made beside it.
                Assert.True(SingletonHelper.Instance.IsDbNotExist);
                Assert.Equal("1818", SingletonHelper.Instance.CurrentBasicSetting.tool_port);
                Assert.True(File.Exists(Path.Combine(SharedInstance.AppDataPath, "MNT_Restore.db")));

                // The receiving service (003) opens the file with its own password constant.
                var db = new DBAccess(Path.Combine(SharedInstance.AppDataPath, "MNT.db"), MobileNotificationRecv.DBPassWord);
                db.innerDBOpenReadOnly();
                var basic = new DataTable();
                // A new database holds exactly one t_basic_setting row, one t_thumbnail_setting
                // row and no t_machines rows.
                db.SelectDB(basic, "select tool_port, tool_pass from t_basic_setting");
                var thumbnail = new DataTable();
                db.SelectDB(thumbnail, "select thumbnail_used from t_thumbnail_setting");
                var machines = new DataTable();
                db.SelectDB(machines, "select machine_mac from t_machines");
                db.innerDBClose();

                Assert.Single(basic.Rows);
                Assert.Equal("1818", basic.Rows[0]["tool_port"]);
                Assert.Equal("tool-pass-1", basic.Rows[0]["tool_pass"]);
                Assert.Single(thumbnail.Rows);
                Assert.Empty(machines.Rows);

                // A second start keeps the database as it is.
                new MainModel().InitializeDB();
                // IsDbNotExist goes back to false once MNT.db exists.
                Assert.False(SingletonHelper.Instance.IsDbNotExist);
            });
        }

        [Fact]
        public void ModelDatabaseGivesANewDevSettingDataForTheSampleCamera()
        {
            SharedInstance.AppLog = new AppLogCtrl(Path.GetTempPath(), false);
            var model = new MainModel();
            model.SetupWordEnvironment(0);
            model.InitializeModelDB();

            int devType = -1, modelNo = -1;
            // ChangeModelNo fills the device type and model number through its ref arguments and
            // returns false for a name it does not know.
            Assert.True(DeviceInfoBasic.ChangeModelNo("CAM-1", ref devType, ref modelNo));
            Assert.Equal((int)SystemAdmin.ModelCamera.CAM_1, modelNo);

            DevSettingData data = model.DevSettingDataInstanceCreate(devType, modelNo, "");
            Assert.NotNull(data);
            Assert.Equal(modelNo, data.ModelNo);
            Assert.False(DeviceInfoBasic.ChangeModelNo("NO-SUCH-MODEL", ref devType, ref modelNo));
        }

        [Fact]
        public void TransactionsCommitOrRollBackTogether()
        {
            // A random file name in the temp folder keeps each run apart; the file is deleted
            // before the asserts.
            string file = Path.Combine(Path.GetTempPath(), "mnt-tx-" + Path.GetRandomFileName() + ".db");
            var db = new DBAccess(file, "secret");
            db.innerDBOpen();
            // Exec returns 0 for the CREATE TABLE statement.
            Assert.Equal(0, db.Exec("CREATE TABLE t(v INTEGER);"));

            db.innerBeginTransaction();
            // The extra argument binds to @p0.
            db.Exec("INSERT INTO t VALUES (@p0);", 1);
            db.Exec("INSERT INTO t VALUES (@p0);", 2);
            db.innerCommit();

            db.innerBeginTransaction();
            db.Exec("INSERT INTO t VALUES (@p0);", 3);
            // Rolling back drops the 3, so only 1 and 2 remain in the table.
            db.innerRollback();

            var table = new DataTable();
            db.SelectDB(table, "select v from t order by v");
            db.innerDBClose();
            File.Delete(file);

            // SelectDB hands INTEGER column values back as long, hence the casts.
            Assert.Equal(new long[] { 1, 2 }, new[] { (long)table.Rows[0]["v"], (long)table.Rows[1]["v"] });
        }

        [Fact]
        public void DevSettingDataKeepsValuesAndFlagsChanges()
        {
            var data = new DevSettingData();
            object value = "unset";
            // The value is preset to a non-null string, so the null assertion proves that
            // GetItemValue overwrote it for a property never set.
            data.GetItemValue(DevSettingData.DeviceProperty.IP_ADDAR, ref value);
            Assert.Null(value);

            data.SetItemValue(DevSettingData.DeviceProperty.IP_ADDAR, "192.0.2.10");
            data.GetItemValue(DevSettingData.DeviceProperty.IP_ADDAR, ref value);
            Assert.Equal("192.0.2.10", value);
            // With no baseline taken yet, the first set raises the change flag.
            Assert.True(data.GetValueChangeFlag(DevSettingData.DeviceProperty.IP_ADDAR));

            // The current values become the baseline: setting the same value again is no change.
            data.SetItemBeforeValue();
            Assert.False(data.GetValueChangeFlag(DevSettingData.DeviceProperty.IP_ADDAR));
            // The value equals the baseline, so the flag stays down.
            data.SetItemValue(DevSettingData.DeviceProperty.IP_ADDAR, "192.0.2.10");
            Assert.False(data.GetValueChangeFlag(DevSettingData.DeviceProperty.IP_ADDAR));
            data.SetItemValue(DevSettingData.DeviceProperty.IP_ADDAR, "192.0.2.11");
            Assert.True(data.GetValueChangeFlag(DevSettingData.DeviceProperty.IP_ADDAR));

            // A clone is independent of the original.
            DevSettingData copy = data.Clone();
            copy.SetItemValue(DevSettingData.DeviceProperty.IP_ADDAR, "192.0.2.12");
            data.GetItemValue(DevSettingData.DeviceProperty.IP_ADDAR, ref value);
            Assert.Equal("192.0.2.11", value);
        }
    }
}
