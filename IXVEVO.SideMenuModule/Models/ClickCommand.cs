/*
 * A command that can always execute, and whose Execute reports clicks through CanExecuteChanged
 * rather than through a dedicated event.
 */
using System;
using System.Windows.Input;

namespace IXVEVO.SideMenuModule.Models
{
    public class ClickCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            //执行前验证
            return true;
        }

        public void Execute(object parameter)
        {
            // Handlers must cast the EventArgs to ClickEventArgs to read the parameter; with no
            // subscriber the click is dropped.
            ClickEventArgs clickEventArgs = new ClickEventArgs();
            clickEventArgs.Data = parameter;
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, clickEventArgs);
        }
    }

    public class ClickEventArgs : System.EventArgs
    {
        public Object Data;
    }
}
