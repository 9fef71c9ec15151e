/*
 * A plain data holder for one side-menu entry, built by the view model and bound by the view. Each
 * property is stored in its own backing field with no validation. Only MenuEnabled raises
 * PropertyChanged, so it is the one property whose later changes a binding picks up; the view
 * model sets the rest in object initializers before an item is added to a collection. Beyond the
 * interface, it adds MenuImageMouseOver, MenuObjCommand and MenuGroupName.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using IXVEVO.SideMenuModule.Enums;
using Aurora.Properties;
using IXVEVO.OmenShareCommonLib;

namespace IXVEVO.SideMenuModule.Models
{
    public class MenuItem : IMenuItem, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start at their defaults: null strings and style, and false flags, so an
        /// item made with new MenuItem() has MenuEnabled and MenuVisibility false.
        /// </summary>
        private string _badgeImage;
        private string _menuName;
        private string _homeImage;
        private string _menuImage;
        private string _menuImagePressed;
        private string _menuImageMouseOver;
        private string _menuData;
        private System.Windows.Style _menuStyle;
        private bool _menuEnabled;
        private bool _menuChecked;
        private bool _menuVisibility;
        private bool _newVisibility;
        private bool _isPrime;
        private bool _loginRequired;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the name when this is called from a setter with no argument;
        /// the null-conditional call skips raising the event when nothing is subscribed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// This setter raises no PropertyChanged, so a value assigned after binding is not shown
        /// until the view model rebuilds its items.
        /// </summary>
        public virtual string BadgeImage
        {
            get
            {
                return this._badgeImage;
            }
            set
            {
                this._badgeImage = value;
            }
        }
        
        public virtual string MenuName
        {
            get
            {
                return this._menuName;
            }
            set
            {
                this._menuName = value;
            }
        }

        public virtual string HomeImage
        {
            get
            {
                return this._homeImage;
            }
            set
            {
                this._homeImage = value;
            }
        }

        public virtual string MenuImage
        {
            get
            {
                return this._menuImage;
            }
            set
            {
                this._menuImage = value;
            }
        }

        public virtual string MenuImagePressed
        {
            get
            {
                return this._menuImagePressed;
            }
            set
            {
                this._menuImagePressed = value;
            }
        }

        public virtual string MenuImageMouseOver
        {
            get
            {
                return this._menuImageMouseOver;
            }
            set
            {
                this._menuImageMouseOver = value;
            }
        }

        public virtual string MenuData
        {
            get
            {
                return this._menuData;
            }
            set
            {
                this._menuData = value;
            }
        }

        /// <summary>
        /// Not virtual, unlike most members, so a subclass cannot override it; MenuObjCommand
        /// beside it holds a command of any type and lies outside IMenuItem.
        /// </summary>
        public ClickCommand MenuCommand { get; set; }
        public virtual object MenuObjCommand { get; set; }

        public virtual System.Windows.Style MenuStyle
        {
            get
            {
                return this._menuStyle;
            }
            set
            {
                this._menuStyle = value;
            }
        }

        public virtual bool MenuEnabled
        {
            get
            {
                return this._menuEnabled;
            }
            set
            {
                this._menuEnabled = value;
                // The name is passed explicitly, though CallerMemberName would supply the same
                // string; this notification lets bound controls enable or disable the button in
                // place.
                OnPropertyChanged("MenuEnabled");
            }
        }

        public virtual bool MenuChecked
        {
            get
            {
                return this._menuChecked;
            }
            set
            {
                this._menuChecked = value;
            }
        }

        /// <summary>
        /// Holds a bool, not a Visibility, so a WPF binding to Visibility needs a converter such as
        /// BoolToVisibilityConverter.
        /// </summary>
        public virtual bool MenuVisibility
        {
            get
            {
                return this._menuVisibility;
            }
            set
            {
                this._menuVisibility = value;
            }
        }
        /// <summary>
        /// Auto-properties like this one and MenuAutomationId carry no notification and start as
        /// null.
        /// </summary>
        public virtual string MenuGroupName { get; set; }

        public string MenuAutomationId { get; set; }
        public virtual bool NewVisibility
        {
            get
            {
                return _newVisibility;
            }

            set
            {
                _newVisibility = value;
            }
        }

        public virtual bool IsPrime
        {
            get
            {
                return _isPrime;
            }

            set
            {
                _isPrime = value;
            }
        }

        /// <summary>
        /// Not virtual, unlike the other flags, so subclasses cannot override it.
        /// </summary>
        public bool LoginRequired
        {
            get
            {
                return this._loginRequired;
            }

            set
            {
                _loginRequired = value;
            }
        }
        public string MenuDescription{ get; set; }
    }
}
