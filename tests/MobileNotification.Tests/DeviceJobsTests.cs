using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using CameraStandIn;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Lorvolin.Bus.AdminConsole.dbAccess;
using Lorvolin.Bus.AdminConsole.TORVEZA;
using MobileNotification.Model;
using Xunit;

namespace MobileNotification.Tests
{
    /// <summary>
    /// The device jobs of the thumbnail settings page (MainController.DeviceJobs.cs) against the camera stand-in on 127.0.0.1.
    /// The camera write path (HttpHelper.UpdateCameraInfo) reads SingletonHelper.Instance.MainWindow, a WPF type that
    /// Mono cannot load, so the write job is tested on a recorder. Detection runs on the loopback card, whose subnet
    /// broadcast 127.255.255.255 the stand-in's responder receives.
    /// </summary>
    public class DeviceJobsTests
    {
        private static readonly string[] SavedFiles = { "MNT.db", "MNT_Restore.db" };

        /// <summary>Runs the action on a new MNT.db in the tool's data folder.</summary>
        private static void WithNewMntDb(Action action)
        {
            ToolDataFolder.Without(SavedFiles, () =>
            {
                SingletonHelper.Instance.LoginPassWord = "tool-pass-1";
                new MainModel().InitializeDB();
                action();
            });
        }

        /// <summary>Runs a device job as MainController.StartProcess does; gives each device's states.</summary>
        private static List<SystemAdmin.eProgressDeviceStates> RunJob(ProcessBaseModel job, Action<TargetDeviceInfo> eachDone)
        {
            var states = new List<SystemAdmin.eProgressDeviceStates>();
            var done = new ManualResetEventSlim();
            job.CallbackChangedExecuteState = devInfo =>
            {
                states.Add(devInfo.DeviceState);
                if (eachDone != null && devInfo.DeviceState == SystemAdmin.eProgressDeviceStates.Success)
                {
                    eachDone(devInfo);
                }
            };
            job.ProcessCompleted += (s, e) => done.Set();
            job.ProcessStart();
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            return states;
        }

        [Fact]
        public void DetectedRecorderGetsCredentialsThroughUserManagementItsDeviceDataAndIsWrittenWhereTheServiceFindsIt()
        {
            using (var recorder = new CameraServer(0, "admin", "rec-pass") { Mac = "008045445566", ProductName = "REC-1", DetectPort = ProtocolBootP.DETECT_PORT })
            {
                recorder.RecorderCameras.Add("127.0.0.1:18081:cam1:pw1");
                recorder.RecorderCameras.Add("127.0.0.1:18082:cam2:pw2");
                recorder.Start();
                WithNewMntDb(() =>
                {
                    var model = new MainModel();
                    model.SetupWordEnvironment(0);
                    model.InitializeModelDB();
                    SingletonHelper.Instance.Virtual = 1;
                    model.OptionData.NicNumber = new NetworkCardDataClass().NicList.FindIndex(n => ConvertIp.ToString(n.IPv4Address) == "127.0.0.1");
                    SingletonHelper.Instance.Virtual = 0;
                    var cancel = new CancellationTokenSource();

                    // Detection as MainController.StartDeviceDetection merges it.
                    DeviceDetectModel detect = model.MakeDeviceDetect();
                    detect.DetectionTime = 1;
                    var detected = new ManualResetEventSlim();
                    detect.DeviceDetectionCompleted += (s, e) => detected.Set();
                    detect.ProcessStart();
                    Assert.True(detected.Wait(TimeSpan.FromSeconds(10)));
                    model.SetDetectData(detect.DetectDeviceList, false);
                    Assert.True(model.SetTmpToOfficialDetect(devInfo => { }).Result);

                    // The recorder is checked in the thumbnail page's grid table.
                    var table = (DataTable)model.GetDeviceListData().Single(i => i.ItemID == (int)Define.ViewItemID.DeviceList).Value;
                    DataRow row = table.Rows.Cast<DataRow>().Single();
                    Assert.Equal("127.0.0.1", row[Define.DataGridColumnName.IPAddr]);
                    row[Define.DataGridColumnName.Check] = true;
                    row[Define.DataGridColumnName.NotifyAllow] = true;
                    row[Define.DataGridColumnName.ThumbnailAllow] = true;

                    // User management (MainController's UserMng): the device without credentials is a target; the
                    // credentials window's items go to the devices (GetItemData_AdminInitialSetView, which fills the
                    // window, gives a WPF Visibility: Mono cannot load it).
                    model.ReflectDevListStatus(table, string.Empty, new List<int>(), false);
                    List<TargetDeviceInfo> devList = model.MakeTargetDeviceList(false, false, true);
                    Assert.Equal(string.Empty, devList.Single().UserName ?? string.Empty);
                    var password = new System.Security.SecureString();
                    foreach (char c in "rec-pass")
                    {
                        password.AppendChar(c);
                    }
                    model.SetItemData_AdminInitialSetView(new List<ViewItemData>
                    {
                        new ViewItemData { ItemID = Define.ItemKey.ADMIN_INIT_REC_ADMIN_USER, Value = "admin" },
                        new ViewItemData { ItemID = Define.ItemKey.ADMIN_INIT_REC_ADMIN_PASS, Value = password },
                    });
                    model.SetAdminUserToData(devList);
                    Assert.Equal(SystemAdmin.eProgressDeviceStates.Success,
                                 RunJob(model.MakeUserAuthConfigModel(model.MakeTargetDeviceList(false, false, true), cancel), model.PostProcessUserAuth).Last());
                    Assert.Contains(recorder.Requests, r => r.StartsWith("GET /cgi-bin/userauth_configuration"));

                    // Device data (the update drop-down): the device's setdata answer becomes its data (SetDataConvert
                    // takes it as the comparison base: no pending change is left).
                    Assert.True(model.DevDataDic.Values.Single().CheckChangeItem());
                    Assert.Equal(SystemAdmin.eProgressDeviceStates.Success,
                                 RunJob(model.MakeSetDataRequestModel(model.MakeTargetDeviceList(false, true, true), cancel, false), model.SetDataConvert).Last());
                    Assert.False(model.DevDataDic.Values.Single().CheckChangeItem());

                    // Write (MainController's WriteCommand: the checked devices with their notify flags).
                    model.ReflectDevListStatus(table, string.Empty, new List<int>(), true);
                    TargetDeviceInfo target = model.MakeTargetDeviceList(false, true, true).Single();
                    Assert.Equal(SystemAdmin.eProgressDeviceStates.PHASE_UPDATED, RunJob(model.MakeSendCameraCGIModel(new List<TargetDeviceInfo> { target }, cancel), null).Last());
                    Assert.Equal(DeviceCtrl.MakeDllRetCode((int)Status.NORMALLY, (int)ErrorCodeUpdate.COMPLETE), target.Result);

                    // The receiving service (003) looks the sender up by the MAC text of its alarm, then the channel's camera.
                    var db = new DBAccess(Path.Combine(SharedInstance.AppDataPath, "MNT.db"), MobileNotificationRecv.DBPassWord);
                    db.innerDBOpenReadOnly();
                    var sql = new SqlHelp(db, new WriteLog(Path.GetTempPath()));
                    MachinesModel machine = sql.GeviceTypeInfo("008045445566");
                    string host = null, port = null, user = null, pass = null, ssl = null;
                    Assert.True(sql.GetCameraByCh("008045445566", 2, ref host, ref port, ref user, ref pass, ref ssl));
                    db.innerDBClose();

                    Assert.NotNull(machine);
                    Assert.Equal(new[] { "1", "127.0.0.1", recorder.HttpPort.ToString(), "admin", "REC-1" },
                                 new[] { machine.deviceType, machine.host, machine.port, machine.user, machine.deviceName });
                    Assert.Equal(new[] { "127.0.0.1", "18082", "cam2", "pw2" }, new[] { host, port, user, pass });

                    // Adding the recorder once more (ThumbnailSettingModel.UpdateMachine): its MAC is stored already, so
                    // the row is not written and the add fails.
                    var again = new ThumbnailSettingModel { DeviceHost = "127.0.0.1", DevicePort = recorder.HttpPort.ToString(), DeviceUser = "admin",
                                                            DevicePassword = password, DeviceTypeValue = (int)DeviceType.Recorder };
                    Assert.Equal(-1, ThumbnailSettingModel.UpdateMachine(again, false));
                });
            }
        }

        [Fact]
        public void DetectionOnTheLoopbackCardFindsTheStandIn()
        {
            using (var camera = new CameraServer(0, "admin", "cam-pass") { Mac = "008045778899", DetectPort = ProtocolBootP.DETECT_PORT })
            {
                camera.Start();
                // The loopback card is a virtual card: listed only when SingletonHelper.Virtual is 1. The first view saves
                // its position in the list as the card's number, which BootpCamera looks up.
                SingletonHelper.Instance.Virtual = 1;
                List<NetworkInterfaceInfo> nics = new NetworkCardDataClass().NicList;
                int nicId = nics.FindIndex(n => ConvertIp.ToString(n.IPv4Address) == "127.0.0.1");
                SingletonHelper.Instance.Virtual = 0;
                Assert.DoesNotContain(new NetworkCardDataClass().NicList, n => n.NicNo == nicId);
                Assert.False(nics[nicId].WiredNicFlg);

                var detect = new DeviceDetectModel(nicId) { DetectionTime = 1 };
                var done = new ManualResetEventSlim();
                detect.DeviceDetectionCompleted += (s, e) => done.Set();
                Assert.Equal(0, detect.ProcessStart());
                Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
                DetectedDeviceInfoCamera found = detect.DetectDeviceList.Values.Cast<DetectedDeviceInfoCamera>().Single();
                Assert.Equal(new[] { "00-80-45-77-88-99", "127.0.0.1", camera.HttpPort.ToString(), "CAM-STANDIN" },
                             new[] { BitConverter.ToString(found.MacAddr), ConvertIp.ToString(found.IpAddr), found.HttpPortNo.ToString(), found.ModelName });
            }
        }

        /// <summary>
        /// As MainController.StartIPRangeSearch: the range "127.0.0.1" gives one target, which answers the ping and
        /// getinfo. The next step (HttpHelper.GetNoticeAlarmOnOff) reads SingletonHelper.Instance.MainWindow, which
        /// Mono cannot load: the worker's catch puts the device in the retry list, so the test goes on after it with the
        /// found device's data as the worker stores it, its user-auth check and the merge of the search's completion.
        /// </summary>
        [Fact]
        public void IPRangeSearchOverLoopbackIdentifiesTheStandInAndMergesItWithIpMacAndModel()
        {
            using (var camera = new CameraServer(0, "admin", "cam-pass") { Mac = "008045778899", ProductName = "CAM-1" })
            {
                camera.Start();
                SharedInstance.AppLog = new AppLogCtrl(Path.GetTempPath(), false);
                var model = new MainModel();
                model.SetupWordEnvironment(0);
                model.InitializeModelDB();
                // Keeps the credentials out of the tool's data folder.
                model.OptionData.UseContent = false;
                var password = new System.Security.SecureString();
                foreach (char c in "cam-pass")
                {
                    password.AppendChar(c);
                }
                model.SetItemData_IpAddrRangeSearchView(new List<ViewItemData>
                {
                    new ViewItemData { ItemID = 10242, Value = false }, new ViewItemData { ItemID = 10243, Value = camera.HttpPort },
                    new ViewItemData { ItemID = 10245, Value = "admin" }, new ViewItemData { ItemID = 10246, Value = password },
                });
                int count = 0;
                // A typed octet that is no number is a format error (2), as an empty one is.
                Assert.Equal(2, model.MakeTargetIPRange("x.0.0.1", ref count));
                Assert.Equal(2, model.MakeTargetIPRange("127.0.0.x", ref count));
                Assert.Equal(2, model.MakeTargetIPRange("127.0.1-x.1", ref count));
                Assert.Equal(0, model.MakeTargetIPRange("127.0.0.1", ref count));
                List<TargetDeviceInfo> targets = model.MakeTargetDeviceListForIPRange();
                Assert.Equal("127.0.0.1:" + camera.HttpPort, targets.Single().IpAddress + ":" + targets[0].HttpPort);

                IPRangeSearchModel search = model.MakeIPRangeSearchModel(targets, new CancellationTokenSource());
                search.IPRangeSearchModelIdentify = model.ModelIdentify;
                // The worker calls it without a null check (MainController gives LogProgress).
                search.CallbackChangedExecuteState = devInfo => { };
                var done = new ManualResetEventSlim();
                search.IPRangeSearchCompleted = (s, e) => done.Set();
                search.ProcessStart();
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)));

                Assert.Contains(camera.Requests, r => r.StartsWith("GET /cgi-bin/getinfo?"));
                TargetDeviceInfo found = targets[0];
                Assert.Equal(new[] { "CAM-1", "00-80-45-77-88-99" }, new[] { found.ModelName, BitConverter.ToString(found.MacAddr) });

                int devType = -1, modelNo = -1;
                DevSettingData setData = model.ModelIdentify(found.ModelName, ref devType, ref modelNo);
                setData.ModelType = found.DevType;
                setData.SetItemValue(DevSettingData.DeviceProperty.MODEL_NAME, found.ModelName);
                setData.SetItemValue(DevSettingData.DeviceProperty.IPV4_ADDRESS, ConvertIp.ToString(found.IpAddress.GetAddressBytes()));
                setData.SetItemValue(DevSettingData.DeviceProperty.MAC_ADDRESS, camera.Mac);
                setData.SetItemValue(DevSettingData.DeviceProperty.HTTP_PORT, found.HttpPort.ToString());
                setData.SetItemValue(DevSettingData.DeviceProperty.UserName, found.UserName);
                setData.SetItemValue(DevSettingData.DeviceProperty.PASSWORD, found.Password);
                DeviceCtrl.ThreadResolveUserAuthConfiguration(new object[] { found, search.CallbackChangedExecuteState, new CancellationTokenSource(), setData });
                Assert.True(model.SetIPRangeDetectData(new System.Collections.Hashtable { { found.Id.ToString(), setData } },
                                                       new System.Collections.Concurrent.ConcurrentQueue<TargetDeviceInfo>(), devInfo => { }).Result);

                // The merged device is a row of the grid and, checked, a target of the jobs with its IP, MAC and model.
                var table = (DataTable)model.GetDeviceListData().Single(i => i.ItemID == (int)Define.ViewItemID.DeviceList).Value;
                table.Rows.Cast<DataRow>().Single()[Define.DataGridColumnName.Check] = true;
                model.ReflectDevListStatus(table, string.Empty, new List<int>());
                TargetDeviceInfo merged = model.MakeTargetDeviceList(false, false, false).Single();
                Assert.Equal(new[] { "127.0.0.1", "00-80-45-77-88-99", "CAM-1" },
                             new[] { merged.IpAddress.ToString(), BitConverter.ToString(merged.MacAddr), merged.ModelName });
            }
        }

        /// <summary>A job whose worker records how many workers run at once and may cancel the run.</summary>
        private sealed class CountingJob : ProcessBaseModel
        {
            private int _running;
            public int MaxRunning;
            public int Started;
            public CancellationTokenSource CancelAtFirstEnd;

            protected override void ProcessWorker(object[] threadParm)
            {
                Interlocked.Increment(ref Started);
                int running = Interlocked.Increment(ref _running);
                lock (this)
                {
                    MaxRunning = Math.Max(MaxRunning, running);
                }
                Thread.Sleep(200);
                Interlocked.Decrement(ref _running);
                CancelAtFirstEnd?.Cancel();
            }

            protected override object[] MakeMethodParam(TargetDeviceInfo devInfo)
            {
                return new object[] { devInfo };
            }
        }

        [Fact]
        public void DeviceGridShowsTheDevicesUnderTheNamedColumnsAndTheFilterNarrowsTheTargets()
        {
            SharedInstance.AppLog = new AppLogCtrl(Path.GetTempPath(), false);
            var model = new MainModel();
            model.SetupWordEnvironment(0);
            model.InitializeModelDB();
            foreach (string name in new[] { "CAM-1", "REC-1" })
            {
                int devType = -1, modelNo = -1;
                DeviceInfoBasic.ChangeModelNo(name, ref devType, ref modelNo);
                DevSettingData device = model.DevSettingDataInstanceCreate(devType, modelNo, "");
                device.SetItemValue(DevSettingData.DeviceProperty.IP_ADDRESS, "127.0.0." + (model.DevDataDic.Count + 1));
                device.SetItemValue(DevSettingData.DeviceProperty.MODEL_NAME, name);
                device.SetItemValue(DevSettingData.DeviceProperty.MAC_ADDAR, "00804511223" + model.DevDataDic.Count);
                device.SetItemValue(DevSettingData.DeviceProperty.PORT_NO, "8080");
                device.SetItemValue(DevSettingData.DeviceProperty.INNER_INDEX, model.DevDataDic.Count + 1);
                // The notify state as GetDeviceListFromDB stores what the device reports: the camera's on, the recorder's off.
                device.SetItemValue(DevSettingData.DeviceProperty.REMOTE_NOTIFICATION, name == "CAM-1" ? 1 : 0);
                model.DevDataDic.Add(model.DevDataDic.Count + 1, device);
            }
            // The state as the device list from t_machines gets it (IS_VALID from the model DB's defaults).
            model.SetDevDataState();

            List<ViewItemData> items = model.GetDeviceListData();
            var columns = (List<DataGridCustomColumnData>)items.Single(i => i.ItemID == 10114).Value;
            var table = (DataTable)items.Single(i => i.ItemID == 10115).Value;

            // The thumbnail page reads the notify and thumbnail checks at display positions 2 and 3.
            List<string> shown = columns.Where(c => c.Type != DataGridCustomColumnData.ColumnType.Hide).Select(c => c.ColumnName).ToList();
            Assert.Equal(new[] { Define.DataGridColumnName.NotifyAllow, Define.DataGridColumnName.ThumbnailAllow }, shown.Skip(2).Take(2));
            DataRow row = table.Rows[0];
            Assert.Equal(1, row[Define.DataGridColumnName.Index]);
            Assert.Equal("127.0.0.1", row[Define.DataGridColumnName.IPAddr]);
            Assert.Equal("CAM-1", row[Define.DataGridColumnName.ModelName]);
            Assert.Equal("8080", row[Define.DataGridColumnName.Http].ToString());
            Assert.Equal(new object[] { true, false }, table.Rows.Cast<DataRow>().Select(r => r[Define.DataGridColumnName.NotifyAllow]));

            // Both checked; the command bar's filter "REC" over all columns (MainController, as DataGridCustom applies
            // it) leaves the recorder's row, so only it is a target of the jobs.
            foreach (DataRow checkedRow in table.Rows)
            {
                checkedRow[Define.DataGridColumnName.Check] = true;
            }
            DataGridCustomFilterSetting filter = model.FilterMgr.MakeFilterSetting(FilterManager.WILDCARD_ID, "REC");
            List<int> shownIds = filter.Apply(table.DefaultView, DataGridCustom.UNIQUE_ID_COLUMN_NAME);
            Assert.Equal(new[] { 2 }, shownIds);
            model.ReflectDevListStatus(table, "REC", shownIds);
            Assert.Equal(new[] { 2 }, model.MakeTargetDeviceList(false, false, false).Select(d => d.Id));
            model.ReflectDevListStatus(table, string.Empty, new List<int>());
            Assert.Equal(new[] { 1, 2 }, model.MakeTargetDeviceList(false, false, false).Select(d => d.Id));

            // A plate reader's result row shows its tilt under the tilt column and its PPM under the PPM column.
            model.DevDataDic[1].ListLprResultInfo.Add(new LprResultInfo { Ppm = 120, Plate_Tilt = 5 });
            var lpr = new List<ViewItemData>();
            new DGDataManager().MakeDgDataUnit(null, new List<int> { Define.DataGridColumnID.PPM, Define.DataGridColumnID.PlateTilt }, model.DevDataDic[1], ref lpr);
            DataRow lprRow = ((DataTable)lpr.Single(i => i.ItemID == 10115).Value).Rows[0];
            Assert.Equal(new[] { "120", "5" }, new[] { lprRow[Define.DataGridColumnName.PPM].ToString(), lprRow[Define.DataGridColumnName.PlateTilt].ToString() });
        }

        [Fact]
        public async Task AtMostParallelCntWorkersRunAndACancelledTokenStartsNoFurtherWorker()
        {
            List<TargetDeviceInfo> devices = Enumerable.Range(1, 6).Select(i => new TargetDeviceInfo { Id = i }).ToList();

            var job = new CountingJob();
            job.InitializeBasic(devices, 2, new CancellationTokenSource());
            await job.ProcessAll();
            Assert.Equal(6, job.Started);
            Assert.InRange(job.MaxRunning, 1, 2);

            var cancel = new CancellationTokenSource();
            var cancelled = new CountingJob { CancelAtFirstEnd = cancel };
            cancelled.InitializeBasic(devices, 1, cancel);
            await cancelled.ProcessAll();
            Assert.Equal(1, cancelled.Started);
        }
    }
}
