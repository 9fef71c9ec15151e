/*
 * Holds one menu entry's display data and behaviour as plain settable properties and implements
 * IMenuItem for callers that take the interface. Most properties pass straight through to a
 * backing field with no checks, so null strings and any bool are stored as given. MenuEnabled
 * alone raises PropertyChanged, so it is the only property whose later changes reach WPF bindings.
 * Beyond the interface it adds MenuImageMouseOver, MenuObjCommand, MenuGroupName and MenuWidth.
 */
namespace IXVEVO.FeedbackModule.Models
{
    using System;
    using System.Windows;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Aurora;

    public class MenuItem : IMenuItem, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no argument, the compiler fills in name with the calling member's name, and the ?.
        /// skips raising when no handler is attached.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #region IMenuItem Members

        private string _badgeImage;
        public virtual string BadgeImage
        {
            get { return _badgeImage; }
            set { _badgeImage = value; }
        }

        private string _menuName;
        public virtual string MenuName
        {
            get { return _menuName; }
            set { _menuName = value; }
        }

        private string _homeImage;
        public virtual string HomeImage
        {
            get { return _homeImage; }
            set { _homeImage = value; }
        }

        private string _menuImage;
        public virtual string MenuImage
        {
            get { return _menuImage; }
            set { _menuImage = value; }
        }

        private string _menuImagePressed;
        public virtual string MenuImagePressed
        {
            get { return _menuImagePressed; }
            set { _menuImagePressed = value; }
        }

        private string _menuImageMouseOver;
        public virtual string MenuImageMouseOver
        {
            get { return _menuImageMouseOver; }
            set { _menuImageMouseOver = value; }
        }

        private string _menuData;
        public virtual string MenuData
        {
            get { return _menuData; }
            set { _menuData = value; }
        }

        /// <summary>
        /// Auto-property that is not virtual, unlike most members here, so subclasses cannot
        /// override it.
        /// </summary>
        public Action<string> MenuCommand { get; set; }

        /// <summary>
        /// Typed object, so it can hold any command value; nothing in this class invokes it or
        /// MenuCommand.
        /// </summary>
        public virtual object MenuObjCommand { get; set; }

        private System.Windows.Style _menuStyle;
        public virtual System.Windows.Style MenuStyle
        {
            get { return _menuStyle; }
            set { _menuStyle = value; }
        }

        private bool _menuEnabled;
        public virtual bool MenuEnabled
        {
            get { return _menuEnabled; }
            set
            {
                _menuEnabled = value;
                // The name is passed explicitly and equals what CallerMemberName would supply
                // here, so renaming the property requires updating this string or bindings stop
                // refreshing.
                OnPropertyChanged("MenuEnabled");
            }
        }

        private bool _menuChecked;
        public virtual bool MenuChecked
        {
            get { return _menuChecked; }
            // Unlike MenuEnabled, this setter raises no change event, so a bound checked state
            // will not refresh when code changes it.
            set { _menuChecked = value; }
        }

        private bool _menuVisibility;
        public virtual bool MenuVisibility
        {
            get { return _menuVisibility; }
            set { _menuVisibility = value; }
        }

        public virtual string MenuGroupName { get; set; }

        public string MenuAutomationId { get; set; }

        private bool _newVisibility;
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

        private bool _isPrime;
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

        private bool _loginRequired;
        public bool LoginRequired
        {
            get { return _loginRequired; }
            set { _loginRequired = value; }
        }

        public string MenuDescription { get; set; }

        /// <summary>
        /// Starts at double.NaN rather than 0; if bound to a WPF Width, NaN means automatic sizing
        /// until a value is set.
        /// </summary>
        private double _menuWidth = double.NaN;
        public virtual double MenuWidth
        {
            get { return _menuWidth; }
            set { _menuWidth = value; }
        }
        #endregion
    }
}
