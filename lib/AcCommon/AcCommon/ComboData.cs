namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// コンボボックスのデータ定義
    /// </summary>
    public static class ComboData
    {
        /// <summary>AWW 更新判定. Values chosen here.</summary>
        public enum AWWJudge
        {
            AWWUpContinueCmp = 1,
            AWWUpElseCmp = 2,
        }
    }
}
