/*
 * Scales a Prism dialog's content to match the main window's scale. When the control loads, it
 * walks up its logical parents to find the element that sits directly in a DialogWindow. It reads
 * the main window's WindowScale by reflection and sets it as that element's LayoutTransform. It
 * then toggles the dialog window's Topmost to bring it forward.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Prism.Services.Dialogs;

namespace IXVEVO.UnifiedLogin.DPI
{
    public class ScaledDialog : UserControl
    {
        private FrameworkElement _dialogElement;

        public ScaledDialog()
        {
           
            Loaded += ScaledDialog_Loaded;
        }

        /// <summary>
        /// Returns the cached _dialogElement without walking. Otherwise the first element whose
        /// Parent is a DialogWindow is kept while the walk runs on to the top of the chain, and
        /// null is returned when there is no such element.
        /// </summary>
        private FrameworkElement GetFrameWindow()
        {
            FrameworkElement frameWindow = _dialogElement;

            if (frameWindow == null)
            {
                object o = this;
                while (o != null)
                {
                    if (o is FrameworkElement fe)
                    {
                        if ((frameWindow == null) && fe.Parent != null && fe.Parent is DialogWindow)
                        {
                            frameWindow = fe;
                        }
                        else
                        {
                            o = fe.Parent;
                        }
                    }
                    else
                    {
                        break;
                    }

                }
            }

            return frameWindow;
        }

        /// <summary>
        /// Follows a dot-separated property path such as "WindowScale" or "A.B" by reflection;
        /// returns null when an intermediate value is null or a part is not found as a public
        /// property.
        /// </summary>
        private Object GetPropertyValue(Object obj, String name)
        {
            foreach (var part in name.Split(new char[] { '.' }))
            {
                if (obj == null) { return null; }

                var info = obj.GetType().GetProperty(part);
                if (info == null) { return null; }

                obj = info.GetValue(obj, null);
            }
            return obj;
        }

        private void SetScaleFromMainWindow()
        {
            if (_dialogElement != null)
            {
                Window mainWindow = Application.Current.MainWindow;

                try
                {
                    // The scale is copied only from a main window whose type name is exactly
                    // MainWindow. A missing property makes the cast throw, and that is
                    // swallowed.
                    if (mainWindow != null && mainWindow.GetType().Name.Equals("MainWindow"))
                    {
                        double scale = (double)GetPropertyValue(mainWindow, "WindowScale");
                        // A zero scale, as before the main window has computed one, leaves the
                        // dialog unscaled.
                        if (scale > 0)
                        {
                            _dialogElement.SetValue(LayoutTransformProperty, new ScaleTransform(scale, scale));
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void ScaledDialog_Loaded(object sender, RoutedEventArgs e)
        {
            _dialogElement = GetFrameWindow();
            SetScaleFromMainWindow();

            if (_dialogElement!=null && _dialogElement.Parent != null)
            {
                // The cast holds because GetFrameWindow only returns elements whose Parent is a
                // DialogWindow.
                var window = (DialogWindow)_dialogElement.Parent;
                // Setting Topmost and clearing it again raises the dialog above other windows
                // without leaving it always on top.
                window.Topmost = true;
                window.Topmost = false;
            }
        }
    }
}
