/*
 * Converts a bound SolidColorBrush to its Color for WPF bindings, in one direction only.
 */
namespace IXVEVO.UnifiedLogin.Utilities
{
    using System;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// Value converter between <see cref="SolidColorBrush"/> and <see cref="Color"/>.
    /// </summary>
    [ValueConversion(typeof(System.Windows.Media.SolidColorBrush), typeof(System.Windows.Media.Color))]
    public class SolidBrushToColorConverter : IValueConverter
    {
        /// <inheritdoc/>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any other value, including null or a gradient brush, yields Transparent instead of
            // failing.
            if (!(value is SolidColorBrush brush))
            {
                return Colors.Transparent;
            }

            return brush.Color;
        }

        /// <inheritdoc/>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back always throws, so only one-way bindings can use this converter.
            throw new NotSupportedException();
        }
    }
}
