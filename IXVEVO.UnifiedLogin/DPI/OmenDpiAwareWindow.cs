/*
 * Scales a WPF window's content so that a layout sized for a 1920-pixel-wide screen shrinks on
 * narrower or higher-DPI screens. On load, on a DPI change and on a system display-settings
 * change, the current DPI and the working-area width of the window's screen give a scale, capped
 * at 1.0. That scale is applied as a LayoutTransform on the window's first visual child.
 * DPI-driven updates need the native handle captured in OnSourceInitialized, and they ignore
 * changes smaller than the tolerance.
 */
using System;
using System.Management;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Microsoft.Win32;
using Screen = System.Windows.Forms.Screen;

namespace IXVEVO.UnifiedLogin.DPI
{
    public class OmenDpiAwareWindow : Window
    {
        protected const double FULL_HD_WIDTH = 1920;
        /// <summary>
        /// Smallest absolute scale change that UpdateLayout(DpiScale) acts on; going from 0.70 to
        /// 0.71 differs by 0.01 and is ignored.
        /// </summary>
        private const double DoublePrecisionLossTolerance = 0.025;

        /// <summary>
        /// Starts at 0, so the first DPI-driven update applies any scale above 0.025.
        /// </summary>
        private double _scale;
        public double WindowScale { get { return _scale; } }


        public OmenDpiAwareWindow()
        {
            Loaded += OnOmenDpiAwareWindowLoaded;
            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
            // Unsubscribing on Closed stops the static SystemEvents event from keeping a closed
            // window alive and calling into it.
            Closed += (sender, e) => SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
            // Queries WMI monitors whose instance name matches the given pattern; second-display
            // scaling is turned off only when such a monitor is present.
            using ManagementObjectSearcher moQuery = new ManagementObjectSearcher(@"\root\wmi", @"SELECT * FROM WmiMonitorBasicDisplayParams WHERE InstanceName LIKE '%ANX7530%'");
            using ManagementObjectCollection mcObjectCollection = moQuery.Get();
            if (mcObjectCollection.Count > 0)
            {
                _isScaleSecondDisplay = false;
            }
        }

        /// <summary>
        /// IntPtr.Zero until OnSourceInitialized runs; while it is zero, UpdateLayout(DpiScale)
        /// does nothing.
        /// </summary>
        protected IntPtr WindowHandle { get; private set; }
        protected Boolean _isScaleSecondDisplay = true;

        protected double GetBestScale(DpiScale dpiScale)
        {
            return GetBestScale(dpiScale, Screen.FromHandle(WindowHandle));
        }

        protected double GetBestScale(DpiScale dpiScale, Screen screen)
        {
            // The working-area width is divided by 1920 and then by the horizontal DPI factor:
            // 1920 px at DpiScaleX 1.5 gives 0.667, and 3840 px at 1.5 gives 1.333, which is
            // capped to 1.0.
            return Math.Min(1.0,
               screen.WorkingArea.Width / FULL_HD_WIDTH / dpiScale.DpiScaleX);
        }

        protected override void OnDpiChanged(DpiScale oldDpiScale, DpiScale newDpiScale)
        {
            UpdateLayout(newDpiScale);
        }

        protected override void OnSourceInitialized(EventArgs eventArgs)
        {
            WindowHandle = new WindowInteropHelper(this).Handle;
            base.OnSourceInitialized(eventArgs);
        }

        protected virtual void SystemEvents_DisplaySettingsChanged(object sender, EventArgs eventArgs)
        {
            DpiScale winDpiScale = VisualTreeHelper.GetDpi(this);
            UpdateLayout(winDpiScale);
        }

        private void SetScale(double newScale)
        {
            // With no visual child yet, _scale stays unchanged so a later update can retry; an
            // exactly equal scale is skipped.
            if (this.VisualChildrenCount > 0)
            {
                Visual frameWindow = this.GetVisualChild(0);
                if (frameWindow != null && !_scale.Equals(newScale))
                {
                    _scale = newScale;
                    ScaleTransform scaleTrans = new ScaleTransform(newScale, newScale);
                    frameWindow.SetValue(LayoutTransformProperty, scaleTrans);
                    // The base parameterless UpdateLayout forces a layout pass with the new
                    // transform.
                    UpdateLayout();
                }
            }
        }

        protected void UpdateLayout(double newScale)
        {
            // Applies the scale directly, without the handle check or the tolerance of the
            // DpiScale overload.
            SetScale(newScale);

        }

        protected void UpdateLayout(DpiScale newDpi)
        {

            if (WindowHandle != IntPtr.Zero)
            {
                var newScale = GetBestScale(newDpi);
                if (Math.Abs(_scale - newScale) > DoublePrecisionLossTolerance)
                {
                    SetScale(newScale);
                }
            }
        }


        private void OnOmenDpiAwareWindowLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Loaded follows SourceInitialized, so the handle is already set when the first scale
            // is applied here.
            var winDpiScale = VisualTreeHelper.GetDpi(this);
            UpdateLayout(winDpiScale);

        }

    }
}
