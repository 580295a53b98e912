namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 更新動作のコンボボックス定義
    /// </summary>
    public static class DCUpDateCombo
    {
        /// <summary>動作モード (OptionDataClass.ActionMode; 0 is the normal mode). Value chosen here.</summary>
        public enum ActionKind
        {
            DCTransparent = 1,
        }
    }
}
