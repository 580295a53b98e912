/*
 * Applies the light or dark colour scheme to the whole WPF application and builds the device-list
 * data the main screen shows. ChangeTheme writes brushes into Application.Current.Resources and
 * then hands the base theme to both MaterialDesign and MahApps. GetDeviceListFromDB reads stored
 * machine rows on a worker thread, turns each one into a DevSettingData entry in DevDataDic and
 * registers its host with the IP duplicate manager. The GetDeviceListData variants then read
 * DevDataDic, so they should run after that task has completed. Each variant passes a fixed list
 * of display item IDs to DGDataManager and replaces FilterMgr with a filter built from the
 * resulting columns.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using System.Windows;
using System.Windows.Media;
using MaterialDesignThemes.Wpf;
using MaterialDesignThemes;
using MobileNotification.Model;
using System.Data;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using static Lorvolin.Bus.AdminConsole.AcCommon.SystemAdmin;
using static Lorvolin.Bus.AdminConsole.AcSettingCtrl.DevSettingData;
using MobileNotification;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// Main画面のModel
    /// </summary>
    public partial class MainModel
    {
        /// <summary>
        /// Themeの切り替え
        /// </summary>
        /// <param name="themeColor"></param>
        public void ChangeTheme(int themeColor)
        {
            // ThemeLorD is cleared first and then set again in both branches, so it is never left
            // null when Theme.Create runs. The blue default below is also the light-theme primary
            // colour.
            ThemeLorD = null;
            string isDarkThemeBase = string.Empty;
            Color primaryColor = (Color)ColorConverter.ConvertFromString("#0141C0");

            // Only the value 1 selects the dark scheme. Every other value, including 0, negative
            // numbers or any unknown code, falls through to the light scheme.
            if (themeColor == 1)
            {
                ThemeLorD = Theme.Dark;
                isDarkThemeBase = "BaseDark";

                primaryColor = (Color)ColorConverter.ConvertFromString("#4FC3F7");

                // Each resource key gets a new SolidColorBrush instance. Elements that use these
                // keys through DynamicResource pick up the replacement brush. Lookups already
                // resolved through StaticResource keep the brush they found earlier.
                Application.Current.Resources["TitleForeGroundBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
                Application.Current.Resources["WindowTitleColorBrush"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#4FC3F7"));

                Application.Current.Resources["CardBaseBrush"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#303030"));
                Application.Current.Resources["CardBackground"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#424242"));

                Application.Current.Resources["SelectionBackGroundBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#757575"));

                Application.Current.Resources["ForeColorBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Application.Current.Resources["MainContentBackcolorBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#303030"));
                Application.Current.Resources["SubContentBackcolorBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#151515"));
                Application.Current.Resources["NavigationBarBackcolerBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#151515"));
                Application.Current.Resources["NaviSelectForeGroundBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#4FC3F7"));
                Application.Current.Resources["NaviHoverBackgroundBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#646464"));

                Application.Current.Resources["IconColorBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Application.Current.Resources["IconColorBase2"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));

                // The flyout colours run opposite to the main scheme. The dark theme gets a light
                // flyout (#EEEEEE with black text), and the light branch gets a black flyout with
                // white text.
                Application.Current.Resources["FlyoutBackGroundBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#EEEEEE"));
                Application.Current.Resources["FlyoutItemBackGroudBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#CDCDCD"));
                Application.Current.Resources["FlyoutForeGroudBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
                Application.Current.Resources["FlyoutButtonBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0141C0"));

                Application.Current.Resources["ValidateErrWordBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#CF6679"));

                Application.Current.Resources["HintTextForeGroundBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ACACAC"));
                Application.Current.Resources["HintTextForeGroundDisable"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7D7D7D"));

                Application.Current.Resources["OptionBackColorBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#212121"));

                // Color.FromRgb(79, 195, 247) is the same colour as #4FC3F7 (0x4F = 79, 0xC3 =
                // 195, 0xF7 = 247). The progress arrow therefore keeps the same light blue in both
                // themes.
                SolidColorBrush progressArrowBrush = new SolidColorBrush(Color.FromRgb(79, 195, 247));
                // ProgressArrowStroke and ProgressArrowFillB share one brush object, while
                // ProgressArrowFillA gets its own instance of the same colour. Changing the shared
                // brush would change both keys together.
                Application.Current.Resources["ProgressArrowStroke"] = progressArrowBrush;
                Application.Current.Resources["ProgressArrowFillB"] = progressArrowBrush;
                Application.Current.Resources["ProgressArrowFillA"] = new SolidColorBrush(Color.FromRgb(79, 195, 247));
                Application.Current.Resources["ArrowBrush"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#4FC3F7"));
            }
            else
            {
                ThemeLorD = Theme.Light;
                isDarkThemeBase = "BaseLight";
                primaryColor = (Color)ColorConverter.ConvertFromString("#0141C0");

                // The light branch sets the same resource keys as the dark branch. Any key added
                // to one branch must also be added here, or it keeps the colour from the last dark
                // switch.
                Application.Current.Resources["TitleForeGroundBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Application.Current.Resources["WindowTitleColorBrush"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0141C0"));

                Application.Current.Resources["CardBaseBrush"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Application.Current.Resources["CardBackground"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));

                Application.Current.Resources["SelectionBackGroundBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#DEDEDE"));

                Application.Current.Resources["ForeColorBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
                Application.Current.Resources["MainContentBackcolorBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FAFAFA"));
                Application.Current.Resources["SubContentBackcolorBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#DADEE5"));
                Application.Current.Resources["NavigationBarBackcolerBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F5F5F5"));
                Application.Current.Resources["NaviSelectForeGroundBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0141C0"));
                Application.Current.Resources["NaviHoverBackgroundBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#c1e2ee"));

                Application.Current.Resources["IconColorBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#424242"));
                Application.Current.Resources["IconColorBase2"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));

                Application.Current.Resources["FlyoutBackGroundBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
                Application.Current.Resources["FlyoutItemBackGroudBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#323232"));
                Application.Current.Resources["FlyoutForeGroudBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Application.Current.Resources["FlyoutButtonBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#4FC3F7"));

                Application.Current.Resources["ValidateErrWordBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F44336"));

                Application.Current.Resources["HintTextForeGroundBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#939393"));
                Application.Current.Resources["HintTextForeGroundDisable"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C3C3C3"));

                Application.Current.Resources["OptionBackColorBase"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E6E6E6"));

                // These lines match the dark branch exactly. Only ArrowBrush below differs between
                // the two themes.
                SolidColorBrush progressArrowBrush = new SolidColorBrush(Color.FromRgb(79, 195, 247));
                Application.Current.Resources["ProgressArrowStroke"] = progressArrowBrush;
                Application.Current.Resources["ProgressArrowFillB"] = progressArrowBrush;
                Application.Current.Resources["ProgressArrowFillA"] = new SolidColorBrush(Color.FromRgb(79, 195, 247));
                Application.Current.Resources["ArrowBrush"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0141C0"));
            }

            // The same colour is passed as both primary and secondary colour to MaterialDesign's
            // Theme.Create. The accent therefore always matches the primary colour chosen above.
            var theme = Theme.Create(ThemeLorD, primaryColor, primaryColor);
            PaletteHelper helper = new PaletteHelper();
            helper.SetTheme(theme);

            // MahApps gets its base theme by name: "BaseDark" or "BaseLight", set in the branch
            // above. The MaterialDesign palette and the MahApps theme are updated separately, so
            // both calls are needed for the windows to change fully.
            MahApps.Metro.ThemeManager.ChangeAppTheme(Application.Current, isDarkThemeBase);
        }

        /// <summary>
        /// Device保持Dataからプロパティを作成
        /// </summary>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<int> GetDeviceListFromDB()
        {
            // The database read and the HTTP query made for each row run on a thread-pool thread
            // through Task.Run. The awaited value is 1 when the loop finishes, including when the
            // table is null or has no rows, and -1 when any exception escapes.
            int result = await System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    // The table is null-checked before use. A null result is not treated as an
                    // error: nothing is added and the method still returns 1.
                    DataTable dt = MachineModel.GetDataFromDB();
                    if (dt != null)
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            DevSettingData objItem = null;
                            // mType and mNo start at -1 and are filled by reference from the
                            // converted model name. If DevSettingDataInstanceCreate returns null
                            // for the resulting pair, the row is skipped without registering an
                            // index or IP.
                            int mType = -1;
                            int mNo = -1;
                            // The (string) casts on row columns here and below throw
                            // InvalidCastException on a DBNull value. That exception ends the
                            // whole load through the catch with -1.
                            string model = this._objDeviceModel.ChangeModelName((string)row["machine_model"]);
                            DeviceInfoBasic.ChangeModelNo(model, ref mType, ref mNo);
                            objItem = this.DevSettingDataInstanceCreate(mType, mNo, "");
                            if (objItem != null)
                            {
                                objItem.SetItemValue(DevSettingData.DeviceProperty.MODEL_NAME, model);

                                objItem.SetItemValue(DevSettingData.DeviceProperty.COMMUNICATION_APP_STATE, 
                                    true);

                                objItem.SetItemValue(DevSettingData.DeviceProperty.IP_ADDRESS, 
                                    (string)row["machine_host"]);
                                objItem.SetItemValue(DevSettingData.DeviceProperty.PORT_NO, 
                                    (string)row["machine_port"]);
                                objItem.SetItemValue(DevSettingData.DeviceProperty.UserName, 
                                    (string)row["machine_user"]);
                                objItem.SetItemValue(DevSettingData.DeviceProperty.USER_PASSWORD, 
                                    (string)row["machine_password"]);
                                // machine_mac is read with ToString() rather than a (string) cast,
                                // so a DBNull in this column does not throw the way the other
                                // columns would.
                                objItem.SetItemValue(DevSettingData.DeviceProperty.MAC_ADDAR, 
                                    row["machine_mac"].ToString());
                                // The authentication state is set to 3 and HTTPS is set off here
                                // for every loaded device. SetDevDataState then runs on the entry
                                // after those two fields have been set.
                                objItem.UserAuthState = 3;
                                objItem.HttpsState = false;
                                SetDevDataState(objItem);

                                if (DeviceInfoBasic.IsModelCameraValueCam((SystemAdmin.ModelCamera)mNo) || mType == 0)
                                {
                                    //全部CAM or レコーダーの場合はフラグをクリアしておく
                                    objItem.SetItemValue(DevSettingData.DeviceProperty.IMAGE_MODE, 0);
                                    // Writing the same value as both the current and the before
                                    // value, and then clearing the change flag, leaves IMAGE_MODE
                                    // at 0 with no pending edit recorded for it. The same
                                    // three-step pattern is used for the recorder defaults below.
                                    objItem.SetItemBeforeValue(DevSettingData.DeviceProperty.IMAGE_MODE, 0);
                                    objItem.ClearValueChangeFlag(DevSettingData.DeviceProperty.IMAGE_MODE);
                                }

                                // mType 0 is the recorder case, the same one the comment above
                                // groups with the all-camera models. Within it, only models that
                                // pass the NX recorder or decoder check get the viewer IP, stereo
                                // camera IP and door wiring defaults.
                                if (mType == 0)
                                {
                                    if (DeviceInfoBasic.IsModelRecorderNx((SystemAdmin.ModelRecorder)mNo)
                                        || DeviceInfoBasic.IsModelDecoder((SystemAdmin.ModelRecorder)mNo))
                                    {
                                        //ビューワーIP
                                        objItem.SetItemValue(DevSettingData.DeviceProperty.VIEWER_IP, "0.0.0.0");
                                        objItem.SetItemBeforeValue(DevSettingData.DeviceProperty.VIEWER_IP, "0.0.0.0");
                                        objItem.ClearValueChangeFlag(DevSettingData.DeviceProperty.VIEWER_IP);

                                        //ステレオカメラ
                                        objItem.SetItemValue(DevSettingData.DeviceProperty.PT_STEREO_CAM_IP, "0.0.0.0");
                                        objItem.SetItemBeforeValue(DevSettingData.DeviceProperty.PT_STEREO_CAM_IP, "0.0.0.0");
                                        objItem.ClearValueChangeFlag(DevSettingData.DeviceProperty.PT_STEREO_CAM_IP);

                                        //昇降機ドア配線方法
                                        objItem.SetItemValue(DevSettingData.DeviceProperty.ELE_DOOR_LINE_METHOD, 1);
                                        objItem.SetItemBeforeValue(DevSettingData.DeviceProperty.ELE_DOOR_LINE_METHOD, 1);
                                        objItem.ClearValueChangeFlag(DevSettingData.DeviceProperty.ELE_DOOR_LINE_METHOD);
                                    }
                                }
                                // A new inner index is taken for every created entry. The same
                                // number is stored in INNER_INDEX, used as the IP duplicate
                                // manager's key and used as the DevDataDic key, which keeps the
                                // three linked.
                                int newIndex = this.GetMaxNextIndex(false);
                                objItem.SetItemValueFlag(DevSettingData.DeviceProperty.INNER_INDEX, newIndex);

                                // The host is registered with the duplicate manager before the
                                // HTTP query and before the DevDataDic insert. If a later step in
                                // this row throws, the IP stays registered but no entry is added.
                                this._ipDuplicateMgr.AddIPData((string)row["machine_host"], newIndex);
                                //遠方監視・通報ON/OFFを取得
                                int notificationSetting = HttpHelper.GetNoticeAlarmOnOff(
                                    (Convert.ToInt32(row["machine_ssl"]) == 1) ? true : false, 
                                    (string)row["machine_host"], (string)row["machine_port"],
                                    (string)row["machine_user"], (string)row["machine_password"]) 
                                    == true ? 1 : 0;

                                objItem.SetItemValue(DevSettingData.DeviceProperty.REMOTE_NOTIFICATION, notificationSetting);
                                // The current value and the _ORG copy both receive the value read
                                // from the device, so the two start out equal for every loaded
                                // entry.
                                objItem.SetItemValue(DevSettingData.DeviceProperty.REMOTE_NOTIFICATION_ORG, notificationSetting);

                                // The backup notification setting does not come from the device.
                                // It is always initialised to 1, and its _ORG copy is given the
                                // same value.
                                int notificationInitSetting = 1;
                                objItem.SetItemValue(DevSettingData.DeviceProperty.REMOTE_NOTIFICATION_BUP, notificationInitSetting);
                                objItem.SetItemValue(DevSettingData.DeviceProperty.REMOTE_NOTIFICATION_BUP_ORG, notificationInitSetting);

                                //DevData生成
                                this.DevDataDic.Add(newIndex, objItem);
                            }
                        }
                    }

                    return 1;
                }
                catch (Exception ex)
                {
                    // The exception is discarded and only -1 reaches the caller. Rows processed
                    // before the failure remain in DevDataDic and in the IP duplicate manager.
                    return -1;
                }
            });

            return result;
        }

        /// <summary>
        /// [ﾈｯﾄﾜｰｸ - 遠隔監視・通報情報の設定] Disp用データリスト
        /// </summary>
        /// <returns>リスト</returns>
        public List<ViewItemData> GetDeviceListData(bool getErrItem = false)
        {
            //表示項目ID
            List<int> idList = new List<int>();
            // These display item IDs are passed to MakeDgData in exactly this order. The three
            // list methods that follow each build their own ID sequence in the same way.
            idList.Add(333);
            idList.Add(334);
            idList.Add(366);
            idList.Add(337);
            idList.Add(338);
            idList.Add(370);
            idList.Add(339);
            idList.Add(368);
            idList.Add(342);
            idList.Add(378);
            idList.Add(343);
            idList.Add(359);
            idList.Add(376);
            idList.Add(360);
            //HTTPでも表示
            idList.Add(GetColIDHTTP());
            idList.Add(355);

            //値取得
            List<ViewItemData> dgItemList = new List<ViewItemData>();
            DGDataManager dgManager = new DGDataManager();
            // MakeDgData fills dgItemList by reference from every entry in DevDataDic. getErrItem
            // is passed straight through to it.
            dgManager.MakeDgData(this._objItemWordCtrl, idList, this.DevDataDic, ref dgItemList, getErrItem);

            //フィルター用
            List<DataGridCustomColumnData> dgColumnList = new List<DataGridCustomColumnData>();
            dgManager.MakeColumnList(ref dgColumnList, null);
            // FilterMgr is replaced on every call, so it always describes the columns of whichever
            // list method ran most recently. Its columns come from MakeColumnList, called on the
            // same dgManager after MakeDgData.
            this.FilterMgr = new FilterManager(dgColumnList);

            return dgItemList;
        }

        /// <summary>
        /// [ﾈｯﾄﾜｰｸ - IP設定情報の設定] Disp用データリスト
        /// </summary>
        /// <returns>リスト</returns>
        public List<ViewItemData> GetDeviceListData_IPSetting(bool getErrItem = false)
        {
            //表示項目ID
            List<int> idList = new List<int>();
            idList.Add(333);
            idList.Add(334);
            idList.Add(366);
            idList.Add(370);
            idList.Add(339);
            idList.Add(368);
            idList.Add(342);
            idList.Add(378);
            // This ID list differs from the remote notification list. It drops 337, 338 and 376,
            // and adds 341, 364, 345, 347, 348, 349 and 362, with the HTTP column placed before
            // 348.
            idList.Add(341);
            idList.Add(343);
            idList.Add(359);
            idList.Add(360);
            idList.Add(364);
            idList.Add(345);
            idList.Add(347);
            //HTTPでも表示
            idList.Add(GetColIDHTTP());
            idList.Add(348);
            idList.Add(349);
            idList.Add(362);

            //値取得
            List<ViewItemData> dgItemList = new List<ViewItemData>();
            DGDataManager dgManager = new DGDataManager();
            dgManager.MakeDgData(this._objItemWordCtrl, idList, this.DevDataDic, ref dgItemList, getErrItem);

            //フィルター用
            List<DataGridCustomColumnData> dgColumnList = new List<DataGridCustomColumnData>();
            dgManager.MakeColumnList(ref dgColumnList, null);
            this.FilterMgr = new FilterManager(dgColumnList);

            return dgItemList;
        }

        /// <summary>
        /// [ﾈｯﾄﾜｰｸ - ﾌｧｰﾑ更新元情報の設定] Disp用データリスト
        /// </summary>
        /// <returns>リスト</returns>
        public List<ViewItemData> GetDeviceListData_FirmVerup(bool getErrItem = false)
        {
            //表示項目ID
            List<int> idList = new List<int>();
            idList.Add(333);
            idList.Add(334);
            idList.Add(366);
            idList.Add(370);
            idList.Add(339);
            idList.Add(368);
            idList.Add(342);
            idList.Add(378);
            idList.Add(343);
            idList.Add(359);
            idList.Add(376);
            idList.Add(360);
            // This list matches the remote notification list except that 337 and 338 are left out
            // and 361 is added just before the HTTP column.
            idList.Add(361);
            //HTTPでも表示
            idList.Add(GetColIDHTTP());
            idList.Add(355);

            //値取得
            List<ViewItemData> dgItemList = new List<ViewItemData>();
            DGDataManager dgManager = new DGDataManager();
            dgManager.MakeDgData(this._objItemWordCtrl, idList, this.DevDataDic, ref dgItemList, getErrItem);

            //フィルター用
            List<DataGridCustomColumnData> dgColumnList = new List<DataGridCustomColumnData>();
            dgManager.MakeColumnList(ref dgColumnList, null);
            this.FilterMgr = new FilterManager(dgColumnList);

            return dgItemList;
        }

        /// <summary>
        /// [外部アプリ - XXXXXX実行] Disp用データリスト
        /// </summary>
        /// <param name="getErrItem"></param>
        /// <returns></returns>
        public List<ViewItemData> GetDeviceListData_ExtApp(int naviMenuID, bool getErrItem = false, bool getSupportCam = false)
        {
            //表示項目ID
            List<int> idList = new List<int>();
            // Only the basic columns are fixed here. The other columns in this list come from the
            // extension apps passed to MakeDgData and MakeColumnList.
            idList.Add(333);
            idList.Add(334);
            idList.Add(366);
            idList.Add(370);
            idList.Add(339);
            idList.Add(368);
            idList.Add(342);

            //拡張アプリ情報
            List<ExtAppSupportData> extAppDataList = new List<ExtAppSupportData>();

            // An extension app is kept only if IsAddToSupportAppList accepts it for this menu ID,
            // the current destination and the current language.
            foreach (KeyValuePair<int, ExtAppSupportData> extApp in this._extAppData.GetInfoList())
            {
                if (IsAddToSupportAppList(extApp.Value, naviMenuID) == true)
                {
                    extAppDataList.Add(extApp.Value);
                }
            }

            //接続可能カメラ対象なら
            Dictionary<int, DevSettingData> devDataDic;
            // With getSupportCam set, a new dictionary is built that holds only the entries
            // passing all four checks below. The keys are kept unchanged, so the indexes still
            // match DevDataDic.
            if (getSupportCam == true)
            {
                devDataDic = new Dictionary<int, DevSettingData>();

                foreach (int key in this.DevDataDic.Keys)
                {
                    DevSettingData data = this.DevDataDic[key];
                    //カメラのみ
                    if (data.ModelType == 1)
                    {
                        //Stereoは対象外
                        if (data.ModelNo != 145)
                        {
                            //全部CAMは対象外
                            if (DeviceInfoBasic.IsModelCameraValueCam((SystemAdmin.ModelCamera)data.ModelNo) == false)
                            {
                                //Uniphier S2以降
                                if (DeviceInfoBasic.IsModelUniphierS2((SystemAdmin.ModelCamera)data.ModelNo) == true)
                                {
                                    devDataDic.Add(key, data);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Without filtering, the method uses the DevDataDic object itself rather than a
                // copy.
                devDataDic = this.DevDataDic;
            }

            //値取得
            List<ViewItemData> dgItemList = new List<ViewItemData>();
            DGDataManager dgManager = new DGDataManager();
            // The extension app list and the menu ID are passed along with the device data. The
            // argument before them is null.
            dgManager.MakeDgData(this._objItemWordCtrl, idList, devDataDic, ref dgItemList, getErrItem, null, extAppDataList, naviMenuID);

            //フィルター用
            List<DataGridCustomColumnData> dgColumnList = new List<DataGridCustomColumnData>();
            dgManager.MakeColumnList(ref dgColumnList, null);
            // The column list is built in two passes on the same list. The standard columns are
            // added first, and the columns for the selected extension apps are appended to them.
            dgManager.MakeColumnList(ref dgColumnList, extAppDataList, naviMenuID);
            this.FilterMgr = new FilterManager(dgColumnList);

            return dgItemList;
        }

        /// <summary>
        /// 拡張アプリが対象拡張アプリリストへ追加できるか判定する
        /// </summary>
        /// <param name="appData"></param>
        /// <param name="naviMenuID"></param>
        /// <returns></returns>
        private bool IsAddToSupportAppList(ExtAppSupportData appData, int naviMenuID)
        {
            //サポートしているか
            switch (naviMenuID)
            {
                // Only menu IDs 16 to 20 are tied to a function flag. Any other ID skips this
                // check entirely and goes on to the destination and language checks.
                case 16:
                    if (appData.FuncInstallUpdate == false)
                    {
                        return false;
                    }
                    break;
                case 17:
                    if (appData.FuncKeyMake == false)
                    {
                        return false;
                    }
                    break;
                case 18:
                    if (appData.FuncKeyInstall == false)
                    {
                        return false;
                    }
                    break;
                case 19:
                    if (appData.FuncConfig == false)
                    {
                        return false;
                    }
                    break;
                case 20:
                    if (appData.FuncUnInstall == false)
                    {
                        return false;
                    }
                    break;
            }

            // The destination check compares only J, P and G. Any other destination type leaves
            // the app accepted at this stage.
            switch (SharedInstance.CountryDestinationType)
            {
                case SystemAdmin.CountryDestinationTypes.J:
                    if (appData.DestJ == false)
                    {
                        return false;
                    }

                    break;
                case SystemAdmin.CountryDestinationTypes.P:
                    if (appData.DestP == false)
                    {
                        return false;
                    }
                    break;
                case SystemAdmin.CountryDestinationTypes.G:
                    if (appData.DestG == false)
                    {
                        return false;
                    }
                    break;
            }

            // The language codes map as follows: 0 JP, 1 EN, 2 FR, 3 IT, 4 DE, 5 ES, 6 RU, 7 CH
            // and 9 PR. A code with no case here, such as 8, passes without any language check.
            // For example, menu 17 with language 1 rejects an app whose FuncKeyMake is true but
            // whose LangEN is false.
            switch (this.OptionData.Language)
            {
                case 0:
                    if (appData.LangJP == false)
                    {
                        return false;
                    }
                    break;
                case 1:
                    if (appData.LangEN == false)
                    {
                        return false;
                    }
                    break;
                case 7:
                    if (appData.LangCH == false)
                    {
                        return false;
                    }
                    break;
                case 3:
                    if (appData.LangIT == false)
                    {
                        return false;
                    }
                    break;
                case 2:
                    if (appData.LangFR == false)
                    {
                        return false;
                    }
                    break;
                case 4:
                    if (appData.LangDE == false)
                    {
                        return false;
                    }
                    break;
                case 5:
                    if (appData.LangES == false)
                    {
                        return false;
                    }
                    break;
                case 6:
                    if (appData.LangRU == false)
                    {
                        return false;
                    }
                    break;
                case 9:
                    if (appData.LangPR == false)
                    {
                        return false;
                    }
                    break;
            }

            // The app is reached here only if none of the three switches rejected it. The checks
            // are independent, so one failing flag in any of them is enough to exclude the app.
            return true;
        }

        /// <summary>
        /// [カメラ処理 - カメラ状態表示] Disp用データリスト
        /// </summary>
        /// <param name="getErrItem"></param>
        /// <returns></returns>
        public List<ViewItemData> GetDeviceListData_CamStatusDisp(bool getErrItem = false)
        {
            //表示項目ID
            List<int> idList = new List<int>();
            idList.Add(333);
            idList.Add(334);
            idList.Add(366);
            idList.Add(370);
            idList.Add(339);
            idList.Add(368);
            idList.Add(342);
            idList.Add(378);
            idList.Add(343);
            idList.Add(359);
            idList.Add(376);
            idList.Add(360);

            // Item 426 is always added. Item 427 is added only when the item values are not
            // HTTP-only, and it goes before the HTTP column and 355.
            idList.Add(426);
            if (!_itemValue.IsHttpOnly)
            {
                idList.Add(427);
            }

            idList.Add(GetColIDHTTP());
            idList.Add(355);

            //値取得
            List<ViewItemData> dgItemList = new List<ViewItemData>();
            DGDataManager dgManager = new DGDataManager();
            // This method reads every entry of DevDataDic. Unlike the extension app variant, it
            // does not filter by camera type.
            dgManager.MakeDgData(this._objItemWordCtrl, idList, this.DevDataDic, ref dgItemList, getErrItem);

            //フィルター用
            List<DataGridCustomColumnData> dgColumnList = new List<DataGridCustomColumnData>();
            dgManager.MakeColumnList(ref dgColumnList, null);
            this.FilterMgr = new FilterManager(dgColumnList);

            return dgItemList;
        }

        /// <summary>
        /// ナビメニューのIDを元にメニュー名称を取得
        /// </summary>
        /// <param name="menuID"></param>
        /// <returns></returns>
        public string GetNaviMenuName(int menuID)
        {
            // The name comes straight from _naviMenuData's word lookup for the given menu ID.
            return _naviMenuData.GetWord(menuID);
        }
    }
}
