/*
 * Builds the top and bottom lists of menu items that the side menu binds to. Each constructor
 * registers the new instance in SideMenuCommand.sideMenuViewModel and builds both lists at once.
 * Styles come from the held ResourceDictionary while the items are created, and commands and
 * visibility flags come from SideMenuCommand's statics. RefreshSideMenuButton repeats the build
 * after a flag changes.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using IXVEVO.SideMenuModule.Models;
using IXVEVO.SideMenuModule.Enums;
using System.Security.Authentication;
using IXVEVO.OmenShareCommonLib;
using Aurora.Properties;

namespace IXVEVO.SideMenuModule.ViewModels
{
    /// <summary>
    /// ViewModel
    /// </summary>
    public class SideMenuViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// 属性变更通知
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// SideMenu Top按钮集合
        /// </summary>
        private ObservableCollection<IMenuItem> _sideMenuTopButtonCollection;
        public ObservableCollection<IMenuItem> SideMenuTopButtonCollection
        {
            get { return this._sideMenuTopButtonCollection; }
            set { this._sideMenuTopButtonCollection = value; }
        }

        /// <summary>
        /// Public and reassignable; items take their styles from it only while being built, so a
        /// dictionary changed later reaches the menu only after a rebuild.
        /// </summary>
        public ResourceDictionary _resourceDictionary;

        /// <summary>
        /// SideMenu Bottom按钮集合
        /// </summary>
        private ObservableCollection<IMenuItem> _sideMenuBottomButtonCollection;
        public ObservableCollection<IMenuItem> SideMenuBottomButtonCollection
        {
            get { return this._sideMenuBottomButtonCollection; }
            set { this._sideMenuBottomButtonCollection = value; }
        }

        /// <summary>
        /// Without the caller's resource dictionary, the buttons get no style of their own.
        /// </summary>
        public SideMenuViewModel()
        {
            _resourceDictionary = new ResourceDictionary();
            SideMenuCommand.sideMenuViewModel = this;
            SideMenuTopButtonCollection = GetSideMenuTopButtonCollection();
            SideMenuBottomButtonCollection = GetSideMenuBottomButtonCollection();
        }

        public SideMenuViewModel(ResourceDictionary resourceDictionary)
        {
            // The empty dictionary made here is replaced on the next line; if the argument is
            // null, _resourceDictionary ends up null and the style lookup throws
            // NullReferenceException while building the bottom list.
            _resourceDictionary = new ResourceDictionary();
            _resourceDictionary = resourceDictionary;//赋值侧边栏使用的字典

            // Registered before the lists are built, so from here on a flag change rebuilds this
            // instance rather than an earlier one.
            SideMenuCommand.sideMenuViewModel = this;
            SideMenuTopButtonCollection = GetSideMenuTopButtonCollection();
            SideMenuBottomButtonCollection = GetSideMenuBottomButtonCollection();
        }

        /// <summary>
        /// 刷新菜单栏按钮
        /// </summary>
        public void RefreshSideMenuButton()
        {
            // Clearing empties the collections the view is bound to. The new lists are then
            // announced, so the bound view takes them up.
            SideMenuTopButtonCollection.Clear();
            SideMenuBottomButtonCollection.Clear();
            // New collections replace the cleared ones rather than being refilled, so every item
            // is recreated and rereads its flag and style.
            SideMenuTopButtonCollection = GetSideMenuTopButtonCollection();
            SideMenuBottomButtonCollection = GetSideMenuBottomButtonCollection();
            OnPropertyChanged(nameof(SideMenuTopButtonCollection));
            OnPropertyChanged(nameof(SideMenuBottomButtonCollection));
        }

        private ObservableCollection<IMenuItem> GetSideMenuTopButtonCollection()
        {
            //SideMenuTop集合
            ObservableCollection<IMenuItem> topButtonCollection = new ObservableCollection<IMenuItem>();
            // The top list holds exactly one MenuItem with every property at its default: null
            // names and style, false flags and no command.
            MenuItem menuItem = new IXVEVO.SideMenuModule.Models.MenuItem();
            topButtonCollection.Add(menuItem);
            return topButtonCollection;
        }

        private ObservableCollection<IMenuItem> GetSideMenuBottomButtonCollection()
        {
            //SideMenuBottom集合
            ObservableCollection<IMenuItem> bottomButtonCollection = new ObservableCollection<IMenuItem>();
            MenuItem menuItem = new IXVEVO.SideMenuModule.Models.MenuItem();

            // Bottom_Help
            menuItem = new IXVEVO.SideMenuModule.Models.MenuItem() { MenuName = ButtonType.Help.ToString(), MenuData = Aurora.Properties.Resources.Text_Help, MenuCommand = SideMenuCommand.HelpButtonClickCommand, MenuStyle = this._resourceDictionary["SideMenuButtonStyle_Help"] as Style, MenuVisibility = SideMenuCommand.HelpButtonisSupport };
            bottomButtonCollection.Add(menuItem);

            //Bottom_About
            string appversion = "";
            appversion = OmenShareCommonLib.Utility.GetVersion("AD2F1837.ZLumen").ToString();
            // The GetVersion result for a fixed identifier string becomes the About item's
            // MenuData, in place of a localized label.
            menuItem = new IXVEVO.SideMenuModule.Models.MenuItem() { MenuName = ButtonType.About.ToString(), MenuData = appversion, MenuCommand = SideMenuCommand.AboutButtonClickCommand, MenuStyle = this._resourceDictionary["SideMenuButtonStyle_About"] as Style, MenuVisibility = SideMenuCommand.AboutButtonisSupport };
            bottomButtonCollection.Add(menuItem);

            // The order is Help, then About; Home, Privacy and Feedback items are not built here,
            // whatever their flags.
            return bottomButtonCollection;
        }
    }
}
