/*
 * A switch control whose sliding knob, label colours and brushes follow the On dependency
 * property. EnableToggleButton greys the control out and blocks clicks and hover effects. A change
 * to On goes through OnSetOn to SetOnState, which either plays a storyboard or moves the slide
 * transform at once, swaps the brushes and raises StateChanged with a StateArgs. A static
 * useAnimation flag, shared by all instances, is true only while a click toggles the value, so
 * clicks animate and bound or code-set changes jump. The Loaded handler places the knob again once
 * layout has given SlideBase a width.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace IXVEVO.UnifiedLogin.Views
{
    public partial class ToggleButton : UserControl
    {
        /// <summary>
        /// Looked up by key in the constructor; the "as" cast leaves them null if the resources are
        /// not Storyboards.
        /// </summary>
        private Storyboard OnAnimation;
        private Storyboard OffAnimation;

        /// <summary>
        /// Handlers receive a StateArgs and must cast EventArgs to read On.
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// Shared by every ToggleButton. The click handler sets it and clears it around one
        /// assignment, and no other method changes it.
        /// </summary>
        private static bool useAnimation = false;

        public ToggleButton()
        {
            InitializeComponent();
            OffAnimation = this.FindResource("OffStoryboard") as Storyboard;
            OnAnimation = this.FindResource("OnStoryboard") as Storyboard;
        }

        /// <summary>
        /// The wrapper is bool?, but the property is registered as bool with a default of true, so
        /// GetValue returns a bool and .Value does not throw.
        /// </summary>
        public bool? On
        {
            get => (bool?)this.GetValue(OnProperty);
            set => this.SetValue(OnProperty, value);
        }

        public bool? EnableToggleButton
        {
            get => (bool?)this.GetValue(OnEnableToggleProperty);
            set => this.SetValue(OnEnableToggleProperty, value);
        }

        /// <summary>
        /// The change callback runs only when the value changes, so the default true never triggers
        /// OnEnableToggleSet.
        /// </summary>
        public static readonly DependencyProperty OnEnableToggleProperty =
            DependencyProperty.Register("EnableToggleButton", typeof(bool), typeof(ToggleButton),
                new PropertyMetadata(true, OnEnableToggleSet));

        /// <summary>
        /// As with EnableToggleButton, the default true never reaches OnSetOn; the first visual
        /// setup for that default comes from the XAML and the Loaded handler.
        /// </summary>
        public static readonly DependencyProperty OnProperty =
            DependencyProperty.Register("On", typeof(bool), typeof(ToggleButton),
                new PropertyMetadata(true, OnSetOn));

        private static void OnSetOn(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SetOnState(d as ToggleButton, (e.NewValue as bool?).Value);
            // A disabled toggle keeps its greyed look while its value changes.
            if (!(d as ToggleButton).EnableToggleButton.Value)
                (d as ToggleButton).SetDisableState();
        }

        /// <summary>
        /// The label for the current state gets OnBrush and the other label gets OffBrush. Off:
        /// OffText is lit and OnText is dimmed; on: the reverse. BaseBrush switches to BaseBrushOff
        /// or BaseBrushOn, and the knob background follows OffBrush or OnBrush.
        /// </summary>
        private static void SetOnState(ToggleButton control, bool isOn)
        {
            if (!isOn)
            {
                if (useAnimation)
                {
                    control.OffAnimation.Begin(control);
                }
                else
                {
                    // The instant "off" position is -8, as in the off storyboard and SetEnableState.
                    control.SlideX.X = -8;
                }

                control.BaseBrush = control.BaseBrushOff;
                control.OffText.Foreground = control.OnBrush;
                control.OnText.Foreground = control.OffBrush;
                control.ButtonBackgroundBrush = control.OffBrush;
            }
            else
            {
                if (useAnimation)
                {
                    control.OnAnimation.Begin(control);
                }
                else
                {
                    // Width minus 8, as in SetEnableState; with the default BaseWidth of 32 that is
                    // the storyboard target (24). ActualWidth is 0 before layout.
                    control.SlideX.X = control.SlideBase.ActualWidth - 8;
                }

                control.BaseBrush = control.BaseBrushOn;
                control.OffText.Foreground = control.OffBrush;
                control.OnText.Foreground = control.OnBrush;
                control.ButtonBackgroundBrush = control.OnBrush;
            }

            // Reads On rather than isOn. From OnSetOn they are equal. On re-enable the event also
            // fires with the unchanged value.
            if (control.StateChanged != null)
            {
                StateArgs args = new StateArgs();
                args.On = control.On.Value;
                control.StateChanged(control, args);
            }
        }

        /// <summary>
        /// Disabling only greys the labels and knob and leaves the knob position and base colour
        /// alone. Enabling reverses that: SetEnableState places the knob and sets the cursor, then
        /// SetOnState restores the label colours and base brush.
        /// </summary>
        private static void OnEnableToggleSet(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ToggleButton control = d as ToggleButton;

            if (!(e.NewValue as bool?).Value)
            {
                control.SetDisableState();
                return;
            }

            control.SetEnableState();

            SetOnState(control, control.On.Value);
        }

        public Brush OnBrush
        {
            get => (Brush)this.GetValue(OnBrushProperty);
            set => this.SetValue(OnBrushProperty, value);
        }

        /// <summary>
        /// Highlight colour for the active label and for the knob when on; default white.
        /// </summary>
        public static readonly DependencyProperty OnBrushProperty =
            DependencyProperty.Register("OnBrush", typeof(Brush), typeof(ToggleButton), new UIPropertyMetadata(Brushes.White));

        public Brush OffBrush
        {
            get => (Brush)this.GetValue(OffBrushProperty);
            set => this.SetValue(OffBrushProperty, value);
        }

        /// <summary>
        /// Dim colour for the inactive label, for the knob when off and for every element greyed by
        /// SetDisableState; default gray.
        /// </summary>
        public static readonly DependencyProperty OffBrushProperty =
            DependencyProperty.Register("OffBrush", typeof(Brush), typeof(ToggleButton), new UIPropertyMetadata(Brushes.Gray));

        public Brush BaseBrush
        {
            get => (Brush)this.GetValue(BaseBrushProperty);
            set => this.SetValue(BaseBrushProperty, value);
        }

        /// <summary>
        /// Default black is visible only until the first state change, after which SetOnState
        /// assigns BaseBrushOn or BaseBrushOff.
        /// </summary>
        public static readonly DependencyProperty BaseBrushProperty =
            DependencyProperty.Register("BaseBrush", typeof(Brush), typeof(ToggleButton), new UIPropertyMetadata(Brushes.Black));

        public Brush BaseBrushOn
        {
            get => (Brush)this.GetValue(BaseBrushOnProperty);
            set => this.SetValue(BaseBrushOnProperty, value);
        }

        /// <summary>
        /// Track colour copied into BaseBrush whenever the switch turns on.
        /// </summary>
        public static readonly DependencyProperty BaseBrushOnProperty =
            DependencyProperty.Register("BaseBrushOn", typeof(Brush), typeof(ToggleButton), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(120, 169, 226))));

        public Brush BaseBrushOff
        {
            get => (Brush)this.GetValue(BaseBrushOffProperty);
            set => this.SetValue(BaseBrushOffProperty, value);
        }

        /// <summary>
        /// Track colour copied into BaseBrush whenever the switch turns off.
        /// </summary>
        public static readonly DependencyProperty BaseBrushOffProperty =
            DependencyProperty.Register("BaseBrushOff", typeof(Brush), typeof(ToggleButton), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(72, 72, 72))));

        public Brush ButtonBackgroundBrush
        {
            get => (Brush)this.GetValue(ButtonBackgroundBrushProperty);
            set => this.SetValue(ButtonBackgroundBrushProperty, value);
        }

        public static readonly DependencyProperty ButtonBackgroundBrushProperty =
            DependencyProperty.Register("ButtonBackgroundBrush", typeof(Brush), typeof(ToggleButton), new UIPropertyMetadata(Brushes.White));

        public Brush ButtonBorderBrush
        {
            get => (Brush)this.GetValue(ButtonBorderBrushProperty);
            set => this.SetValue(ButtonBorderBrushProperty, value);
        }

        public static readonly DependencyProperty ButtonBorderBrushProperty =
            DependencyProperty.Register("ButtonBorderBrush", typeof(Brush), typeof(ToggleButton), new UIPropertyMetadata(Brushes.Silver));

        public double BaseCornerRadius
        {
            get => (double)this.GetValue(BaseCornerRadiusProperty);
            set => this.SetValue(BaseCornerRadiusProperty, value);
        }

        public static readonly DependencyProperty BaseCornerRadiusProperty =
            DependencyProperty.Register("BaseCornerRadius", typeof(double), typeof(ToggleButton), new PropertyMetadata(4d));

        public double BaseWidth
        {
            get => (double)this.GetValue(BaseWidthProperty);
            set => this.SetValue(BaseWidthProperty, value);
        }

        /// <summary>
        /// With this default of 32, the "on" knob position is 32 − 8 = 24, as long as SlideBase is
        /// laid out at this width.
        /// </summary>
        public static readonly DependencyProperty BaseWidthProperty =
            DependencyProperty.Register("BaseWidth", typeof(double), typeof(ToggleButton), new PropertyMetadata(32d));

        public double BaseHeight
        {
            get => (double)this.GetValue(BaseHeightProperty);
            set => this.SetValue(BaseHeightProperty, value);
        }

        public static readonly DependencyProperty BaseHeightProperty =
            DependencyProperty.Register("BaseHeight", typeof(double), typeof(ToggleButton), new PropertyMetadata(8d));

        public double Spacing
        {
            get => (double)this.GetValue(SpacingProperty);
            set => this.SetValue(SpacingProperty, value);
        }

        public static readonly DependencyProperty SpacingProperty =
            DependencyProperty.Register("Spacing", typeof(double), typeof(ToggleButton), new PropertyMetadata(30d));

        public double EllipseWidth
        {
            get => (double)this.GetValue(EllipseWidthProperty);
            set => this.SetValue(EllipseWidthProperty, value);
        }

        public static readonly DependencyProperty EllipseWidthProperty =
            DependencyProperty.Register("EllipseWidth", typeof(double), typeof(ToggleButton), new PropertyMetadata(16d));

        public double EllipseHeight
        {
            get => (double)this.GetValue(EllipseHeightProperty);
            set => this.SetValue(EllipseHeightProperty, value);
        }

        public static readonly DependencyProperty EllipseHeightProperty =
            DependencyProperty.Register("EllipseHeight", typeof(double), typeof(ToggleButton), new PropertyMetadata(16d));

        public string OnString
        {
            get => (string)this.GetValue(OnStringProperty);
            set => this.SetValue(OnStringProperty, value);
        }

        public static readonly DependencyProperty OnStringProperty =
            DependencyProperty.Register("OnString", typeof(string), typeof(ToggleButton), new PropertyMetadata(string.Empty, OnStringValueChanged));

        /// <summary>
        /// OnText shows OnString. The callback runs only on change, so the empty default never
        /// reaches the TextBlock; a null value clears it.
        /// </summary>
        private static void OnStringValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToggleButton).OnText.Text = e.NewValue?.ToString();
        }

        public string OffString
        {
            get => (string)this.GetValue(OffStringProperty);
            set => this.SetValue(OffStringProperty, value);
        }

        /// <summary>
        /// Works like OnString: a change writes the text into OffText, the empty default never
        /// does, and null clears it.
        /// </summary>
        public static readonly DependencyProperty OffStringProperty =
            DependencyProperty.Register("OffString", typeof(string), typeof(ToggleButton), new PropertyMetadata(string.Empty, OffStringValueChanged));

        private static void OffStringValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToggleButton).OffText.Text = e.NewValue?.ToString();
        }

        /// <summary>
        /// The handler runs synchronously inside the On setter, so SetOnState sees useAnimation as
        /// true and the flag is cleared right after. The negation flips true to false and false to
        /// true.
        /// </summary>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!EnableToggleButton.Value)
                return;

            useAnimation = true;
            On = !On;
            useAnimation = false;
        }

        /// <summary>
        /// By Loaded time SlideBase has an ActualWidth, so the knob can be placed at its "on"
        /// offset. Label colours and BaseBrush are not touched here.
        /// </summary>
        private void ToggleButton_Loaded(object sender, RoutedEventArgs e)
        {
            if (EnableToggleButton.Value)
            {
                SetEnableState();
            }
            else
            {
                SetDisableState();
            }
        }

        /// <summary>
        /// Sets only the knob position, the knob background and the hand cursor. Label colours and
        /// BaseBrush are left to SetOnState.
        /// </summary>
        internal void SetEnableState()
        {
            if (On.Value)
            {
                SlideX.X = SlideBase.ActualWidth - 8;
                ButtonBackgroundBrush = OnBrush;
            }
            else
            {
                SlideX.X = -8;
                ButtonBackgroundBrush = OffBrush;
            }

            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Both labels and the knob take OffBrush. The knob position and BaseBrush stay as they
        /// are, so a disabled switch still shows which side it is on. A null cursor falls back to
        /// the inherited one.
        /// </summary>
        internal void SetDisableState()
        {
            OffText.Foreground = OnText.Foreground = OffBrush;
            ButtonBackgroundBrush = OffBrush;

            this.Cursor = null;
        }

        /// <summary>
        /// While on, OffText is dimmed, so hovering it lights it in OnBrush to preview the switch.
        /// It does nothing while disabled or off.
        /// </summary>
        private void OffText_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!EnableToggleButton.Value)
                return;

            if (On.Value)
            {
                OffText.Foreground = OnBrush;
            }
        }

        /// <summary>
        /// Restores the dimmed OffBrush when the pointer leaves, only in the same enabled, on state
        /// that the enter handler lit.
        /// </summary>
        private void OffText_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!EnableToggleButton.Value)
                return;

            if (On.Value)
            {
                OffText.Foreground = OffBrush;
            }
        }

        /// <summary>
        /// Mirror of the OffText hover: while off, OnText is dimmed and hovering lights it in
        /// OnBrush.
        /// </summary>
        private void OnText_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!EnableToggleButton.Value)
                return;

            if (!On.Value)
            {
                OnText.Foreground = OnBrush;
            }
        }

        /// <summary>
        /// Returns OnText to OffBrush after a hover, only while enabled and off.
        /// </summary>
        private void OnText_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!EnableToggleButton.Value)
                return;

            if (!On.Value)
            {
                OnText.Foreground = OffBrush;
            }
        }
    }
}
