using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;

namespace IXVEVO.UnifiedLogin.DialogAware
{
    /// <summary>
    /// Dialog aware bindable class
    /// </summary>
    public class DialogAwareBindableBase : BindableBase, IDialogAware
    {
        #region IDialogAware specifics

        /// <summary>
        /// Title of dialog
        /// </summary>
        private string _title = "IDialogAware Placeholder Title";
        /// <summary>
        /// The placeholder shows until a derived view model sets Title. SetProperty raises
        /// PropertyChanged only when the value actually changes. CanCloseDialog returns true unless
        /// overridden.
        /// </summary>
        public virtual string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>
        /// Event to request close of dialog
        /// </summary>
        public virtual event Action<IDialogResult> RequestClose;

        /// <summary>
        /// Can close dialog
        /// </summary>
        /// <returns></returns>
        public virtual bool CanCloseDialog() => true;

        /// <summary>
        /// On dialog closed event
        /// </summary>
        public virtual void OnDialogClosed() { }

        /// <summary>
        /// On dialog opened event
        /// </summary>
        /// <param name="parameters"></param>
        public virtual void OnDialogOpened(IDialogParameters parameters) { }

        #endregion
    }
}
