/*
 * A user control that reads quip lines from a text asset into a list and hands them to its Quips
 * child. It starts or stops the child's animation from the Quiping property and from load and
 * unload. On load it also sets an animated GIF on the loader element from the Splash1 resource and
 * resets it on unload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using Aurora;
using Aurora.Utils;

namespace ZLightSpace_ui.Views
{
    public partial class QuipsControl : UserControl
    {
        const string resName = "Quip";
        private readonly List<string> _quips = new List<string>();


        /// <summary>
        /// Defaults to false, and every change runs OnQuipingChanged.
        /// </summary>
        public static readonly DependencyProperty QuipingProperty =
            DependencyProperty.Register("Quiping", typeof(bool), typeof(QuipsControl), new PropertyMetadata(false, OnQuipingChanged));

        public QuipsControl()
        {
            InitializeComponent();
        }

        private void LoadQuips()
        {
            // One quip a line, in the text file named after resName among the program's assets.
            _quips.Clear();
            StreamResourceInfo info = Application.GetResourceStream(new Uri("ZLightSpace_ui/Assets/" + resName + ".txt", UriKind.Relative));
            using (var reader = new StreamReader(info.Stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Only fully empty lines are skipped; lines holding only spaces are kept.
                    if (line.Length > 0)
                        _quips.Add(line);
                }
            }
        }
        
        public bool Quiping
        {
            get { return (bool)GetValue(QuipingProperty); }
            set { SetValue(QuipingProperty, value); }
        }

        private static void OnQuipingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var qc = d as QuipsControl;
            // If the child is not created yet, nothing happens here, and UserControl_Loaded starts
            // the animation later when Quiping is true.
            if ((bool)e.NewValue)
                qc.Quips?.StartAnimation();
            else
                qc.Quips?.StopAnimation();

        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // LoadQuips clears the list first, so loading again does not duplicate quips.
            LoadQuips();
            Quips.Quips = _quips;
            if (Quiping)
                Quips.StartAnimation();
            
            // The Splash1 resource is turned to text and parsed as an absolute URI.
            XamlAnimatedGifHelper.SetAnimatedGifUrl(loader, new Uri(Application.Current.FindResource("Splash1").ToString()).AbsoluteUri);
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // A later Loaded reloads the quips and restarts the animation.
            Quips.StopAnimation();
            XamlAnimatedGifHelper.ResetAnimateGifUrl(loader);
        }



    }

}
