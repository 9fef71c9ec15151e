/*
 * A user control that creates its own FeedbackControlViewModel as DataContext and exposes an
 * InitType dependency property. When a host sets InitType to LightStudio or Oasis, the change
 * callback copies that value onto the view model.
 */
using System.Windows;
using System.Windows.Controls;
using IXVEVO.FeedbackModule.Enums;
using IXVEVO.FeedbackModule.ViewModels;

namespace IXVEVO.FeedbackModule.Views
{
    /// <summary>
    /// Interaction logic for FeedbackControl.xaml
    /// </summary>
    public partial class FeedbackControl : UserControl
    {
        public FeedbackControl()
        {
            this.InitializeComponent();
            // The InitType callback reads this DataContext, so it must still be a
            // FeedbackControlViewModel whenever InitType changes.
            DataContext = new FeedbackControlViewModel();
        }

        #region InitType
        /// <summary>
        /// The default is InitializeType.Default, and the callback runs only when the value
        /// actually changes, so setting Default on a new control does nothing.
        /// </summary>
        public static readonly DependencyProperty InitTypeProperty =
            DependencyProperty.Register(nameof(InitType),
                                        typeof(InitializeType),
                                        typeof(FeedbackControl),
                                        new PropertyMetadata(InitializeType.Default, OnInitTypeChangedCallback));

        public InitializeType InitType
        {
            get { return (InitializeType)GetValue(InitTypeProperty); }
            set { SetValue(InitTypeProperty, value); }
        }

        public static void OnInitTypeChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only LightStudio and Oasis are passed to the view model; any other value leaves the
            // view model's InitType as it was.
            if ((InitializeType)e.NewValue == InitializeType.LightStudio)
            {
                (((FeedbackControl)d).DataContext as FeedbackControlViewModel).InitType = (InitializeType)e.NewValue;
            }
            else if((InitializeType)e.NewValue == InitializeType.Oasis)
            {
                (((FeedbackControl)d).DataContext as FeedbackControlViewModel).InitType = (InitializeType)e.NewValue;
            }
        }
        #endregion
    }
}
