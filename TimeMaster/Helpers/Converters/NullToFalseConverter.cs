/*
 * A one-way binding converter that yields true for any non-null value, including an empty string,
 * and false for null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace TimeMaster.Helpers.Converters
{
    public class NullToFalseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value != null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is unsupported, so only one-way bindings can use this converter.
            throw new NotImplementedException();
        }
    }
}
