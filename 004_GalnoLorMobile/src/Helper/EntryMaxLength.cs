/*
 * Behavior that caps the text length of an mEntry. While it is attached, it listens to TextChanged
 * and cuts any new text longer than MaxLength down to its first MaxLength characters. MaxLength is
 * a two-way bindable property that defaults to 0.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalnoLor.Mobile.CustomControls;

namespace GalnoLor.Mobile.Helper
{
    public class  EntryMaxLength: Behavior<mEntry>
    {
        /// <summary>
        /// Registered as "MaxLength", two-way, with default 0; the MaxLength CLR property below
        /// reads and writes this store.
        /// </summary>
        public static readonly BindableProperty MaxLengthProperty = BindableProperty.Create("MaxLength",
                                                                                            typeof(int),
                                                                                            typeof(EntryMaxLength),
                                                                                            default(int),
                                                                                            BindingMode.TwoWay);

        //Xaml kullanırken pratiklik sağlasın diye
        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        protected override void OnAttachedTo(mEntry bindable)
        {
            // The handler is subscribed here and removed in OnDetachingFrom, so an entry stops
            // being trimmed once the behavior is detached.
            bindable.TextChanged += bindable_TextChanged;
        }

        void bindable_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Null or empty text is skipped because there is nothing to trim.
            if (e.NewTextValue != null && e.NewTextValue.Length > 0)
            {
                // Example: with MaxLength 5 and new text "abcdefg", Text becomes "abcde". That
                // assignment raises TextChanged again, but 5 is not greater than 5, so the handler
                // does not loop. With the default 0, any typed text is cut to "".
                if (e.NewTextValue.Length > MaxLength)
                {
                    ((Entry)sender).Text = e.NewTextValue.Substring(0, MaxLength);
                }
            }           
        }
    
        protected override void OnDetachingFrom(mEntry bindable)
        {
            bindable.TextChanged -= bindable_TextChanged;
        }

    }
}
