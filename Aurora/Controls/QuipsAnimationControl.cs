using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Aurora.Controls
{
    /// <summary>
    /// Shows the quips one after another, each fading in, while the animation runs.
    /// </summary>
    public class QuipsAnimationControl : UserControl
    {
        private static readonly TimeSpan QuipDuration = TimeSpan.FromSeconds(4);
        private static readonly Duration FadeInDuration = new Duration(TimeSpan.FromMilliseconds(500));

        private readonly TextBlock _quipText;
        private readonly DispatcherTimer _timer;
        private int _nextQuip;

        public QuipsAnimationControl()
        {
            _quipText = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                TextAlignment = TextAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            Content = _quipText;
            _timer = new DispatcherTimer { Interval = QuipDuration };
            _timer.Tick += (sender, e) => ShowNextQuip();
        }

        /// <summary>
        /// Read at each change of quip, so a list set while running is taken up at the next one.
        /// </summary>
        public IList<string> Quips { get; set; }

        /// <summary>
        /// Starts again from the first quip.
        /// </summary>
        public void StartAnimation()
        {
            _nextQuip = 0;
            ShowNextQuip();
            _timer.Start();
        }

        public void StopAnimation()
        {
            _timer.Stop();
            _quipText.BeginAnimation(OpacityProperty, null);
            _quipText.Text = string.Empty;
        }

        private void ShowNextQuip()
        {
            if (Quips == null || Quips.Count == 0)
            {
                _quipText.Text = string.Empty;
                return;
            }
            _quipText.Text = Quips[_nextQuip % Quips.Count];
            _nextQuip = (_nextQuip + 1) % Quips.Count;
            _quipText.BeginAnimation(OpacityProperty, new DoubleAnimation(0, 1, FadeInDuration));
        }
    }
}
