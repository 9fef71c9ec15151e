using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using XamlAnimatedGif;

namespace Aurora.Utils
{
    public static class XamlAnimatedGifHelper
    {
        /// <summary>
        /// Plays the GIF at the URL in the image, over and over.
        /// </summary>
        public static void SetAnimatedGifUrl(Image image, string url)
        {
            AnimationBehavior.SetRepeatBehavior(image, RepeatBehavior.Forever);
            AnimationBehavior.SetSourceUri(image, new Uri(url, UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Stops the GIF and empties the image.
        /// </summary>
        public static void ResetAnimateGifUrl(Image image)
        {
            AnimationBehavior.SetSourceUri(image, null);
        }
    }
}
