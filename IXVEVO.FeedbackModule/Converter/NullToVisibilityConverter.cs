/*
 * Turns a bound value into a WPF Visibility: null shows the element and any non-null value
 * collapses it.
 */
namespace IXVEVO.FeedbackModule.Converter
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    public class NullToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? Visibility.Visible : Visibility.Collapsed;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // UnsetValue tells the binding engine no value comes back, so the source is not
            // written.
            return DependencyProperty.UnsetValue;
        }
    }
}
