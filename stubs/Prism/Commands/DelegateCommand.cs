// Stand-in for Prism's DelegateCommand and DelegateCommand<T> (Prism.Commands).
using System;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            // Raised on the calling thread. Prism posts this event to the synchronization context
            // that was current when the command was created.
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return InvokeCanExecute(parameter);
        }

        void ICommand.Execute(object parameter)
        {
            InvokeExecute(parameter);
        }

        protected abstract bool InvokeCanExecute(object parameter);

        protected abstract void InvokeExecute(object parameter);
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action _executeMethod;
        private readonly Func<bool> _canExecuteMethod;

        public DelegateCommand(Action executeMethod)
            : this(executeMethod, () => true)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute()
        {
            _executeMethod();
        }

        protected override void InvokeExecute(object parameter)
        {
            Execute();
        }

        protected override bool InvokeCanExecute(object parameter)
        {
            return _canExecuteMethod();
        }
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _executeMethod;

        public DelegateCommand(Action<T> executeMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        public void Execute(T parameter)
        {
            _executeMethod(parameter);
        }

        protected override void InvokeExecute(object parameter)
        {
            Execute(parameter == null ? default : (T)parameter);
        }

        /// <summary>
        /// This always answers true. Prism's DelegateCommand&lt;T&gt; also accepts a canExecute
        /// function and answers with its result.
        /// </summary>
        protected override bool InvokeCanExecute(object parameter)
        {
            return true;
        }
    }
}
