using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using MobileNotification.Model;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 管理コンソール　メインロジッククラス: the device jobs of the thumbnail settings page and its command bar.
    /// </summary>
    public partial class MainController
    {
        #region 機器

        /// <summary>語句ID: IP範囲検索画面のタイトル (IP範囲検出)</summary>
        private const int WORD_TITLE_IP_RANGE = (int)DefineWord.WID_COM_IP_SEARCH;

        /// <summary>語句ID: 手動登録画面のタイトル (機器登録, the command bar's tip)</summary>
        private const int WORD_TITLE_MANUAL_ADD = (int)WordNoConst.ID_COMMAND_BAR_DEVICE_ADD;

        /// <summary>語句ID: ユーザー管理画面のタイトル (the command bar's tip)</summary>
        private const int WORD_TITLE_USER_MNG = (int)WordNoConst.ID_COMMAND_BAR_USER_MANAGEMENT;

        /// <summary>語句ID: スナップショット画面のタイトル (静止画, the update drop-down's entry)</summary>
        private const int WORD_TITLE_SNAPSHOTS = 13210001;

        /// <summary>
        /// 機器一覧 (サムネイル設定ページとコマンドバー) のイベント
        /// </summary>
        private void DeviceEventProcess(AdminConsoleEventArgs args)
        {
            switch (args.EventID)
            {
                case (int)AdminConsoleEvent.Filter:
                    _thumbnailSettingsVM.FilterSet = _mainModel.FilterMgr.MakeFilterSetting(_commandBarVM.FilterColId, _commandBarVM.FilterString ?? string.Empty);
                    break;
                case (int)AdminConsoleEvent.DeviceDetection:
                    StartDeviceDetection();
                    break;
                case (int)AdminConsoleEvent.IPRange:
                    if (InputIPRange())
                    {
                        StartIPRangeSearch();
                    }
                    break;
                case (int)AdminConsoleEvent.DeviceAdd:
                    // 手動追加: the template and the address range entered in the manual-add window
                    if (InputManualAdd())
                    {
                        _mainModel.ManualAddDevice();
                        ShowDeviceGrid();
                    }
                    break;
                case (int)AdminConsoleEvent.UpdateDevData:
                    StartProcess(_mainModel.MakeSetDataRequestModel(CheckedDevices(false), _cancelTokenSrc, false), _mainModel.SetDataConvert);
                    break;
                case (int)AdminConsoleEvent.UserMng:
                    // ユーザー管理: the checked devices, those without credentials too, get the credentials entered
                    List<TargetDeviceInfo> userDevList = CheckedDevices(false, false);
                    if (InputAdminUser(userDevList))
                    {
                        StartProcess(_mainModel.MakeUserAuthConfigModel(_mainModel.MakeTargetDeviceList(false, false, true), _cancelTokenSrc), _mainModel.PostProcessUserAuth);
                    }
                    break;
                case (int)AdminConsoleEvent.DeleteData:
                    DeleteCheckedDevices();
                    break;
                case (int)AdminConsoleEvent.UpdateJpeg:
                    UpdateSnapshots();
                    break;
                case (int)AdminConsoleEvent.Notificate:
                    OpenNotices();
                    break;
                case (int)Define.EventList.Execute_Browser:
                    // 選択行の機器ページ (the row's Index column is the device's key in DevDataDic)
                    int index = SelectedIndex();
                    if (index >= 0)
                    {
                        _mainModel.OpenBrowser(index);
                    }
                    break;
                case (int)Define.EventList.ErrModifySelect:
                    FixErrorDevices(true);
                    break;
                case (int)Define.EventList.ErrModifyAll:
                    FixErrorDevices(false);
                    break;
                case (int)Define.EventList.DataTableUpdateFromView:
                case (int)Define.EventList.ChkBoxToSelect:
                case 1025:
                    // 1025: the device list's checked count changed (DeviceListViewModel)
                    ReflectChecks(false);
                    break;
                case (int)Define.EventList.WriteCommand:
                    StartProcess(_mainModel.MakeSendCameraCGIModel(CheckedDevices(true), _cancelTokenSrc), null);
                    break;
                default:
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, GetType().Name, "", MethodBase.GetCurrentMethod().Name, "未処理イベント", args.EventID.ToString());
                    break;
            }
        }

        /// <summary>
        /// 機器一覧の読み込み (once, at start): t_machines with each device's notify state, into the thumbnail
        /// settings grid; the command bar's filter then lists the grid's columns.
        /// </summary>
        private async Task LoadDeviceList()
        {
            await _mainModel.GetDeviceListFromDB();
            ShowDeviceGrid();
            _commandBarVM.FilterColItems = _mainModel.FilterMgr.MakeFilterItemList();
        }

        /// <summary>
        /// 機器一覧の表示 (DevDataDic as it is)
        /// </summary>
        private void ShowDeviceGrid()
        {
            _thumbnailSettingsVM.SetItemData(_mainModel.GetDeviceListData());
        }

        /// <summary>
        /// 機器検出 (選択中のネットワークカード): the results are merged into the device list (loaded first, so that
        /// known devices are matched) and saved.
        /// </summary>
        private async void StartDeviceDetection()
        {
            await _deviceListLoad;
            DeviceDetectModel detectModel = _mainModel.MakeDeviceDetect();
            detectModel.DeviceDetectionCompleted += async (s, e) =>
            {
                _mainModel.SetDetectData(detectModel.DetectDeviceList, false);
                await _mainModel.SetTmpToOfficialDetect(LogProgress);
                ShowDeviceGrid();
            };
            detectModel.ProcessStart();
        }

        /// <summary>
        /// IP範囲検索の入力: the range window; on OK a valid range is parsed and the items are set.
        /// </summary>
        /// <returns>true：検索する、false：キャンセルまたは範囲の誤り</returns>
        private bool InputIPRange()
        {
            IpAddrRangeSearchViewModel vm = new IpAddrRangeSearchViewModel();
            vm.SetItemData(_mainModel.GetitemData_IpAddrRangeSearchView());
            if (!AcWpfUtility.OpenSimpleWindowView(vm, WORD_TITLE_IP_RANGE, null, MainWindow, _mainModel.ThemeLorD, false, false))
            {
                return false;
            }

            List<ViewItemData> items = vm.GetItemData();
            int ipAddrCnt = 0;
            int result;
            try
            {
                result = _mainModel.MakeTargetIPRange(vm.IpRange.Trim(), ref ipAddrCnt);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                // MakeTargetIPRange parses each octet with int.Parse: text such as "1..2.3" is a format error too.
                result = 2;
            }
            if (result == 1)
            {
                ShowMessage(WORD_TITLE_ERROR, string.Format(SharedInstance.Wording.GetWord(IpAddrRangeSearchViewModel.WORD_IP_RANGE_TOO_MANY), ipAddrCnt),
                            MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            if (result != 0)
            {
                ShowMessage(WORD_TITLE_ERROR, IpAddrRangeSearchViewModel.WORD_IP_FORMAT_ERROR, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            _mainModel.SetItemData_IpAddrRangeSearchView(items);
            return true;
        }

        /// <summary>
        /// 手動登録の入力: the manual-add window; on OK its items are set.
        /// </summary>
        /// <returns>true：登録する、false：キャンセル</returns>
        private bool InputManualAdd()
        {
            ManualAddViewModel vm = new ManualAddViewModel();
            vm.SetItemData(_mainModel.GetItemData_ManualAddView());
            if (!AcWpfUtility.OpenSimpleWindowView(vm, WORD_TITLE_MANUAL_ADD, null, MainWindow, _mainModel.ThemeLorD, false, false))
            {
                return false;
            }
            _mainModel.SetItemData_ManualAddView(vm.GetItemData());
            return true;
        }

        /// <summary>
        /// ユーザー管理の入力: the credentials window for the devices; on OK the camera and recorder credentials
        /// are set and given to them.
        /// </summary>
        /// <returns>true：設定する、false：キャンセル</returns>
        private bool InputAdminUser(List<TargetDeviceInfo> devList)
        {
            AdminInitialSetViewModel vm = new AdminInitialSetViewModel();
            vm.SetItemData(_mainModel.GetItemData_AdminInitialSetView(devList));
            if (!AcWpfUtility.OpenSimpleWindowView(vm, WORD_TITLE_USER_MNG, null, MainWindow, _mainModel.ThemeLorD, false, false))
            {
                return false;
            }
            _mainModel.SetItemData_AdminInitialSetView(vm.GetItemData());
            _mainModel.SetAdminUserToData(devList);
            return true;
        }

        /// <summary>
        /// IP範囲検索 (the range that InputIPRange set): the results are merged and saved.
        /// </summary>
        private void StartIPRangeSearch()
        {
            IPRangeSearchModel searchModel = _mainModel.MakeIPRangeSearchModel(_mainModel.MakeTargetDeviceListForIPRange(), _cancelTokenSrc);
            searchModel.IPRangeSearchModelIdentify = _mainModel.ModelIdentify;
            searchModel.CallbackPingExecute = LogProgress;
            searchModel.CallbackChangedExecuteState = LogProgress;
            searchModel.IPRangeSearchCompleted = async (s, e) =>
            {
                await _mainModel.SetIPRangeDetectData(searchModel.DetectDeviceList, new System.Collections.Concurrent.ConcurrentQueue<TargetDeviceInfo>(), LogProgress);
                ShowDeviceGrid();
            };
            searchModel.ProcessStart();
        }

        /// <summary>
        /// スナップショット更新: the thumbnail list of the devices is made, each checked device's snapshot goes into
        /// the thumbnail folder, and the snapshots taken are shown when all have ended.
        /// </summary>
        private void UpdateSnapshots()
        {
            _mainModel.GetItemData_ThumbnailView();
            List<ThumbnailDataClass> snapshots = new List<ThumbnailDataClass>();
            ThumbnailModel model = _mainModel.MakeThumbnailModel(CheckedDevices(false), _cancelTokenSrc);
            model.ProcessCompleted += (s, e) => ShowSnapshots(snapshots);
            StartProcess(model, devInfo =>
            {
                List<ThumbnailDataClass> taken = _mainModel.SetCameraJpeg(devInfo);
                lock (snapshots)
                {
                    snapshots.AddRange(taken);
                }
            });
        }

        /// <summary>
        /// スナップショットの表示: one window with each snapshot's title, image and time.
        /// </summary>
        private void ShowSnapshots(List<ThumbnailDataClass> snapshots)
        {
            WrapPanel panel = new WrapPanel();
            foreach (ThumbnailDataClass snapshot in snapshots)
            {
                StackPanel tile = new StackPanel { Width = 320, Margin = new Thickness(10) };
                tile.Children.Add(new TextBlock { Text = snapshot.Title });
                tile.Children.Add(_mainModel.ReadJpegFile(snapshot) ?? snapshot.Img);
                tile.Children.Add(new TextBlock { Text = snapshot.ImgGetTimeStr });
                panel.Children.Add(tile);
            }
            new Window
            {
                Title = SharedInstance.Wording.GetWord(WORD_TITLE_SNAPSHOTS),
                Content = new ScrollViewer { Content = panel },
                Width = 720,
                Height = 540,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
            }.Show();
        }

        /// <summary>
        /// 機器処理の開始: each device's state goes to the log and, when given, to the model's
        /// per-device step; the grid is shown again when all have ended.
        /// </summary>
        private void StartProcess(ProcessBaseModel model, Action<TargetDeviceInfo> eachDone)
        {
            model.CallbackChangedExecuteState = devInfo =>
            {
                LogProgress(devInfo);
                if (eachDone != null && devInfo.DeviceState == SystemAdmin.eProgressDeviceStates.Success)
                {
                    eachDone(devInfo);
                }
            };
            model.ProcessCompleted += (s, e) => ShowDeviceGrid();
            model.ProcessStart();
        }

        /// <summary>
        /// 進捗のログ (GetProgressMessage)
        /// </summary>
        private void LogProgress(TargetDeviceInfo devInfo)
        {
            int isStateOk = 0;
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, GetType().Name, devInfo.IpAddress?.ToString(), "進捗", _mainModel.GetProgressMessage(devInfo, ref isStateOk));
        }

        /// <summary>
        /// チェック状態の反映 (grid → DevDataDic and the model's displayed id list)
        /// </summary>
        private bool ReflectChecks(bool updateNotice)
        {
            return _mainModel.ReflectDevListStatus(_thumbnailSettingsVM.DeviceDataTable, _commandBarVM.FilterString ?? string.Empty,
                                                   _thumbnailSettingsVM.FilteringUniqueIdList ?? new List<int>(), updateNotice);
        }

        /// <summary>
        /// チェックされた機器 (with the grid's notify/thumbnail flags when updateNotice; without the devices that
        /// have no credentials when isNoUserCheck)
        /// </summary>
        private List<TargetDeviceInfo> CheckedDevices(bool updateNotice, bool isNoUserCheck = true)
        {
            ReflectChecks(updateNotice);
            return _mainModel.MakeTargetDeviceList(false, isNoUserCheck, true);
        }

        /// <summary>
        /// 選択行の機器 Index (-1: none)
        /// </summary>
        private int SelectedIndex()
        {
            DataTable table = _thumbnailSettingsVM.DeviceDataTable;
            int row = _thumbnailSettingsVM.RowSelectedIndex;
            if (table == null || row < 0 || row >= table.DefaultView.Count)
            {
                return -1;
            }
            return (int)table.DefaultView[row][Define.DataGridColumnName.Index];
        }

        /// <summary>
        /// エラー機器の修正 (選択行 or すべて): the devices in error are authenticated again.
        /// </summary>
        private void FixErrorDevices(bool selectOnly)
        {
            List<int> targetIDList = new List<int>();
            int errID = 0;
            List<int> indexes = selectOnly ? new List<int> { SelectedIndex() } : new List<int>(_mainModel.DevDataDic.Keys);
            foreach (int index in indexes)
            {
                _mainModel.ErrCorrectionDeviceListData(index, selectOnly, ref errID, ref targetIDList);
            }
            if (targetIDList.Count > 0)
            {
                StartProcess(_mainModel.MakeUserAuthConfigModel(_mainModel.MakeTargetDeviceList(targetIDList), _cancelTokenSrc), _mainModel.PostProcessUserAuth);
            }
        }

        /// <summary>
        /// チェックされた機器の削除 (the list and t_machines: every checked device, those without credentials or with a
        /// shared IP too)
        /// </summary>
        private void DeleteCheckedDevices()
        {
            ReflectChecks(false);
            foreach (TargetDeviceInfo devInfo in _mainModel.MakeTargetDeviceList(false, false, false))
            {
                ThumbnailSettingModel.DeleteDevice(devInfo.IpAddress.ToString(), devInfo.HttpPort.ToString());
            }
            _mainModel.DeleteDeviceData();
            ShowDeviceGrid();
        }

        #endregion
    }
}
