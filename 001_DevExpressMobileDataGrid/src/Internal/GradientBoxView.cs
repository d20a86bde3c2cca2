/*
 * A view that stores two colours, Color and Color2. Each setter returns early on an equal value.
 * Otherwise it raises PropertyChanging, stores the value and raises PropertyChanged.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class GradientBoxView : View {
        Color color;
        Color color2;

        public Color Color {
            get { return color; }
            set {
                if (color == value)
                    return;

                OnPropertyChanging("Color");
                color = value;
                OnPropertyChanged("Color");
            }
        }
        public Color Color2 {
            get { return color2; }
            set {
                if (color2 == value)
                    return;

                OnPropertyChanging("Color2");
                color2 = value;
                OnPropertyChanged("Color2");
            }
        }
    }
}
