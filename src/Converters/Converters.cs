/*
 * Value converters for XAML bindings that turn a bound value into a bool, an image or upper-case
 * text. A value counts as true only when it is a boxed bool true, so null or any other type reads
 * as false. Only InverseBoolConverter converts back; the others throw NotSupportedException, so
 * they suit one-way bindings only.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace Selbetra.Converters
{
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, a non-bool or false all give true; only true gives false.
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Negating again restores the source value in a two-way binding.
            return !(value is bool && (bool)value);
        }
    }

    /// <summary>
    /// Shows a two-way switch: the "on" image for true, the "off" image otherwise.
    /// </summary>
    public class SwitchImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The string becomes a file image source through ImageSource's implicit conversion
            // from string.
            return (ImageSource)((value is bool && (bool)value) ? "switch_on" : "switch_off");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class HasElementsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var items = value as IEnumerable;
            // One MoveNext answers whether any item exists without counting them; null or a
            // non-enumerable gives false, and a non-empty string counts as having elements.
            return items != null && items.GetEnumerator().MoveNext();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class UppercaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null stays null; other values are upper-cased with the binding's culture.
            return value?.ToString().ToUpper(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class NotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
