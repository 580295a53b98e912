namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 機器種別 (DevType / DevSettingData.ModelType): int constants, since the callers compare them
    /// with those int fields (MainModel.ProgressMessages.cs, CertificateMngModel). The one definition of Recorder 0 and
    /// Camera 1: DevType, GeneralDefine.ModelType, DevSettingData.ModelTypeIndex, SystemAdmin.DeviceType,
    /// SystemAdmin.eSaDeviceKinds and TargetDeviceInfo.DEVICE_TYPE_CAMERA take their values from here.
    /// Not static, so TargetDeviceInfo.eDeviceType can carry the same constants.
    /// </summary>
    public class eDeviceType
    {
        /// <summary>レコーダー (デコーダーを含む)</summary>
        public const int Recorder = 0;

        /// <summary>カメラ</summary>
        public const int Camera = 1;

        protected eDeviceType()
        {
        }
    }
}
