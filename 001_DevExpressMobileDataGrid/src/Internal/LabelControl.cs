/*
 * A Label whose displayed Text is held to LabelText, with underline and strikeout flags that are
 * only stored and announced in this class.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    /// <summary>
    /// Adds a LabelText, which Label.Text follows, plus underline and strikeout flags. Each raises
    /// changing and changed notifications only on a real change.
    /// </summary>
    public class LabelControl : Label {
        string labelText = string.Empty;
        bool fontUnderline;
        bool fontStrikeout;

        public string LabelText {
            get { return labelText; }
            set {
                if (LabelText == value) return;
                OnPropertyChanging("LabelText");
                labelText = value;
                OnPropertyChanged("LabelText");
            }
        }
        /// <summary>
        /// Because of this rule, text assigned directly to Text is overwritten. Example: Text set
        /// to "a" while LabelText is "b" is reset to "b". Setting Text comes back into this method,
        /// but the values now match, so it stops there.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            if ((propertyName == "LabelText" || propertyName == TextProperty.PropertyName) && Text != labelText)
                Text = labelText;
        }
        public bool FontUnderline {
            get { return fontUnderline; }
            set {
                if (FontUnderline == value) return;
                OnPropertyChanging("FontUnderline");
                fontUnderline = value;
                OnPropertyChanged("FontUnderline");
            }
        }
        public bool FontStrikeout {
            get { return fontStrikeout; }
            set {
                if (FontStrikeout == value) return;
                OnPropertyChanging("FontStrikeout");
                fontStrikeout = value;
                OnPropertyChanged("FontStrikeout");
            }
        }
    }
}
