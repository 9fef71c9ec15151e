// Stand-in for XamlAnimatedGif's AnimationBehavior: shows a GIF in an Image by stepping through its
// frames with each frame's delay.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace XamlAnimatedGif
{
    public static class AnimationBehavior
    {
        public static readonly DependencyProperty SourceUriProperty = DependencyProperty.RegisterAttached(
            "SourceUri", typeof(Uri), typeof(AnimationBehavior), new PropertyMetadata(null, OnAnimationChanged));

        /// <summary>
        /// Defaults to one play in this stub, whereas XamlAnimatedGif by default uses the loop
        /// count stored in the GIF.
        /// </summary>
        public static readonly DependencyProperty RepeatBehaviorProperty = DependencyProperty.RegisterAttached(
            "RepeatBehavior", typeof(RepeatBehavior), typeof(AnimationBehavior), new PropertyMetadata(new RepeatBehavior(1), OnAnimationChanged));

        /// <summary>
        /// Used when a frame carries no delay: the common GIF default of 100 ms.
        /// </summary>
        private static readonly TimeSpan DefaultFrameDelay = TimeSpan.FromMilliseconds(100);

        public static Uri GetSourceUri(Image image)
        {
            return (Uri)image.GetValue(SourceUriProperty);
        }

        public static void SetSourceUri(Image image, Uri value)
        {
            image.SetValue(SourceUriProperty, value);
        }

        public static RepeatBehavior GetRepeatBehavior(Image image)
        {
            return (RepeatBehavior)image.GetValue(RepeatBehaviorProperty);
        }

        public static void SetRepeatBehavior(Image image, RepeatBehavior value)
        {
            image.SetValue(RepeatBehaviorProperty, value);
        }

        private static void OnAnimationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Image image)
            {
                Animate(image);
            }
        }

        /// <summary>
        /// Decodes the GIF and plays its frames on Image.Source; a single frame is shown still.
        /// </summary>
        private static void Animate(Image image)
        {
            image.BeginAnimation(Image.SourceProperty, null);
            Uri uri = GetSourceUri(image);
            if (uri == null)
            {
                image.Source = null;
                return;
            }

            BitmapDecoder decoder = BitmapDecoder.Create(uri, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            image.Source = decoder.Frames[0];
            if (decoder.Frames.Count < 2)
            {
                return;
            }

            var animation = new ObjectAnimationUsingKeyFrames { RepeatBehavior = GetRepeatBehavior(image) };
            TimeSpan time = TimeSpan.Zero;
            // Each decoded frame is shown whole as the Image source, with no compositing over
            // earlier frames and no disposal handling, unlike XamlAnimatedGif, which decodes the
            // GIF itself and composites partial frames into one bitmap.
            foreach (BitmapFrame frame in decoder.Frames)
            {
                animation.KeyFrames.Add(new DiscreteObjectKeyFrame(frame, KeyTime.FromTimeSpan(time)));
                time += FrameDelay(frame);
            }
            animation.Duration = time;
            image.BeginAnimation(Image.SourceProperty, animation);
        }

        /// <summary>
        /// The frame's graphic control delay, stored in hundredths of a second.
        /// </summary>
        private static TimeSpan FrameDelay(BitmapFrame frame)
        {
            try
            {
                if (frame.Metadata is BitmapMetadata metadata && metadata.GetQuery("/grctlext/Delay") is ushort delay && delay > 0)
                {
                    return TimeSpan.FromMilliseconds(delay * 10);
                }
            }
            catch (NotSupportedException)
            {
            }
            return DefaultFrameDelay;
        }
    }
}
