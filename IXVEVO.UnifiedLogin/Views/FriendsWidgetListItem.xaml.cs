/*
 * Drives one row of the friends widget list, relaying hover on the row and its buttons to view
 * model commands and opening a scaled context menu from the overflow image. Opening the menu fills
 * the element fields and shows pressed artwork and a hover background. Closing it restores the
 * default artwork and, once the pointer has left the row, clears backgrounds and may hide the
 * buttons.
 */
using System.Windows;
using System.Windows.Controls;

using System;
using System.Windows.Input;
using IXVEVO.UnifiedLogin.ViewModels;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using IXVEVO.UnifiedLogin.Properties;

using System.Windows.Threading;
using System.Management;
using ServiceLocator = CommonServiceLocator.ServiceLocator;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for FriendsWidgetListItem.xaml
    /// </summary>
    public partial class FriendsWidgetListItem
    {
        /// <summary>
        /// These element references are filled by OverflowMenu_MouseDown and read by
        /// ContextMenuClosed, so the menu must have been opened through that handler before it
        /// closes.
        /// </summary>
        private Image overflowImage;
        private Grid topGrid;
        private Grid buttonRowGrid;
        private Grid overflowGrid;
        private Grid secondaryButtonGrid;
        private Image secondaryButtonImage;

        public FriendsWidgetListItem()
        {
            InitializeComponent();
            // No behaviours library binds mouse events to commands in XAML. Hovering the row shows
            // its buttons; hovering a button shows its text.
            MenuItemTopGrid.MouseEnter += (sender, e) => ViewModel?.BackgroundColorChangeGainFocusCommand.Execute();
            MenuItemTopGrid.MouseLeave += (sender, e) => ViewModel?.BackgroundColorChangeLostFocusCommand.Execute();
            SecondaryButton.MouseEnter += (sender, e) => ViewModel?.EnterSecondaryButtonCommand.Execute();
            SecondaryButton.MouseLeave += (sender, e) => ViewModel?.LeaveSecondaryButtonCommand.Execute();
            AcceptButton.MouseEnter += (sender, e) => ViewModel?.EnterAddFriendCommand.Execute();
            AcceptButton.MouseLeave += (sender, e) => ViewModel?.LeaveAddFriendCommand.Execute();
        }

        /// <summary>
        /// Null while DataContext is not this view model type, which turns each relayed mouse event
        /// into a no-op.
        /// </summary>
        private FriendsWidgetListItemViewModel ViewModel => DataContext as FriendsWidgetListItemViewModel;

        private void OverflowMenu_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Image s = sender as Image;
            var contextMenu = s.ContextMenu;
            overflowImage = (Image)FindName("OverflowMenuImageContext");
            secondaryButtonImage = (Image)FindName("SecondaryButton");
            overflowGrid = (Grid)FindName("OverflowMenuGrid");
            buttonRowGrid = (Grid)FindName("ButtonRow");
            secondaryButtonGrid = (Grid)FindName("SecondaryButtonGrid");
            topGrid = (Grid)FindName("MenuItemTopGrid");

            overflowImage.Source = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-overflow-menu-pressed.png"));
            topGrid.Background = (SolidColorBrush)(new BrushConverter().ConvertFrom("#3c3c3c"));
            // Keeps the row's hover look while the menu is open.
            ViewModel?.PressedOverflowMenuCommand.Execute();

            s.ContextMenu.IsEnabled = true;
            s.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            contextMenu.PlacementTarget = s;

            // Scaling applies only when the main window's type is named MainWindow; a scale of
            // zero or less leaves the menu unscaled.
            Window oMain = Application.Current.MainWindow;
            if (oMain != null && oMain.GetType().Name.Equals("MainWindow"))
            {
                // The WindowScale value from the window is applied to both axes: a scale of 1.25
                // draws the menu 25% larger in width and height.
                double scale = (double)GetPropertyValue(oMain, "WindowScale");
                if (scale > 0.0)
                {
                    contextMenu.RenderTransform = new System.Windows.Media.ScaleTransform(scale, scale);
                }
            }
            contextMenu.IsOpen = true;
            // Marking the event handled stops the mouse-down from routing on to the row's parents.
            e.Handled = true;
        }

        private void ContextMenuClosed(object sender, RoutedEventArgs e)
        {
            // IsOpenContextMenu is a static flag on the view model type, shared by every list
            // item, and is cleared on each close.
            FriendsWidgetListItemViewModel.IsOpenContextMenu = false;
            overflowImage.Source = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-overflow-menu-default.png"));

            // While the pointer is still over the row, its hover look is left in place.
            if (!topGrid.IsMouseOver)
            {
                topGrid.Background = new SolidColorBrush(Colors.Transparent);
                buttonRowGrid.Background = new SolidColorBrush(Colors.Transparent);


                // Buttons are hidden again only when the secondary button shows the party start
                // icon or the friend's status reads offline; otherwise they stay visible after
                // close.
                if ((secondaryButtonImage.Source != null
                    && secondaryButtonImage.Source.ToString().Contains("icon-start-oasis-party"))
                    || (StatusText.Text != null
                    && StatusText.Text.Equals(Properties.Resources.FriendsStatusOffline)))
                {
                    overflowGrid.Visibility = Visibility.Hidden;
                    secondaryButtonGrid.Visibility = Visibility.Hidden;
                }
            }
        }
        /// <summary>
        /// Follows a dot-separated property path by reflection, one public property per segment,
        /// and returns null once an object or property is missing.
        /// </summary>
        private object GetPropertyValue(object obj, string name)
        {
            foreach (string part in name.Split('.'))
            {
                if (obj == null) { return null; }

                System.Reflection.PropertyInfo info = obj.GetType().GetProperty(part);
                if (info == null) { return null; }

                obj = info.GetValue(obj, null);
            }
            return obj;
        }
    }
}
