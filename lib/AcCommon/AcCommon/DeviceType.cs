namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 登録機器種別 (t_machines.machine_type, ThumbnailSettingModel.DeviceTypeValue): Encoder 0 (the
    /// service reads machine_type "0" as a camera), Recorder 1 (HttpHelper MACHINE_TYPE_RECORDER).
    /// Not the same numbering as SystemAdmin.DeviceType (REC 0, CAM 1).
    /// </summary>
    public enum DeviceType
    {
        Encoder = 0,
        Recorder = 1,
    }
}
