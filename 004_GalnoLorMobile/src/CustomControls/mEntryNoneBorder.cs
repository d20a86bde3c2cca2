/*
 * Entry subclass whose constructor sets a gray placeholder, white text and the default keyboard.
 */
using Xamarin.Forms;

namespace GalnoLor.Mobile.CustomControls
{
    public class mEntryNoneBorder : Entry
    {
        public mEntryNoneBorder() : base()
        {

            PlaceholderColor = Color.Gray;
            TextColor = Color.White;
            Keyboard = Keyboard.Default;


        }

    }
}
