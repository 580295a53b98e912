using System.Data;
using System.Reflection;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 管理コンソール　メインロジッククラス: the device jobs of the thumbnail settings page and its command bar.
    /// </summary>
    public partial class MainController
    {
        #region 機器

        /// <summary>
        /// 機器一覧 (サムネイル設定ページとコマンドバー) のイベント
        /// </summary>
        private void DeviceEventProcess(AdminConsoleEventArgs args)
        {
            switch (args.EventID)
            {
                case (int)AdminConsoleEvent.Filter:
                    RefreshDeviceList();
                    break;
                case (int)AdminConsoleEvent.DeviceDetection:
                    StartDeviceDetection();
                    break;
                case (int)AdminConsoleEvent.UpdateJpeg:
                case (int)AdminConsoleEvent.Notificate:
                    _homeVM.GetDeviceData(false, true, true);
                    break;
                case (int)Define.EventList.Execute_Browser:
                    // 選択行の機器ページ (the row's Index column is the device's key in DevDataDic)
                    DataTable table = _thumbnailSettingsVM.DeviceDataTable;
                    int row = _thumbnailSettingsVM.RowSelectedIndex;
                    if (table != null && row >= 0 && row < table.DefaultView.Count)
                    {
                        _mainModel.OpenBrowser((int)table.DefaultView[row][Define.DataGridColumnName.Index]);
                    }
                    break;
                default:
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, GetType().Name, "", MethodBase.GetCurrentMethod().Name, "未処理イベント", args.EventID.ToString());
                    break;
            }
        }


        /// <summary>
        /// 機器一覧の更新: t_machines with each device's notify state, into the thumbnail settings grid.
        /// </summary>
        private async void RefreshDeviceList()
        {
            await _mainModel.GetDeviceListFromDB();
            _thumbnailSettingsVM.SetItemData(_mainModel.GetDeviceListData());
        }

        /// <summary>
        /// 機器検出 (選択中のネットワークカード): the results are merged into the device list and saved.
        /// </summary>
        private void StartDeviceDetection()
        {
            DeviceDetectModel detectModel = _mainModel.MakeDeviceDetect();
            detectModel.DeviceDetectionCompleted += async (s, e) =>
            {
                _mainModel.SetDetectData(detectModel.DetectDeviceList, false);
                await _mainModel.SetTmpToOfficialDetect(null);
                RefreshDeviceList();
            };
            detectModel.ProcessStart();
        }

        #endregion
    }
}
