/*
 * Turns an Action into an ICommand that buttons can bind to. An optional predicate decides whether
 * the command is enabled, and WPF's CommandManager decides when that is asked again.
 */
using System;
using System.Windows.Input;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// コマンド (ボタン等から呼ぶ処理)
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        /// <param name="execute">実行する処理</param>
        /// <param name="canExecute">実行可否 (null：常に可)</param>
        public DelegateCommand(Action execute, Func<bool> canExecute = null)
        {
            // Rejecting null here means Execute can call the action without checking it.
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        /// <summary>実行可否の再評価 (WPF asks again whenever input changes)</summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always enabled.
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }
}
