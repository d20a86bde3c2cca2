/*
 * Entry subclass with no added behavior, used as the target type of EntryUpperCase.
 */
using Xamarin.Forms;

namespace GalnoLor.Mobile.CustomControls
{
    public class mEntry : Entry
    {
        public mEntry() : base()
        {



        }

    }
}
