/*
 * Entry subclass carrying flags for numeric input. IsEditable starts false, and
 * EntryNumericValidation reformats text only once it is set to true.
 */
using Xamarin.Forms;

namespace GalnoLor.Mobile.CustomControls
{
    public class mNumericEntry : Entry
    {

        private bool _isEditable;


        public mNumericEntry()
        {
            IsEditable = false;
        }


        public bool IsEditable
        {
            get { return _isEditable; }
            set { _isEditable = value; }
        }

        public bool FormatValueWithDecimal { get; set; }

        public int MinDigitLenght { get; set; }
    
    }
}
