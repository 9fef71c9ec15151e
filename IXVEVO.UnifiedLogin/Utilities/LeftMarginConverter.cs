namespace IXVEVO.UnifiedLogin.Utilities
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Class used to convert the left margin for the new gamer handle.
    /// </summary>
    class LeftMarginConverter : IValueConverter
    {
        /// <inheritdoc/>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the left margin comes from the value; top, right and bottom stay 0. Null
            // converts to 0, and a value that cannot convert to double throws.
            return new Thickness(System.Convert.ToDouble(value), 0, 0, 0);
        }

        /// <inheritdoc/>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
