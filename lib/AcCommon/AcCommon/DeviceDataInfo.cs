using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 機器データ情報
    /// </summary>
    public static class DeviceDataInfo
    {
        /// <summary>
        /// 処理結果が成功か (TargetDeviceInfo.Result, made by DeviceCtrl.MakeDllRetCode): the same rule as
        /// DeviceCtrl.IsSuccess, which reads the code it makes.
        /// </summary>
        /// <param name="result">処理結果</param>
        /// <returns>true:成功</returns>
        public static bool IsSuccess(int result)
        {
            return DeviceCtrl.IsSuccess(result);
        }
    }
}
