/*
 * Editor subclass with no added behavior; its constructor only calls the base.
 */
using Xamarin.Forms;

namespace GalnoLor.Mobile.CustomControls
{
    public class mEditor : Editor
    {
        public mEditor() : base()
        {



        }

    }
}
