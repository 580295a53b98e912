using System;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 管理コンソールの処理中断例外 (a step that cannot go on, e.g. a bad value in an imported settings list)
    /// </summary>
    public class AdminConsoleException : Exception
    {
        public AdminConsoleException()
        {
        }
    }
}
