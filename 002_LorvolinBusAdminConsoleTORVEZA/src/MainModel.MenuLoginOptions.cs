/*
 * Supplies the main window's screens with data as lists of ViewItemData, each an ItemID paired
 * with a value from _optionData, _itemValue or the caller, and writes values coming back from
 * those screens into _optionData or the stored login data. It builds http or https addresses from
 * device data in DevDataDic, or from the checked rows of a DataTable, and hands them to
 * OpenBrowser_Url. It also picks which devices a batch correction targets and the error code that
 * goes with them. The login part loads, checks and saves encoded credentials through _authData and
 * _authMgr, and on a password change pushes the new password into the basic setting before the
 * auth file is saved. SetSaveOptionInfo stores option values and raises OptionChange_ flags only
 * for values that differ from the stored ones.
 */
using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using static Lorvolin.Bus.AdminConsole.AcCommon.AppLogCtrl;
using Task = System.Threading.Tasks.Task;
using Lorvolin.Bus.AdminConsole.TORVEZA;
using MobileNotification;
using MobileNotification.Model;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class MainModel
    {
        /// <summary>
        /// ナビゲーションの初期化
        /// </summary>
        public void Initialize_NaviMenu()
        {
            SharedInstance.AppLog.Write(LogLevel.OPERATION, "", "", "ナビゲーションメニュー", MethodBase.GetCurrentMethod().Name, "", "", "");
            // A new list replaces the old one on each call, so calling this again does not
            // duplicate IDs, and the three fixed IDs always come first; GetItemData_NavigationView
            // reads the list built here.
            _navigationIDList = new List<int>();
            _navigationIDList.Add(0); // ホーム
            _navigationIDList.Add(21);
            _navigationIDList.Add(22);
            // The two extra IDs are appended only in rework-wizard mode, which gives 5 entries
            // instead of 3.
            if (_isReworkWizard == true)
            {
                _navigationIDList.Add(1); // RecvCamDiscover
                _navigationIDList.Add(13); // ApplyAssignIp
            }
        }

        /// <summary>
        /// ナビゲーションの内容を取得
        /// </summary>
        public List<ViewItemData> GetItemData_NavigationView()
        {
            // Copies the IDs into a fresh ObservableCollection, so the view can change its
            // collection without touching _navigationIDList.
            ObservableCollection<int> itemList = new ObservableCollection<int>();
            foreach (int value in _navigationIDList)
            {
                itemList.Add(value);
            }

            List<ViewItemData> list = new List<ViewItemData>();
            // All IDs travel in one item with ItemID 10024, not one item per ID.
            ViewItemData item = new ViewItemData
            {
                ItemID = 10024,
                Value = itemList
            };
            list.Add(item);

            return list;
        }

        /// <summary>
        /// コマンドバーの内容を取得
        /// </summary>
        public List<ViewItemData> GetItemData_CommandBarView()
        {
            // Returns three items in a fixed order: filter entries (10003), the network detection
            // menu (10005) and the common menu (10006).
            List<ViewItemData> list = new List<ViewItemData>();
            ViewItemData item;

            // ネットワーク検出
            List<MenuItem> metworkDetectMenu = new List<MenuItem>();
            // Each menu entry pairs a caption looked up by word number in WordCtrl with an icon
            // chosen by its key string.
            IconItemData iconSame = new IconItemData("sameNetworkDetectDevice");
            IconItemData iconOther = new IconItemData("otherNetworkDetectDevice");
            metworkDetectMenu.Add(CreateMenuItem(WordCtrl.GetWord(13060008), iconSame));
            metworkDetectMenu.Add(CreateMenuItem(WordCtrl.GetWord(13060009), iconOther));

            // 共通処理
            List<MenuItem> commonMenu = new List<MenuItem>();
            IconItemData iconView = new IconItemData("deviceList");
            IconItemData iconView_Still = new IconItemData("stillImage");

            commonMenu.Add(CreateMenuItem(WordCtrl.GetWord(13050006), iconView));
            commonMenu.Add(CreateMenuItem(WordCtrl.GetWord(13210001), iconView_Still));

            // フィルター内容
            item = new ViewItemData
            {
                ItemID = 10003,
                Value = FilterMgr.MakeFilterItemList()
            };
            list.Add(item);
            // ネットワーク検出
            item = new ViewItemData
            {
                ItemID = 10005,
                Value = metworkDetectMenu
            };
            list.Add(item);
            // 共通処理
            item = new ViewItemData
            {
                ItemID = 10006,
                Value = commonMenu
            };
            list.Add(item);

            return list;
        }

        /// <summary>
        /// メニューの生成
        /// </summary>
        public MenuItem CreateMenuItem(string word, IconItemData icon)
        {
            // A new MenuItem and a new FontFamily are made on each call, so no two menus share an
            // instance; size and face are read from SharedInstance at the moment the item is
            // built.
            MenuItem item = new MenuItem()
            {
                Icon = icon.Icon,
                Header = word,
                FontSize = SharedInstance.FontSize13px,
                FontFamily = new FontFamily(SharedInstance.StdFontFaceName),
            };

            return item;
        }

        /// <summary>
        /// ブラウザを開く（URL指定）
        /// </summary>
        public void OpenBrowser_Url(string url)
        {
            // Any exception from either start, such as a missing executable or a malformed URL, is
            // swallowed, so callers get no sign of failure.
            try
            {
                // CoopBrowser is nullable; null or any value other than 1 takes the else path,
                // where Process.Start hands the URL to the shell so the system's default handler
                // opens it, while 1 starts a fixed executable path with the URL as its argument.
                if (_optionData.CoopBrowser == 1)
                {
                    System.Diagnostics.Process.Start(@"C:\Program Files\Internet Explorer\iexplore.exe", url);
                }
                else
                {
                    System.Diagnostics.Process.Start(url);
                }
            }
            catch (Exception)
            {
                // 失敗してもエラーログは残さない
            }
        }

        /// <summary>
        /// ブラウザを開く
        /// </summary>
        public void OpenBrowser(int index)
        {
            if (!DevDataDic.ContainsKey(index))
            {
                return;
            }
            DevSettingData devData = DevDataDic[index];
            object ip = null;
            object http = null;

            // GetItemValue fills the ref objects; the IP is later cast to string, while the port
            // is turned into text with ToString, so the port can be stored as any type.
            devData.GetItemValue(DevSettingData.DeviceProperty.IP_ADDAR, ref ip);
            devData.GetItemValue(DevSettingData.DeviceProperty.Http, ref http);

            bool useSSL = devData.HttpsState;

            if (devData.DeviceError == 1)
            {
                return;
            }

            StringBuilder url = new StringBuilder();

            // HttpsState alone picks the scheme; the port appended is the Http value even when
            // https is used.
            if (useSSL)
            {
                url.Append("https://");
            }
            else
            {
                url.Append("http://");
            }
            url.Append((string)ip);
            url.Append(":");
            url.Append(http.ToString());

            OpenBrowser_Url(url.ToString());
        }

        /// <summary>
        /// AI通知マビッグで選択したカメラでブラウザを開く
        /// </summary>
        public bool AIVMD_OpenBrowser(DataTable dt)
        {
            string varIpAddr = string.Empty;
            string varHttp = string.Empty;
            string varInstallId = string.Empty;
            int varInstallState = 0;
            string varLanguage = string.Empty;
            string varAppData = string.Empty;
            bool varUseSsl = false;

            StringBuilder sb = new StringBuilder();
            // Every checked row overwrites these values, so when several rows are checked the last
            // one in table order wins; with none checked varInstallState stays 0 and the method
            // returns false without opening anything.
            foreach (DataRow dr in dt.Rows)
            {
                // The (bool) cast on the Check column runs for every row, and the other casts for
                // every checked row, so each of those cells must hold the exact boxed type; a
                // DBNull there throws InvalidCastException.
                if ((bool)dr[Define.DataGridColumnName.Check])
                {
                    // チェック状態なら
                    varIpAddr = (string)dr[Define.DataGridColumnName.IPAddr];
                    varHttp = (string)dr[Define.DataGridColumnName.Http];
                    varInstallId = (string)dr[Define.DataGridColumnName.AiVMDInstallId];
                    varInstallState = (int)dr[Define.DataGridColumnName.AiVMDInstallState];
                    varUseSsl = (bool)dr[Define.DataGridColumnName.HttpState];
                }
            }
            // アプリの導入状態によって開くサイトが異なる
            if (varInstallState == 1)
            {
                // アプリが導入されている場合
                if (varUseSsl)
                {
                    sb.Append("https://");
                }
                else
                {
                    sb.Append("http://");
                }
                // メニュー言語設定用のパラメーター（http://[IPアドレス]:[HTTPポート番号]/cgi-bin/adam.cgi?Language=?&methodName=sendDataToAdamApplication&installId=[インストールID]&s_appDataType=0&s_appData=[Base64文字列]）
                switch (_optionData.Language)
                {
                    // Maps the option language to the number sent to the device: option 1 gives 0,
                    // option 0 gives 1, option 7 gives 12. Any other value matches no case and
                    // leaves both strings empty, so the query goes straight from ? to &methodName
                    // and s_appData ends up empty.
                    case 1:
                        varLanguage = "Language=0";
                        varAppData = "{{Language:0}}";
                        break;
                    case 0:
                        varLanguage = "Language=1";
                        varAppData = "{{Language:1}}";
                        break;
                    case 7:
                        varLanguage = "Language=12";
                        varAppData = "{{Language:12}}";
                        break;
                }
                // varAppDataにBase64でエンコードした記述にする
                varAppData = Convert.ToBase64String(Encoding.GetEncoding("utf-8").GetBytes(varAppData));

                sb.Append(varIpAddr);
                sb.Append(":");
                sb.Append(varHttp);
                sb.Append("/cgi-bin/adam.cgi?");
                sb.Append(varLanguage);
                sb.Append("&methodName=sendDataToAdamApplication&installId=");
                sb.Append(varInstallId);
                sb.Append("&s_appDataType=0&s_appData=");
                sb.Append(varAppData);
            }
            else
            {
                // Any install state other than 1, including the 0 left when no row is checked,
                // returns false before any URL is passed on.
                return false;
            }

            OpenBrowser_Url(sb.ToString());
            // True means only that a URL was handed to OpenBrowser_Url, which hides launch
            // failures, not that a browser actually opened.
            return true;
        }

        /// <summary>
        /// AIプライバシーガードで選択したカメラでブラウザを開く
        /// </summary>
        public bool AIPrivacyGuard_OpenBrowser(DataTable dt)
        {
            string varIpAddr = string.Empty;
            string varHttp = string.Empty;
            int varInstallState = 0;
            bool varUseSsl = false;

            StringBuilder sb = new StringBuilder();
            // Same row rule as AIVMD_OpenBrowser: the last checked row supplies address, port,
            // install state and scheme, here reading the privacy-guard install column, and no
            // install ID is needed.
            foreach (DataRow dr in dt.Rows)
            {
                if ((bool)dr[Define.DataGridColumnName.Check])
                {
                    // チェック状態なら
                    varIpAddr = (string)dr[Define.DataGridColumnName.IPAddr];
                    varHttp = (string)dr[Define.DataGridColumnName.Http];
                    varInstallState = (int)dr[Define.DataGridColumnName.AiPrivacyGuardInstallState];
                    varUseSsl = (bool)dr[Define.DataGridColumnName.HttpState];
                }
            }
            // アプリの導入状態によって開くサイトが異なる
            if (varInstallState == 1)
            {
                // アプリが導入されている場合
                if (varUseSsl)
                {
                    sb.Append("https://");
                }
                else
                {
                    sb.Append("http://");
                }
                // メニュー言語設定用のパラメーター（http://[IPアドレス]:[HTTPポート番号]/cgi-bin/set_mosaic?Language=?）
                sb.Append(varIpAddr);
                sb.Append(":");
                sb.Append(varHttp);
                sb.Append("/cgi-bin/set_mosaic?Language=");
                switch (_optionData.Language)
                {
                    case 1:
                        sb.Append("0");
                        break;
                    case 0:
                        sb.Append("1");
                        break;
                    case 7:
                        sb.Append("12");
                        break;
                }
            }
            else
            {
                return false;
            }

            OpenBrowser_Url(sb.ToString());
            return true;
        }

        /// <summary>
        /// 一括設定の対象デバイスとエラーIDを取得
        /// </summary>
        public void ErrCorrectionDeviceListData(int indexID, bool selectOnly, ref int errID, ref List<int> targetIDList)
        {
            // errID is reset first, so every early return and every branch that matches nothing
            // reports 0; targetIDList is only appended to and never cleared, so IDs accumulate if
            // the same list is passed again.
            errID = 0;

            // An unknown indexID returns with errID 0 and leaves targetIDList untouched.
            if (!DevDataDic.ContainsKey(indexID))
            {
                return;
            }
            DevSettingData devData = DevDataDic[indexID];

            // ログイン中で選択デバイスもしくはすべてを対象とする
            if (devData.UserAuthState == 1
                && devData.DeviceError != 1
                )
            {
                // Branch order sets priority: a logged-in device without error 1 is handled here
                // with errID 4 even if it has another nonzero error, while a logged-in device with
                // error 1 falls through to the error branch.
                if (selectOnly)
                {
                    targetIDList.Add(indexID);
                }
                else
                {
                    // With selectOnly false, every device whose UserAuthState is 1 is added
                    // whatever its DeviceError, in the order DevDataDic enumerates its keys.
                    foreach (int key in DevDataDic.Keys)
                    {
                        DevSettingData devSetting = DevDataDic[key];
                        if (devSetting.UserAuthState == 1)
                        {
                            targetIDList.Add(key);
                        }
                    }
                }
                errID = 4;
            }

            // エラーのあるデバイス判定
            else if (devData.DeviceError != 0)
            {
                if (selectOnly)
                {
                    targetIDList.Add(indexID);
                }
                else
                {
                    // Only devices sharing the selected device's error code are gathered, e.g. a
                    // selected device with error 3 pulls in every device whose DeviceError is 3.
                    int currDeviceError = devData.DeviceError;
                    foreach (int key in DevDataDic.Keys)
                    {
                        DevSettingData devSetting = DevDataDic[key];
                        if (devSetting.DeviceError == currDeviceError)
                        {
                            targetIDList.Add(key);
                        }
                    }
                }

                // Error codes map to errIDs as 1 to 1, 2 to 3, 3 to 2, 4 to 5, 5 to 6 and 6 to 7;
                // a nonzero code outside 1 to 6 still adds targets but leaves errID at 0.
                switch (devData.DeviceError)
                {
                    case 1:
                        errID = 1;
                        break;
                    case 2:
                        errID = 3;
                        break;
                    case 3:
                        errID = 2;
                        break;
                    case 4:
                        errID = 5;
                        break;
                    case 5:
                        errID = 6;
                        break;
                    case 6:
                        errID = 7;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                object changeMember = null;
                // Reached only when the device is not logged in and has DeviceError 0; a positive
                // value of this item selects errID 8, and the (int) cast unboxes, so a non-null
                // stored value has to be a boxed int.
                devData.GetItemValue(DevSettingData.DeviceProperty.TARGET_CAMERA_ORDER_LASTSTATUS_ERROR_ETC_ERR, ref changeMember);

                if (changeMember != null && (int)changeMember > 0)
                {
                    if (selectOnly)
                    {
                        targetIDList.Add(indexID);
                    }
                    else
                    {
                        // Here every device with a positive value of the same item becomes a
                        // target, even one that is logged in or has a device error.
                        foreach (int key in DevDataDic.Keys)
                        {
                            DevSettingData devSetting = DevDataDic[key];
                            object otherMember = null;

                            devSetting.GetItemValue(DevSettingData.DeviceProperty.TARGET_CAMERA_ORDER_LASTSTATUS_ERROR_ETC_ERR, ref otherMember);

                            if (otherMember != null && (int)otherMember > 0)
                            {
                                targetIDList.Add(key);
                            }
                        }
                    }
                    errID = 8;
                }
            }
        }

        /// <summary>
        /// カメラ設定画面のネットワークデバイス選択コンボボックスの内容を取得(192.168.0.1/24形式)
        /// </summary>
        public string GetNicIPSubString()
        {
            return string.Format("{0}/{1}", ConvertIp.ToString(_itemValue.MyIPAddr), ConvertIp.ToPrefix(_itemValue.MySubnet));
        }

        /// <summary>
        /// PingのデフォルトIPを取得
        /// </summary>
        public string GetNidIpString()
        {
            // Same address as GetNicIPSubString, without the slash and prefix part.
            return ConvertIp.ToString(_itemValue.MyIPAddr);
        }

        /// <summary>
        /// ログインユーザー登録画面の内容を取得
        /// </summary>
        public List<ViewItemData> GetItemData_EntryLoginUserView(Visibility btnLoginVisible)
        {
            List<ViewItemData> list = new List<ViewItemData>();

            // Unset nullable options show as false; IDs 9 and 10 are also cases in
            // SetSaveOptionInfo, so the same items can be sent back there to be stored.
            ViewItemData item = new ViewItemData
            {
                ItemID = 9,
                Value = _optionData.VersionUpCheck ?? false
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10,
                Value = _optionData.SendAnonData ?? false
            };
            list.Add(item);

            // ItemID 11 carries the caller's visibility as given; neither setter in this class has
            // a case that reads it back.
            item = new ViewItemData
            {
                ItemID = 11,
                Value = btnLoginVisible
            };
            list.Add(item);

            return list;
        }

        /// <summary>
        /// ログインユーザー登録画面から送られてきた設定値を保存
        /// </summary>
        public void SetItemData_EntryLoginUserView(List<ViewItemData> List)
        {
            // Only IDs 7 (user name, a string) and 8 (password, a SecureString) are read, each
            // encoded with EncodeUserPass before it is kept; other IDs are ignored, and if neither
            // is present nothing is saved.
            bool isChanged = false;

            foreach (ViewItemData dataItem in List)
            {
                switch (dataItem.ItemID)
                {
                    case 7:
                        _authData.TORVEZA.User = _authMgr.EncodeUserPass((string)dataItem.Value);
                        isChanged = true;
                        break;
                    case 8:
                        // The SecureString is turned into a plain string only to be encoded
                        // straight away.
                        _authData.TORVEZA.Password = _authMgr.EncodeUserPass(SecureStringEx.ConvertToString((SecureString)dataItem.Value));
                        isChanged = true;
                        break;
                }
            }

            if (isChanged)
            {
                // SetPassWord runs before SaveAuthData because it reloads _authData from the file,
                // which replaces these in-memory values; it gets the new encoded values as
                // arguments and writes them back, so the save that follows stores them.
                SetPassWord(_authData.TORVEZA.Password, _authData.TORVEZA.User);
                SaveAuthData();
            }
        }

        /// <summary>
        /// パスワード変更を基本設定へ反映
        /// </summary>
        private void SetPassWord(string newPassWord, string newName)
        {
            // newPassWord and newName arrive encoded. Load replaces _authData with the file
            // contents, so oldPassWord below is the stored password, not the one just entered.
            BasicSettingModel basicSetting = null;

            if (_authData.Load(SharedInstance.AppDataPath))
            {
                string oldPassWord = _authMgr.DecodeUserPass(_authData.TORVEZA.Password);
                basicSetting = BasicSettingModel.GetSetting();
                // The basic setting is updated only when GetSetting returns one and its tool_pass
                // equals the old plain password; otherwise only the in-memory values are set at
                // the end.
                if (basicSetting != null && oldPassWord.Equals(basicSetting.tool_pass))
                {
                    Utility.OpenProgressWindow(11150092, string.Empty);
                    basicSetting.password_changed = true;
                    // tool_pass_new gets plain text, decoded from the encoded new password.
                    basicSetting.tool_pass_new = _authMgr.DecodeUserPass(newPassWord);

                    try
                    {
                        // UpdateUserPwd waits for the update to finish, so the progress window
                        // closes afterward and a server exception reaches this catch.
                        UpdateUserPwd(basicSetting);
                    }
                    catch (ServerException)
                    {
                    }

                    // Runs whether UpdateUserPwd returned normally or threw a ServerException, so
                    // the progress window opened above is closed in both cases.
                    Utility.CloseProgressWindow();
                    SharedInstance.AppLog.Write(LogLevel.OPERATION, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "基本設定更新", "処理結果", "OK", "");
                }
            }

            // Written after the reload so the new encoded values replace what Load brought back;
            // this also runs when Load fails or the basic setting was not touched.
            _authData.TORVEZA.User = newName;
            _authData.TORVEZA.Password = newPassWord;
        }

        /// <summary>
        /// 基本設定の更新
        /// </summary>
        private void UpdateUserPwd(BasicSettingModel basicMode)
        {
            // UpdateSetting runs on the thread pool while the calling thread blocks on
            // GetAwaiter().GetResult(), which rethrows a task exception as itself rather than
            // wrapped in an AggregateException.
            System.Threading.Tasks.Task<int> task = Task.Run(() => BasicSettingModel.UpdateSetting(basicMode));

            int result = task.GetAwaiter().GetResult();
            // A negative result is only logged as a communication error and Utility is not
            // updated; zero or more passes tool_id and the new plain password to
            // Utility.UpdateBasicSetting.
            if (result < 0)
            {
                SharedInstance.AppLog.Write(LogLevel.OPERATION, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "基本設定更新", "通信エラー", result.ToString(), "");
            }
            else
            {
                Utility.UpdateBasicSetting(basicMode.tool_id, basicMode.tool_pass_new);
            }
        }

        /// <summary>
        /// 初回画面の内容を取得
        /// </summary>
        public List<ViewItemData> GetItemData_FirstView(Visibility btnVisible)
        {
            // Item order is the wireless flag (10020, false when unset), NIC MAC address, action
            // mode, menu list, the caller's button visibility (10021), FirstDetect,
            // NoDispFirstView (10023) and IsHttpOnly from _itemValue (10309).
            List<ViewItemData> list = new List<ViewItemData>();

            ViewItemData item = new ViewItemData
            {
                ItemID = 10020,
                Value = _optionData.Wireless ?? false
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10019,
                Value = _optionData.NicMacAddr
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10017,
                Value = _optionData.ActionMode
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10016,
                Value = _optionData.MenuUsedList
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10021,
                Value = btnVisible
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10022,
                Value = _optionData.FirstDetect
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10023,
                Value = _optionData.NoDispFirstView
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10309,
                Value = _itemValue.IsHttpOnly
            };
            list.Add(item);

            return list;
        }

        /// <summary>
        /// 初回画面から送られてきた設定値を保存データへ更新
        /// </summary>
        public void SetItemData_FirstView(List<ViewItemData> itemDataList)
        {
            // 特に処理することはない
        }

        /// <summary>
        /// 起動時のユーザ認証情報の取得
        /// ・ユーザー認証データにユーザ名もしくはパスワードが未設定
        /// ・ユーザー認証データをクラス以降から自動取得に失敗、認証失敗
        /// なら false
        /// </summary>
        public bool IsAuthenticate()
        {
            // Delegates entirely to _authMgr, adding nothing to its result.
            return _authMgr.IsAuthenticate();
        }

        /// <summary>
        /// 起動時のユーザ認証情報の取得
        /// </summary>
        public bool IsExistsLoad_AuthData()
        {
            // Returns true only when the auth file exists and loads, the singleton holds both a
            // login user and a login password, and those pass CheckAuthentication; any exception
            // along the way also yields false.
            try
            {
                if (!_authData.ExistFile(SharedInstance.AppDataPath))
                {
                    return false;
                }

                if (_authData.Load(SharedInstance.AppDataPath))
                {
                    // The encoded stored values go to _authMgr unchanged; GetAuthPass later
                    // decodes ToolPass from here.
                    _authMgr.ToolUser = _authData.TORVEZA.User;
                    _authMgr.ToolPass = _authData.TORVEZA.Password;

                    // ログイン情報がない場合はエラー
                    if (string.IsNullOrEmpty(SingletonHelper.Instance.LoginUser) ||
                        string.IsNullOrEmpty(SingletonHelper.Instance.LoginPwd))
                    {
                        return false;
                    }

                    // 平文に戻した認証パスワードで認証を行う
                    bool isAuthenticate = _authMgr.CheckAuthentication(
                        _authMgr.DecodeUserPass(SingletonHelper.Instance.LoginUser),
                        _authMgr.DecodeUserPass(SingletonHelper.Instance.LoginPwd));
                    // The check uses the login values held by SingletonHelper, decoded to plain
                    // text, not the user and password just read from the file.
                    if (!isAuthenticate)
                    {
                        return false;
                    }

                    // On success the singleton gets the stored password as plain text.
                    SingletonHelper.Instance.LoginPassWord = _authMgr.DecodeUserPass(_authData.TORVEZA.Password);

                    return true;
                }

                // Reached only when the file exists but fails to load; it is deleted so a later
                // call returns false at the existence check instead of trying to load it again.
                _authData.DeleteFile(SharedInstance.AppDataPath);

                return false;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// ユーザー認証データの保存
        /// </summary>
        public void SaveAuthData()
        {
            // After saving, the singleton's plain password is refreshed from the saved encoded
            // value, so it tracks every save.
            _authData.Save(SharedInstance.AppDataPath);
            SingletonHelper.Instance.LoginPassWord = _authMgr.DecodeUserPass(_authData.TORVEZA.Password);
        }

        /// <summary>
        /// 暗号化されているパスワードを復号化し返却
        /// </summary>
        public string GetAuthPass()
        {
            // Decodes whatever _authMgr.ToolPass holds, which IsExistsLoad_AuthData sets from the
            // auth file.
            return _authMgr.DecodeUserPass(_authMgr.ToolPass);
        }

        /// <summary>
        /// オプション_設定情報_通信状態を取得
        /// </summary>
        public List<ViewItemData> GetItemData_OputinTransInfoData()
        {
            List<ViewItemData> list = new List<ViewItemData>();

            // MaxParallel (10032) comes from _itemValue and has no case in SetSaveOptionInfo, so
            // it is shown but never saved; each other ID in this list has a matching case there.
            ViewItemData item = new ViewItemData
            {
                ItemID = 10032,
                Value = _itemValue.MaxParallel
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10033,
                Value = _optionData.ParallelCnt
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10034,
                Value = _optionData.DetectTime
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10035,
                Value = _optionData.PingCheck
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10036,
                Value = _optionData.Wireless ?? false
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10037,
                Value = _optionData.NicNumber
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10039,
                Value = _optionData.NicMacAddr
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10040,
                Value = _optionData.FirmUpWithLog ?? false
            };
            list.Add(item);


            return list;
        }

        /// <summary>
        /// オプション_設定情報_エクスポートパスを取得
        /// </summary>
        public List<ViewItemData> GetItemData_OputinSavePathData()
        {
            List<ViewItemData> list = new List<ViewItemData>();

            // SetSaveOptionInfo stores 10041 back into OutputDirPath.
            ViewItemData item = new ViewItemData
            {
                ItemID = 10041,
                Value = _optionData.OutputDirPath
            };
            list.Add(item);

            return list;
        }

        /// <summary>
        /// オプション_設定情報_一般を取得
        /// </summary>
        public List<ViewItemData> GetItemData_OputinGeneralData()
        {
            List<ViewItemData> list = new List<ViewItemData>();

            // Unset options fall back here to CoopBrowser 0, FontSizeType 1 and ThemeColor 0,
            // while Language is passed as stored; all four IDs have cases in SetSaveOptionInfo.
            ViewItemData item = new ViewItemData
            {
                ItemID = 10028,
                Value = _optionData.Language
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10029,
                Value = _optionData.CoopBrowser ?? 0
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10030,
                Value = _optionData.FontSizeType ?? 1
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10031,
                Value = _optionData.ThemeColor ?? 0
            };
            list.Add(item);

            return list;
        }

        /// <summary>
        /// オプション_設定情報_セキュリティ
        /// </summary>
        public List<ViewItemData> GetItemData_OputinSecureData()
        {
            List<ViewItemData> list = new List<ViewItemData>();

            // Both values round-trip through cases 10043 and 10044 of SetSaveOptionInfo.
            ViewItemData item = new ViewItemData
            {
                ItemID = 10043,
                Value = _optionData.CertificateValid
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10044,
                Value = _optionData.CertificateValidTime
            };
            list.Add(item);

            return list;
        }

        /// <summary>
        /// オプション_ツールのバージョン情報を取得
        /// </summary>
        public List<ViewItemData> GetItemData_OputinVersionInfoData()
        {
            List<ViewItemData> list = new List<ViewItemData>();

            // Both values come from _itemValue and are only displayed; no setter in this class
            // stores them.
            ViewItemData item = new ViewItemData
            {
                ItemID = 10111,
                Value = _itemValue.ToolVer_New
            };
            list.Add(item);

            item = new ViewItemData
            {
                ItemID = 10112,
                Value = _itemValue.ToolDownloadURL
            };
            list.Add(item);

            return list;
        }

        /// <summary>
        /// オプション_設定情報_通信状態の保存のみ(オプションを閉じれば、mainviewで設定した内容は反映)
        /// </summary>
        public void SetSaveOptionInfo(List<ViewItemData> itemDataList)
        {
            // The flags are cleared first, so after the call they mark only changes made by this
            // list; OptionChange_NavigationMenu is cleared and no case below sets it.
            OptionChange_Language = false;
            OptionChange_ThemeColor = false;
            OptionChange_NavigationMenu = false;
            OptionChange_SelNic = false;
            OptionChange_FontSize = false;

            foreach (ViewItemData dataItem in itemDataList)
            {
                // 区分値の切り分け
                int itemID = dataItem.ItemID;

                // Some IDs write the same field: 9 and 10014 both set VersionUpCheck, 10 and 10015
                // SendAnonData, 10018 and 10037 NicNumber, so the later item wins. Unknown IDs are
                // skipped, and a Value whose boxed type differs from its cast throws
                // InvalidCastException before anything is saved.
                switch (itemID)
                {
                    case 9:
                        _optionData.VersionUpCheck = (bool)dataItem.Value;
                        break;
                    case 10:
                        _optionData.SendAnonData = (bool)dataItem.Value;
                        break;
                    case 10014:
                        _optionData.VersionUpCheck = (bool)dataItem.Value;
                        break;
                    case 10015:
                        _optionData.SendAnonData = (bool)dataItem.Value;
                        break;
                    case 10017:
                        _optionData.ActionMode = (int)dataItem.Value;
                        break;
                    case 10016:
                        _optionData.MenuUsedList = (List<MenuUsedOneData>)dataItem.Value;
                        break;
                    case 10018:
                        _optionData.NicNumber = (int)dataItem.Value;
                        break;
                    case 10019:
                        _optionData.NicMacAddr = (string)dataItem.Value;
                        break;
                    case 10022:
                        _optionData.FirstDetect = (bool)dataItem.Value;
                        break;
                    case 10021:
                        _optionData.NoDispFirstView = (bool)dataItem.Value;
                        break;
                    case 10033:
                        _optionData.ParallelCnt = (int)dataItem.Value;
                        break;
                    case 10034:
                        _optionData.DetectTime = (int)dataItem.Value;
                        break;
                    case 10035:
                        _optionData.PingCheck = (bool)dataItem.Value;
                        break;
                    case 10036:
                        _optionData.Wireless = (bool)dataItem.Value;
                        break;
                    case 10037:
                        _optionData.NicNumber = (int)dataItem.Value;
                        break;
                    case 10038:
                        // Each comparison runs before the assignment, so a flag is raised only
                        // when the incoming value differs from the stored one.
                        if (_optionData.SelIpAddr != (string)dataItem.Value)
                        {
                            OptionChange_SelNic = true;
                        }
                        _optionData.SelIpAddr = (string)dataItem.Value;

                        break;
                    case 10039:
                        if (_optionData.NicMacAddr != (string)dataItem.Value)
                        {
                            OptionChange_SelNic = true;
                        }
                        _optionData.NicMacAddr = (string)dataItem.Value;
                        break;
                    case 10040:
                        _optionData.FirmUpWithLog = (bool)dataItem.Value;
                        break;
                    case 10041:
                        _optionData.OutputDirPath = (string)dataItem.Value;
                        break;
                    case 10028:
                        if (_optionData.Language != (int)dataItem.Value)
                        {
                            OptionChange_Language = true;
                        }
                        _optionData.Language = (int)dataItem.Value;
                        break;
                    case 10029:
                        _optionData.CoopBrowser = (int)dataItem.Value;
                        break;
                    case 10030:
                        // FontSizeType is nullable, so when it is unset any value counts as a
                        // change: null compared with 1 is unequal and the flag is raised, even
                        // though the getter showed 1.
                        if (_optionData.FontSizeType != (int)dataItem.Value)
                        {
                            OptionChange_FontSize = true;
                        }
                        _optionData.FontSizeType = (int)dataItem.Value;
                        break;
                    case 10031:
                        if (_optionData.ThemeColor != (int)dataItem.Value)
                        {
                            OptionChange_ThemeColor = true;
                        }
                        _optionData.ThemeColor = (int)dataItem.Value;
                        break;
                    case 10240:
                        _optionData.UseContent = (bool)dataItem.Value;
                        break;
                    case 10268:
                        _optionData.CamSetNextDraw = (bool)dataItem.Value;
                        break;
                    case 10043:
                        _optionData.CertificateValid = (bool)dataItem.Value;
                        break;

                    case 10044:
                        _optionData.CertificateValidTime = (bool)dataItem.Value;
                        break;

                    default:
                        break;
                }
            }
            // The file is saved once after the loop, even when the list is empty or nothing
            // changed, and its contents are then written to the system log as text.
            _optionData.Save(SharedInstance.AppDataPath);

            // ログ出力
            string wkStr = _optionData.ConvertToString();
            SharedInstance.AppLog.Write(LogLevel.SYSTEM, "オプションファイル内容出力", System.Environment.NewLine + wkStr, "", "", "", "", "");
        }
    }
}
