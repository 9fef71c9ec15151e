// Stand-in for Prism's dialog service and dialog window (Prism.Services.Dialogs).
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Prism.Ioc;
using Prism.Mvvm;

namespace Prism.Services.Dialogs
{
    /// <summary>
    /// The window that hosts a dialog view; its DataContext is the dialog's view model.
    /// </summary>
    public class DialogWindow : Window
    {
        public DialogWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            SetBinding(TitleProperty, new Binding(nameof(IDialogAware.Title)));
        }

        public IDialogResult Result { get; set; }
    }

    public class DialogService : IDialogService
    {
        private readonly IContainerProvider _containerProvider;

        public DialogService(IContainerProvider containerProvider)
        {
            _containerProvider = containerProvider;
        }

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            var content = _containerProvider.Resolve(typeof(object), name) as FrameworkElement;
            if (content == null)
            {
                throw new InvalidOperationException($"No dialog view is registered under the name '{name}'.");
            }
            if (content.DataContext == null)
            {
                Type viewModelType = ViewModelLocationProvider.GetViewModelType(content.GetType());
                if (viewModelType != null)
                {
                    content.DataContext = _containerProvider.Resolve(viewModelType);
                }
            }
            var viewModel = content.DataContext as IDialogAware;
            if (viewModel == null)
            {
                throw new InvalidOperationException($"The view model of dialog '{name}' must implement IDialogAware.");
            }

            // Prism resolves the dialog window from the container, so an application can replace
            // it, and applies the view's Dialog.WindowStyle. This stub always builds a plain
            // DialogWindow, with the fixed sizing and centring its constructor sets.
            var window = new DialogWindow { Content = content, DataContext = viewModel };
            Window owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
            if (owner != null && owner != window)
            {
                window.Owner = owner;
            }

            Action<IDialogResult> requestClose = result =>
            {
                window.Result = result;
                window.Close();
            };
            window.Closing += (sender, e) =>
            {
                if (!viewModel.CanCloseDialog())
                {
                    e.Cancel = true;
                }
            };
            window.Closed += (sender, e) =>
            {
                viewModel.RequestClose -= requestClose;
                viewModel.OnDialogClosed();
                window.Content = null;
                window.DataContext = null;
                callback?.Invoke(window.Result ?? new DialogResult(ButtonResult.None, new DialogParameters()));
            };
            viewModel.RequestClose += requestClose;

            viewModel.OnDialogOpened(parameters ?? new DialogParameters());
            window.ShowDialog();
        }
    }
}
