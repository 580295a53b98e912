/*
 * Drives the admin console's models end to end against a local HTTP listener that replays canned
 * JSON replies in order, and checks both what lands in MNT.db and what JSON the models post.
 * WithToolDb gives each test a new database and basic setting pointing at the given server, inside
 * ToolDataFolder.Without, which puts the moved files back afterwards. Tests that need no server
 * pass null. Each NotificationServer is given as many replies as the test makes requests, because
 * its serving task accepts one request per reply and Dispose waits for that task. Requests is read
 * by index, so its order is the order of the model calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Lorvolin.Bus.AdminConsole.TORVEZA;
using MobileNotification.Model;
using Newtonsoft.Json.Linq;
using Xunit;
using DeviceModel = MobileNotification.Model.DeviceModel;

// Both test classes of this assembly write MNT.db and MNT_Option.xml in the tool's data folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobileNotification.Tests
{
    /// <summary>The admin console screens' jobs through the models, against a notification server on 127.0.0.1.</summary>
    public class ScreenJobsTests
    {
        /// <summary>
        /// WithToolDb moves these files aside before a test and restores them after. MNT_Restore.db
        /// is listed so that a test starts without one and, since every listed file is deleted
        /// afterwards, leaves none behind.
        /// </summary>
        private static readonly string[] SavedFiles = { "MNT.db", "MNT_Restore.db", OptionDataClass.FILENAME };

        /// <summary>A notification server that answers each POST with the next reply and keeps the requests' JSON.</summary>
        private sealed class NotificationServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            /// <summary>
            /// The background loop that answers requests; Dispose waits on it so the listener is
            /// not closed while a reply is being written.
            /// </summary>
            private readonly Task _serving;

            /// <summary>
            /// Filled on the serving task and read by the test after the model call returns; each
            /// body is added before its reply is sent, so it is already there when the call comes
            /// back.
            /// </summary>
            public List<JObject> Requests { get; } = new List<JObject>();
            /// <summary>
            /// Holds only the last request's header, because each request overwrites it.
            /// </summary>
            public string Authorization { get; private set; }
            public string Url { get; }

            public NotificationServer(params string[] replies)
            {
                // Port 0 lets the system pick a free port. The probe is stopped at once so that
                // HttpListener can take the same port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                // HttpListener prefixes must end with a slash; any path below /api/ matches this
                // one.
                Url = $"http://127.0.0.1:{port}/api/";
                _listener.Prefixes.Add(Url);
                _listener.Start();
                // Runs on a pool thread so the constructor returns while the loop waits for
                // requests. The loop ends after the last reply, so any further request gets no
                // answer.
                _serving = Task.Run(() =>
                {
                    foreach (string reply in replies)
                    {
                        // Blocks until the next request arrives.
                        HttpListenerContext ctx = _listener.GetContext();
                        using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        {
                            // The body is parsed as a JSON object so tests can index the request's
                            // fields by key.
                            Requests.Add(JObject.Parse(reader.ReadToEnd()));
                        }
                        Authorization = ctx.Request.Headers["Authorization"];
                        byte[] body = Encoding.UTF8.GetBytes(reply);
                        ctx.Response.ContentType = "application/json";
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                        // Closing the response sends it, which lets the model's HTTP call return.
                        ctx.Response.Close();
                    }
                });
            }

            public void Dispose()
            {
                // Waits at most five seconds. If fewer requests came than replies, the loop is
                // still blocked in GetContext, and closing the listener on the next line stops it.
                _serving.Wait(TimeSpan.FromSeconds(5));
                _listener.Close();
            }
        }

        /// <summary>
        /// Runs the action on a new MNT.db whose basic setting (tool TOOL-0A1B, server user admin) points at the
        /// given server; puts back the files that were there.
        /// </summary>
        private static void WithToolDb(NotificationServer server, Action action)
        {
            // The setting is initialized, written, then read back into CurrentBasicSetting, so the
            // action sees the stored values rather than the object built here.
            ToolDataFolder.Without(SavedFiles, () =>
            {
                // The same value as tool_pass below; the update test expects it as tool-pass in
                // the request.
                SingletonHelper.Instance.LoginPassWord = "tool-pass-1";
                // High enough that no list in these tests is cut; the device-limit test lowers it
                // after this runs.
                SingletonHelper.Instance.maxDeviceCount = 1000;
                // Comes before any setting is written, because the database file was moved aside
                // just before.
                new MainModel().InitializeDB();
                // server?.Url leaves server_url null for the tests that pass no server.
                var setting = new BasicSettingModel
                {
                    server_url = server?.Url, server_user = "admin", server_password = "server-pass",
                    tool_id = "TOOL-0A1B", tool_name = "Office", tool_port = "1818", tool_pass = "tool-pass-1",
                };
                Assert.True(BasicSettingModel.InitDefaultBasicSetting(setting));
                Assert.True(BasicSettingModel.UpdateDB(setting));
                SingletonHelper.Instance.CurrentBasicSetting = BasicSettingModel.GetSetting();
                action();
            });
        }

        /// <summary>
        /// Each test replaces PERMIT with false or true before sending, since the permit value
        /// differs between replies.
        /// </summary>
        private const string Terminal1 = "{\"type\":\"ios\",\"device\":\"dev-1\",\"name\":\"Phone 1\",\"id\":\"app-1\",\"permit\":PERMIT,\"thumbnail\":false,\"model\":\"iPhone\",\"os\":\"17\",\"version\":\"6.1.0\",\"datetime\":\"2024/05/01 10:00:00\"}";
        /// <summary>
        /// A second device, used to go past a device limit of one.
        /// </summary>
        private const string Terminal2 = "{\"type\":\"android\",\"device\":\"dev-2\",\"name\":\"Tablet 2\",\"id\":\"app-2\",\"permit\":false,\"thumbnail\":false,\"model\":\"Tab\",\"os\":\"14\",\"version\":\"6.0.0\",\"datetime\":\"2024/05/01 11:00:00\"}";

        [Fact]
        public void TerminalsComeFromTheServerIntoTTerminalAndChangedPermitsGoBack()
        {
            // The first reply answers the refresh and the second the permit change, so Requests[0]
            // is the update call and Requests[1] the setup-terminals call.
            using (var server = new NotificationServer(
                "{\"result\":\"success\",\"tool-id\":\"TOOL-0A1B\",\"polling\":\"15\",\"terminals\":[" + Terminal1.Replace("PERMIT", "false") + "]}",
                "{\"result\":\"success\",\"terminals\":[" + Terminal1.Replace("PERMIT", "true") + "]}"))
            {
                WithToolDb(server, () =>
                {
                    // Home's refresh: the whole list from the server replaces t_terminal.
                    Assert.Equal(1, DeviceModel.GetDataFromServer(15, true));
                    // Single also checks that the table holds exactly the one terminal the reply
                    // carried.
                    DeviceModel stored = DeviceModel.GetDataListFromDB().Single();
                    Assert.Equal(new object[] { "dev-1", "Phone 1", false }, new object[] { stored.device, stored.name, stored.permit });

                    // Home's OK: only the changed row is sent; the server's answer is written back.
                    stored.permit = true;
                    // Only the changed row goes in the first list. The second list is empty, and
                    // the request's remove array is checked below to be empty.
                    Assert.Equal(1, DeviceModel.UpdateDataToServer(new List<DeviceModel> { stored }, new List<DeviceModel>(), null));
                    // Read from the database again, so this checks the write-back and not the
                    // in-memory object changed above.
                    Assert.True(DeviceModel.GetDataListFromDB().Single().permit);

                    JObject update = server.Requests[0], setup = server.Requests[1];
                    Assert.Equal("update", (string)update["operation"]);
                    // Request keys use hyphens; the null check on tool_id below makes sure the
                    // underscore spelling is not sent as well.
                    Assert.Equal("TOOL-0A1B", (string)update["tool-id"]);
                    Assert.Equal("tool-pass-1", (string)update["tool-pass"]);
                    Assert.Null(update["tool_id"]);
                    Assert.Equal("setup-terminals", (string)setup["operation"]);
                    Assert.Equal("dev-1", (string)setup["update"][0]["device"]);
                    Assert.True((bool)setup["update"][0]["permit"]);
                    Assert.Empty(setup["remove"]);
                    // Basic authentication built from server_user and server_password as
                    // WithToolDb stored them; it is the header of the last request,
                    // setup-terminals.
                    Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("admin:server-pass")), server.Authorization);
                });
            }
        }

        [Fact]
        public void NewTerminalsStopAtTheDeviceLimitAndARefusalKeepsTheList()
        {
            // The first reply lists two terminals while the limit is one; the second refuses the
            // next refresh.
            using (var server = new NotificationServer(
                "{\"result\":\"success\",\"terminals\":[" + Terminal1.Replace("PERMIT", "false") + "," + Terminal2 + "]}",
                "{\"result\":\"refused\",\"error-code\":\"E012\"}"))
            {
                WithToolDb(server, () =>
                {
                    // Lowered from the 1000 that WithToolDb set, so of the two listed terminals
                    // only the first, dev-1, is stored.
                    SingletonHelper.Instance.maxDeviceCount = 1;
                    Assert.Equal(1, DeviceModel.GetDataFromServer(15, true));
                    Assert.Equal("dev-1", DeviceModel.GetDataListFromDB().Single().device);

                    // The server's error code comes back through the hyphen key.
                    ServerException refused = Assert.Throws<ServerException>(() => DeviceModel.GetDataFromServer(15, true));
                    Assert.Equal("E012", refused.ErrorCode);
                    // The exception's Message is the reply's result value.
                    Assert.Equal("refused", refused.Message);
                    // The refused refresh leaves the stored row in place.
                    Assert.Single(DeviceModel.GetDataListFromDB());
                });
            }
        }

        [Fact]
        public void HomePollSendsAStoredTerminalThatHasNoTime()
        {
            // The reply's datetime is emptied so the stored terminal has no time. The second call,
            // with false, is the poll, and the empty success reply answers it.
            using (var server = new NotificationServer(
                "{\"result\":\"success\",\"terminals\":[" + Terminal1.Replace("PERMIT", "false").Replace("2024/05/01 10:00:00", "") + "]}",
                "{\"result\":\"success\"}"))
            {
                WithToolDb(server, () =>
                {
                    Assert.Equal(1, DeviceModel.GetDataFromServer(15, true));
                    // The home timer's poll lists the stored terminals; one without cur_time goes without datetime.
                    Assert.True(DeviceModel.GetDataFromServer(15, false) >= 0);
                    JToken sent = server.Requests[1]["terminals"].Single();
                    Assert.Equal("dev-1", (string)sent["device"]);
                    // Null means the datetime key is absent, not sent with an empty value.
                    Assert.Null(sent["datetime"]);
                });
            }
        }

        [Fact]
        public void AreaSettingsAreSentAndStoredAndARefusalChangesNothing()
        {
            // The first reply accepts the edit; the second refuses the later change.
            using (var server = new NotificationServer("{\"result\":\"success\"}", "{\"result\":\"refused\",\"error-code\":\"E003\"}"))
            {
                WithToolDb(server, () =>
                {
                    BasicSettingModel edit = BasicSettingModel.GetSetting();
                    edit.tool_name = "Branch";
                    edit.tool_port = "1819";
                    // With password_changed set, the request carries the old pass as tool-pass and
                    // the new one as tool-pass-new, and the new one is stored as tool_pass.
                    edit.password_changed = true;
                    edit.tool_pass_new = "tool-pass-2";
                    Assert.Equal(1, BasicSettingModel.UpdateSetting(edit));

                    BasicSettingModel stored = BasicSettingModel.GetSetting();
                    Assert.Equal(new[] { "Branch", "1819", "tool-pass-2" }, new[] { stored.tool_name, stored.tool_port, stored.tool_pass });
                    // The in-memory current setting is updated too, not only the database.
                    Assert.Equal("1819", SingletonHelper.Instance.CurrentBasicSetting.tool_port);
                    JObject sent = server.Requests[0];
                    Assert.Equal(new[] { "setup-basic", "Branch", "tool-pass-1", "tool-pass-2" },
                                 new[] { (string)sent["operation"], (string)sent["tool-name"], (string)sent["tool-pass"], (string)sent["tool-pass-new"] });

                    // stored is the object read back after the accepted edit, so it already
                    // carries the new pass.
                    stored.tool_name = "Refused";
                    Assert.Equal("E003", Assert.Throws<ServerException>(() => BasicSettingModel.UpdateSetting(stored)).ErrorCode);
                    // Read again from the database: the refused name was not written.
                    Assert.Equal("Branch", BasicSettingModel.GetSetting().tool_name);
                });
            }
        }

        [Fact]
        public void ThumbnailSettingsAreSentAndStoredOnlyWhenTheServerAccepts()
        {
            // Two replies accept, and the third refuses the last call.
            using (var server = new NotificationServer("{\"result\":\"success\"}", "{\"result\":\"success\"}", "{\"result\":\"refused\",\"error-code\":\"E004\"}"))
            {
                WithToolDb(server, () =>
                {
                    var use = new ThumbnailSettingModel { thumbnail_used = true, thumbnail_host = "thumbs.example", thumbnail_port = "8443" };
                    // UpdateSetting returns an int, so the enum value is cast before the
                    // comparison.
                    Assert.Equal((int)ThumbnailSettingModel.PortChangeResult.ChangeSuccess, ThumbnailSettingModel.UpdateSetting(use));
                    ThumbnailSettingModel stored = ThumbnailSettingModel.GetSetting();
                    Assert.Equal(new object[] { true, "thumbs.example", "8443" }, new object[] { stored.thumbnail_used, stored.thumbnail_host, stored.thumbnail_port });
                    Assert.Equal("thumbs.example", (string)server.Requests[0]["thumbnail-host"]);
                    Assert.Equal("8443", (string)server.Requests[0]["thumbnail-port"]);
                    // The request also carries the tool name from the basic setting that
                    // WithToolDb stored.
                    Assert.Equal("Office", (string)server.Requests[0]["tool-name"]);

                    // Switched off: host and port are not sent.
                    use.thumbnail_used = false;
                    Assert.Equal(1, ThumbnailSettingModel.UpdateSetting(use));
                    Assert.False(ThumbnailSettingModel.GetSetting().thumbnail_used);
                    // Null means the key is absent from the second request.
                    Assert.Null(server.Requests[1]["thumbnail-host"]);

                    use.thumbnail_used = true;
                    Assert.Equal("E004", Assert.Throws<ServerException>(() => ThumbnailSettingModel.UpdateSetting(use)).ErrorCode);
                    // Still false from the last accepted call: the refused request did not store
                    // true.
                    Assert.False(ThumbnailSettingModel.GetSetting().thumbnail_used);
                });
            }
        }

        [Fact]
        public void MaintenanceNoticeShowsWhileAWindowIsStoredAndNoneGivesNull()
        {
            // No server is needed, so null is passed and server_url is left unset.
            WithToolDb(null, () =>
            {
                // As MainController.ShowMaintenanceMessage reads it on each polling tick: none stored gives null.
                var model = new MainModel();
                // Result blocks on the async read. The delegate reads again on each call, so each
                // check sees the current stored windows.
                Func<List<ViewItemData>> notices = () => model.GetItemData_FlyoutMessage_Maintenance().Result;
                Assert.Null(notices());

                // The window runs from an hour before now to an hour after, so it is current
                // whenever the test runs.
                var window = new MaintenanceModel
                {
                    start = DateTime.Now.AddHours(-1).ToString("yyyy/MM/dd HH:mm:ss"), end = DateTime.Now.AddHours(1).ToString("yyyy/MM/dd HH:mm:ss"),
                    link_jp = "", link_en = "",
                };
                // One window gives 2 here and an empty list gives 1 below; the test fixes both
                // values.
                Assert.Equal(2, SystemModel.UpdateSystemInfo(new SystemModel { maintenance = new List<MaintenanceModel> { window } }));
                // Single fails unless exactly one notice is listed, and its control must carry the
                // maintenance name.
                Assert.Equal(GeneralDefine.FlyoutMessageName.MaintenanceInfo, Assert.IsType<FlyoutMessageCtrl>(Assert.Single(notices()).Value).Name);

                Assert.Equal(1, SystemModel.UpdateSystemInfo(new SystemModel { maintenance = new List<MaintenanceModel>() }));
                Assert.Null(notices());
            });
        }

        [Fact]
        public void MaintenanceNoticeMarkedDoNotShowAgainIsNotListedAgain()
        {
            WithToolDb(null, () =>
            {
                // As MainController.OpenNotices hides a notice: MessageUnShow with its MaintenanceID; the server's next
                // listing of the same window does not bring it back.
                var model = new MainModel();
                var system = new SystemModel { maintenance = new List<MaintenanceModel> { new MaintenanceModel
                {
                    start = DateTime.Now.AddHours(-1).ToString("yyyy/MM/dd HH:mm:ss"), end = DateTime.Now.AddHours(1).ToString("yyyy/MM/dd HH:mm:ss"),
                } } };
                Assert.Equal(2, SystemModel.UpdateSystemInfo(system));
                // The ID is taken from the listed control, so the window hidden is the one the
                // model itself listed.
                model.MessageUnShow(Assert.IsType<FlyoutMessageCtrl>(Assert.Single(model.GetItemData_FlyoutMessage_Maintenance().Result).Value).MaintenanceID);
                // The same SystemModel is sent again, as a later server listing of the same window
                // would be.
                Assert.Equal(2, SystemModel.UpdateSystemInfo(system));
                Assert.Null(model.GetItemData_FlyoutMessage_Maintenance().Result);
            });
        }

        [Fact]
        public void FirstViewChoiceIsSavedInTheOptionsAndShownInTheTitle()
        {
            WithToolDb(null, () =>
            {
                // The loopback card (a virtual card, last in the list), chosen as FirstViewModel numbers its combo: by
                // position in NicList, looked up by NicNo.
                SingletonHelper.Instance.Virtual = 1;
                List<NetworkInterfaceInfo> nics = new NetworkCardDataClass().NicList;
                int nicId = nics.FindIndex(n => ConvertIp.ToString(n.IPv4Address) == "127.0.0.1");
                // Its index is what the options store as NicNumber.
                Assert.Equal(nics.Count - 1, nicId);
                NetworkCardDataClass cards = new NetworkCardDataClass();
                // A new instance looked up by number must give the card at the same position for
                // every index, which NicNumber relies on.
                Assert.Equal(nics.Select(n => (int?)n.IPv4Address), Enumerable.Range(0, nics.Count).Select(i => cards.GetNicInfo(i)?.IPv4Address));

                // The items of FirstViewModel.GetItemData: NIC index and MAC, detect-at-start, IP, don't-show-again.
                var model = new MainModel();
                model.SetSaveOptionInfo(new List<ViewItemData>
                {
                    new ViewItemData { ItemID = 10018, Value = nicId },
                    new ViewItemData { ItemID = 10019, Value = ConvertMAC.ToString(nics[nicId].MacAddr, "-") },
                    new ViewItemData { ItemID = 10022, Value = false },
                    new ViewItemData { ItemID = 10038, Value = "127.0.0.1" },
                    new ViewItemData { ItemID = 10021, Value = true },
                });
                // As MainController.DealFirstView applies a changed card: the title shows its address.
                Assert.True(model.OptionChange_SelNic);
                // Runs while Virtual is still 1, the same state in which nicId was found.
                model.UpdatePCNicData();
                SingletonHelper.Instance.Virtual = 0;
                // The title shows the address with its prefix length, /8 for the loopback card.
                Assert.Equal("127.0.0.1/8", model.GetNicIPSubString());

                var saved = new OptionDataClass();
                // Loads the option file that SetSaveOptionInfo wrote into the data folder.
                Assert.True(saved.Load(SharedInstance.AppDataPath));
                // The MAC string built with the hyphen separator above is stored as it is.
                Assert.Equal(new object[] { nicId, "00-00-00-00-00-00", false, true },
                             new object[] { saved.NicNumber, saved.NicMacAddr, saved.FirstDetect, saved.NoDispFirstView });
            });
        }
    }
}
