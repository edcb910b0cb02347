/*
 * Wraps an Action as an ICommand whose CanExecute value is fixed at construction; the command
 * parameter is ignored.
 */
using System;
using System.Windows.Input;

namespace TimeMaster.Helpers
{
    /// <summary>
    /// Helps set up Commands for a view model
    /// </summary>
    public class CommandHandler : ICommand
    {
        private Action _action;
        private bool _canExecute;
        public CommandHandler(Action action, bool canExecute)
        {
            _action = action;
            _canExecute = canExecute;
        }
        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        /// <summary>
        /// Never raised here, so bound controls never re-query CanExecute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            _action();
        }
    }
}
