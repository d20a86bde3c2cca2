// Stand-in for the MB.BarcodeScanner camera scanner view. This machine has no camera: the code
// typed into the host ("scan CODE") is what the camera reads; the phone stand-in hands it to the
// scanner on the screen through Read(code), which reads it while the scanner is enabled with its
// preview and decoder on.
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace MB.BarcodeScanner
{
    public class Barcode
    {
        public Barcode(string result) { Result = result; }
        public string Result { get; }
    }

    public class BarcodeEventArgs : EventArgs
    {
        public BarcodeEventArgs(Barcode barcode) { Barcode = barcode; }
        public Barcode Barcode { get; }
    }

    public class BarcodeScanner : View
    {
        public static readonly BindableProperty PreviewActivatedCommandProperty =
            BindableProperty.Create(nameof(PreviewActivatedCommand), typeof(ICommand), typeof(BarcodeScanner), null, propertyChanged: PreviewChanged);
        public static readonly BindableProperty BarcodeChangedCommandProperty =
            BindableProperty.Create(nameof(BarcodeChangedCommand), typeof(ICommand), typeof(BarcodeScanner), null);
        public static readonly BindableProperty BarcodeDecodedCommandProperty =
            BindableProperty.Create(nameof(BarcodeDecodedCommand), typeof(ICommand), typeof(BarcodeScanner), null);
        public static readonly BindableProperty PreviewActiveProperty =
            BindableProperty.Create(nameof(PreviewActive), typeof(bool), typeof(BarcodeScanner), true, propertyChanged: PreviewChanged);
        public static readonly BindableProperty BarcodeDecoderProperty =
            BindableProperty.Create(nameof(BarcodeDecoder), typeof(bool), typeof(BarcodeScanner), true);
        /// <summary>
        /// Torch and Zoom are only stored here and nothing reads them, whereas the library drives
        /// the camera's light and zoom with them.
        /// </summary>
        public static readonly BindableProperty TorchProperty =
            BindableProperty.Create(nameof(Torch), typeof(bool), typeof(BarcodeScanner), false);
        public static readonly BindableProperty ZoomProperty =
            BindableProperty.Create(nameof(Zoom), typeof(double), typeof(BarcodeScanner), 0d);

        bool previewStarted;
        string lastResult;

        public event EventHandler<BarcodeEventArgs> BarcodeChanged;

        public ICommand PreviewActivatedCommand { get => (ICommand)GetValue(PreviewActivatedCommandProperty); set => SetValue(PreviewActivatedCommandProperty, value); }
        public ICommand BarcodeChangedCommand { get => (ICommand)GetValue(BarcodeChangedCommandProperty); set => SetValue(BarcodeChangedCommandProperty, value); }
        public ICommand BarcodeDecodedCommand { get => (ICommand)GetValue(BarcodeDecodedCommandProperty); set => SetValue(BarcodeDecodedCommandProperty, value); }
        public bool PreviewActive { get => (bool)GetValue(PreviewActiveProperty); set => SetValue(PreviewActiveProperty, value); }
        public bool BarcodeDecoder { get => (bool)GetValue(BarcodeDecoderProperty); set => SetValue(BarcodeDecoderProperty, value); }
        public bool Torch { get => (bool)GetValue(TorchProperty); set => SetValue(TorchProperty, value); }
        public double Zoom { get => (double)GetValue(ZoomProperty); set => SetValue(ZoomProperty, value); }

        /// <summary>The camera reads the code: decoded, and changed when it differs from the last one.</summary>
        public bool Read(string code)
        {
            if (!IsEnabled || !PreviewActive || !BarcodeDecoder)
                return false;
            var barcode = new Barcode(code);
            Execute(BarcodeDecodedCommand, barcode);
            if (code != lastResult)
            {
                lastResult = code;
                BarcodeChanged?.Invoke(this, new BarcodeEventArgs(barcode));
                Execute(BarcodeChangedCommand, barcode);
            }
            return true;
        }

        static void Execute(ICommand command, object parameter)
        {
            if (command != null && command.CanExecute(parameter))
                command.Execute(parameter);
        }

        /// <summary>The preview starts when it is switched on; the view then runs PreviewActivatedCommand.</summary>
        static void PreviewChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var scanner = (BarcodeScanner)bindable;
            if (!scanner.PreviewActive)
                scanner.previewStarted = false;
            else if (!scanner.previewStarted && scanner.PreviewActivatedCommand != null)
            {
                scanner.previewStarted = true;
                Execute(scanner.PreviewActivatedCommand, null);
            }
        }
    }
}
