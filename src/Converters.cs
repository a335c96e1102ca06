/*
 * Value converters for the XAML bindings, registered in App.xaml and used by the layouts. None
 * converts back.
 */
using SeltaVik.Models;
using SeltaVik.Models.Event;
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace SeltaVik {

    public abstract class OneWayConverter : IValueConverter {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    public class ReverseBooleanConverter : OneWayConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return !(bool)value;
        }
    }

    public class NotNullConverter : OneWayConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value != null;
        }
    }

    /// <summary>
    /// True for a number other than 0 or a collection with items.
    /// </summary>
    public class NotZeroConverter : OneWayConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is ICollection collection) {
                return collection.Count > 0;
            }
            return value != null && System.Convert.ToDouble(value, culture) != 0;
        }
    }

    public class EventTypeConverter : OneWayConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return EnumHelper.GetDesc((EventType)value);
        }
    }

    /// <summary>
    /// Hex text such as "#CC2027" to a Color.
    /// </summary>
    public class StringToColorConverter : OneWayConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return Color.FromHex((string)value);
        }
    }

    public class BoolToAlertImageConverter : OneWayConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return (bool)value ? "alert.png" : "no_alert.png";
        }
    }

    /// <summary>
    /// An image address, such as HomeContent.ImageUrl, to an ImageSource.
    /// </summary>
    public class DataSourceConverter : OneWayConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return string.IsNullOrEmpty(value as string) ? null : ImageSource.FromUri(new Uri((string)value));
        }
    }

    /// <summary>
    /// A reminder's time as text; DateTime.MinValue, the time not yet chosen, asks for one.
    /// </summary>
    public class TimeToReminderConverter : OneWayConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var time = (DateTime)value;
            return time == DateTime.MinValue ? "Add a time" : time.ToString("h:mm tt", culture);
        }
    }
}
