using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.MarkupExtensions
{
    /// <summary>
    /// XAML'den kullanılacak olan Image Resource Extension
    /// </summary>
    [ContentProperty("Source")]
    public class ImageSourceExtension : IMarkupExtension
    {
        /// <summary>
        /// Resource Uzantısı
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// XAML'den metot ile resource uzantısını almak
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A missing Source gives no image at all, rather than an error from the resource
            // lookup.
            if (Source == null)
            {
                return null;
            }
            // Source must be the full embedded resource name, since it is looked up as a resource
            // and not as a file.
            return ImageSource.FromResource(Source);
        }
    }
}
