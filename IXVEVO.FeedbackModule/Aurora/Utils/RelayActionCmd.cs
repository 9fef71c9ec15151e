using System;
using System.Windows.Input;

namespace Aurora.Utils
{
    /// <summary>
    /// A minimal `ICommand` that hands the command parameter to a delegate. The optional guard
    /// takes no parameter, so whether the command can run does not depend on the parameter.
    /// </summary>
    public class RelayActionCmd : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<bool> _canExecute;
        public event EventHandler CanExecuteChanged;

        public RelayActionCmd(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// `execute` is required and a null value is rejected at once. `canExecute` may be null,
        /// and then the command is always enabled.
        /// </summary>
        public RelayActionCmd(Action<object> execute, Func<bool> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }

            this._execute = execute;
            this._canExecute = canExecute;
        }

        /// <summary>
        /// Defines the method to determine if the command can execute.
        /// </summary>
        /// <param name="parameter">Parameter that is passed to a command</param>
        /// <returns>True if no condition is set or the condition is met</returns>
        public bool CanExecute(object parameter)
        {
            // The parameter is ignored. A null guard means the command is always executable.
            return this._canExecute == null || this._canExecute();
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Parameter that is passed to a command</param>
        public void Execute(object parameter)
        {
            this._execute(parameter);
        }

        /// <summary>
        /// `CanExecuteChanged` is not connected to WPF's automatic requery. Bound controls refresh
        /// their enabled state only when this method is called after the guard's inputs change.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null invocation.
            EventHandler handler = this.CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
