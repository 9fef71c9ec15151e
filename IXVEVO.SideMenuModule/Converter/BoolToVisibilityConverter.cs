/*
 * Maps a bool to Visible or Collapsed and back, inverted when the parameter is exactly "Reverse".
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace IXVEVO.SideMenuModule.Converter
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Example: true with "Reverse" gives true XOR true, which is false, so Collapsed; a
            // null parameter counts as no reverse.
            return (bool)value ^ ((parameter as string ?? string.Empty).Equals("Reverse")) ? Visibility.Visible : Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((Visibility)value == Visibility.Visible) ^ ((parameter as string ?? string.Empty).Equals("Reverse"));
        }
    }
}
