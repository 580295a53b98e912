namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 機器種別 (TargetDeviceInfo.DevType, cast to int): Recorder 0, Camera 1 as everywhere in the code.
    /// </summary>
    public enum DevType
    {
        Recorder = eDeviceType.Recorder,
        Camera = eDeviceType.Camera,
    }
}
