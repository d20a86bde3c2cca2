using System;
using System.Globalization;
using Xamarin.Forms;

namespace GalnoLor.Mobile.Views.Camera.ViewConverter
{
    /// <summary>Turns true into false and back (CameraPage's spinner runs while the camera is not ready).</summary>
    public class inverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }
}
