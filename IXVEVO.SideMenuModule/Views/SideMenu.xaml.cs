using System;
using System.Windows;
using System.Windows.Controls;
using IXVEVO.SideMenuModule.ViewModels;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace IXVEVO.SideMenuModule.Views
{
    /// <summary>
    /// SideMenu.xaml 的交互逻辑
    /// </summary>
    public partial class SideMenu : UserControl
    {
        private SideMenuViewModel _SideMenuViewModel;

        /// <summary>
        /// Pack URIs of the normal and high-contrast style dictionaries. Each must define the
        /// SideMenuButtonStyle_Help and SideMenuButtonStyle_About keys that the view model looks
        /// up.
        /// </summary>
        readonly string _DefaultthemeURI = "/IXVEVO.SideMenuModule;component/Styles/SideMenuStyles.xaml";
        readonly string _HCTthemeURI = "/IXVEVO.SideMenuModule;component/Styles/SideMenuStyles-HCT.xaml";

        public SideMenu()
        {
            InitializeComponent();

            _SideMenuViewModel = new SideMenuViewModel(this.Resources);
            this.DataContext = _SideMenuViewModel;

            // Applies the theme and sets the DataContext again, replacing the view model made just
            // above.
            Resourcetriggered();
            // A static event that is never unsubscribed, so this control stays referenced for the
            // life of the process.
            SystemParameters.StaticPropertyChanged += SystemParameters_StaticPropertyChanged;
        }

        void SystemParameters_StaticPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the high-contrast switch reloads styles; other system parameter changes are
            // ignored.
            if (e.PropertyName.ToString() == "HighContrast")
            {
                Resourcetriggered();
            }
        }

        /// <summary>
        /// 处理高对比度与皮肤相关资源，刷新
        /// </summary>
        private void Resourcetriggered()
        {
            if (SystemParameters.HighContrast)
            {
                ResourceDictionary HCTDic = new ResourceDictionary();
                HCTDic.Source = new Uri(_HCTthemeURI, UriKind.RelativeOrAbsolute);
                // The merged dictionaries are cleared before the new one is added, so the two
                // themes never stack.
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(HCTDic);
                // A new view model must be built after the dictionary swap, because styles are
                // copied into the menu items when they are created. Only the DataContext gets it,
                // not the field, so the field keeps the first instance.
                this.DataContext = new SideMenuViewModel(this.Resources);
            }
            else
            {
                ResourceDictionary DefaultDic = new ResourceDictionary();
                DefaultDic.Source = new Uri(_DefaultthemeURI, UriKind.RelativeOrAbsolute);
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(DefaultDic);
                this.DataContext = new SideMenuViewModel(this.Resources);
            }
        }
    }
}
