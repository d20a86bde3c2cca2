using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace GalnoLor.Mobile.Views.Camera.Model
{
    /// <summary>
    /// Binding context of CameraPage: the scanner's preview, decoder, torch and zoom, switched by
    /// the page's three images. The preview and the decoder start on.
    /// </summary>
    public class ScannerViewModel : INotifyPropertyChanged
    {
        bool _Preview = true, _Decoder = true, _Torch, _Initialized;
        double _Zoom;
        string _Barcode;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool Preview { get => _Preview; set => Set(ref _Preview, value); }
        public bool Decoder { get => _Decoder; set => Set(ref _Decoder, value); }
        public bool Torch { get => _Torch; set => Set(ref _Torch, value); }
        public double Zoom { get => _Zoom; set => Set(ref _Zoom, value); }
        /// <summary>False until the camera preview has started; the page shows a spinner till then.</summary>
        public bool Initialized { get => _Initialized; set => Set(ref _Initialized, value); }
        /// <summary>The last code the scanner read.</summary>
        public string Barcode { get => _Barcode; set => Set(ref _Barcode, value); }

        public ICommand PreviewActivatedCommand => new Command(() => Initialized = true);
        public ICommand BarcodeChangedCommand => new Command<MB.BarcodeScanner.Barcode>(b => Barcode = b?.Result);
        public ICommand BarcodeDecodedCommand => new Command<MB.BarcodeScanner.Barcode>(b => Barcode = b?.Result);
        public ICommand TogglePreviewCommand => new Command(() => Preview = !Preview);
        public ICommand ToggleDecoderCommand => new Command(() => Decoder = !Decoder);
        public ICommand ToggleTorchCommand => new Command(() => Torch = !Torch);

        void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (Equals(field, value)) return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
