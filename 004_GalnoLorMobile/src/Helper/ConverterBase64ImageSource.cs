/*
 * Turns a base64 string bound from XAML into an ImageSource, and falls back to the bundled
 * "noPhoto.png" when the string is null, empty or whitespace. Converting back is not supported.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Helper
{
    public class ConverterBase64ImageSource : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-string value throws InvalidCastException at this cast; null passes the cast
            // and takes the placeholder branch.
            string Image = (String)value;
            if (string.IsNullOrWhiteSpace(Image))
            {
                return ImageSource.FromFile("noPhoto.png");
            }
            else
            {
                // Malformed base64 text throws FormatException out of Convert.
                var imageAsBytes = System.Convert.FromBase64String(Image);

                // The bytes are decoded once, and each call of the stream factory wraps them in a
                // new MemoryStream, so a later read never gets a stream that was already consumed.
                return ImageSource.FromStream(() =>
                {
                    return new MemoryStream(imageAsBytes);
                });
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
