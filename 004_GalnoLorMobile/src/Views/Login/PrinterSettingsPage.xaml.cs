/*
 * Loads the stored printer and camera settings from the local SQLite store when the page appears,
 * and lets the user pick a paired Bluetooth printer from a picker. Saving replaces the stored
 * record by deleting it and then inserting a new one built from the current controls. The
 * device-select tap handler fills _DeviceList before the picker's selection handler indexes into
 * it, so those two handlers must run in that order. Padding is recomputed on every size allocation
 * to keep the controls centred, depending on whether the device is a tablet or a phone.
 */
using GalnoLor.Mobile.Helper.BluetoothManager;
using Syncfusion.SfBusyIndicator.XForms;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrinterSettingsPage : ContentPage
    {
        /// <summary>
        /// Filled in picker-item order by the device-select tap handler, so a picker index maps
        /// straight to an entry here.
        /// </summary>
        List<eBlutoothDevice> _DeviceList;
        public PrinterSettingsPage()
        {
            InitializeComponent();
            this.Title = "Printer/Kamera Ayarları";
            SegPrinterTypeControl.ValueChanged += SegPrinterTypeControl_ValueChanged;
            SegBtPrinterTypeControl.ValueChanged += SegBtPrinterTypeControl_ValueChanged;
            // Removing index 1 leaves only segment 0, which the save handler maps to "Local".
            if (Device.RuntimePlatform == Device.iOS)
            {
                //Bluetooth kısımları IOS da kapatıldı.
                SegPrinterTypeControl.Children.RemoveAt(1);
                stackBluetooth.IsVisible = false;
                stackBlutoothPrinterType.IsVisible = false;
                stackBluetoothDetail.IsVisible = false;
                lblBluetoothType.Text = "";
            }
        }

        protected override void OnAppearing()
        {
            // Reset before loading so that the page shows segment 0 when no record is stored; a
            // stored record then overrides it.
            SegPrinterTypeControl.SelectedSegment = 0;
            GetPrinterSettings();
        }

        /// <summary>
        /// Ekran açıldığında Printer için daha önceden kaydedilmiş ayarları alır.
        /// </summary>
        void GetPrinterSettings()
        {
            using(SQLiteManager.Login.PrinterManager printerManager = new SQLiteManager.Login.PrinterManager())
            {
                var resultPrinterSettings = printerManager.Get();
                if(resultPrinterSettings!=null)
                {
                    // Any value other than "Local" selects segment 1, and any BluetoothType other
                    // than "DotMatrix" selects segment 1. These strings must match the ones
                    // written by the save handler.
                    SegPrinterTypeControl.SelectedSegment = (resultPrinterSettings.PrinterType == "Local" ? 0 : 1);
                    SegBtPrinterTypeControl.SelectedSegment = (resultPrinterSettings.BluetoothType == "DotMatrix" ? 0 : 1);
                    // When the name is blank the panel is hidden, but the labels keep any earlier
                    // text, and the save handler writes that text back.
                    if (!String.IsNullOrWhiteSpace(resultPrinterSettings.BtPrinterName))
                    {
                        stackBluetooth.IsVisible = true;
                        lblPrinterName.Text = resultPrinterSettings.BtPrinterName;
                        lblPrinterMacAddress.Text = resultPrinterSettings.BtPrinterMacAddress;
                    }
                    else
                    {
                        stackBluetooth.IsVisible = false;

                    }
                    // The numbers are shown with ToString and read back with Double.TryParse,
                    // which both use the current culture.
                    txtDefaultZoom.Text = resultPrinterSettings.CameraZoom.ToString();
                    txtZoomIncrement.Text = resultPrinterSettings.ZoomIncrement.ToString();
                    swFlash.IsToggled = resultPrinterSettings.IsExistFlash;
                    swVibrate.IsToggled = resultPrinterSettings.IsExistVibrate;
                    swCompatibilityMode.IsToggled = resultPrinterSettings.IsExistCompatibilityMode;
                }
            }
        }

        private void SegBtPrinterTypeControl_ValueChanged(object sender, EventArgs e)
        {
            
        }

        private void SegPrinterTypeControl_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// If Bluetooth is off, the user is offered to enable it and the handler returns whether or
        /// not enabling works. The user must tap again to get the device list.
        /// </summary>
        private async void imgSelectPrinter_Tapped(object sender, EventArgs e)
        {
            using (Worker.Bluetooth.BluetoothManager bm = new Worker.Bluetooth.BluetoothManager())
            {
                var resultBluetoothEnabled = await bm.isBluetoothEnabled();
                if (!resultBluetoothEnabled.IsSucceeded)
                {
                    //Bluetooth Aktif DEĞİLSE cihazda Kullanıcı aktif etmek istiyor mu?
                    if (await DisplayAlert("UYARI", "Bluetooth aktif değil.", "Aktif Et", "Vazgeç"))
                    {
                        //Bluetooth AKTİF Edilmeye Çalışılıyor
                        bm.EnableBuletooth(out resultBluetoothEnabled);
                        // EnableBuletooth reports through the same result variable that the
                        // enabled check used.
                        if (!resultBluetoothEnabled.IsSucceeded)
                        {
                            await DisplayAlert("UYARI", "Bluetooth aktif edilemedi.Cihazınızın ayarlar sekmesinden aktif etmeyi deneyin.", "Tamam");
                        }
                    }
                    return;
                }

                // Replaces the shared list on every tap; the picker is cleared and refilled in the
                // same order so the indexes stay aligned.
                _DeviceList = bm.DeviceList(out resultBluetoothEnabled);
                if(resultBluetoothEnabled.IsSucceeded)
                {
                    if(_DeviceList!=null && _DeviceList.Count>0)
                    {
                        PickerBuletoothPrinter.Items.Clear();
                        foreach (var item in _DeviceList)
                        {
                            PickerBuletoothPrinter.Items.Add(item.Name);
                        }
                        // Focusing the picker on the main thread opens its list, so the user can
                        // choose a device immediately.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            PickerBuletoothPrinter.Focus();
                        });
                    }
                    else
                    {
                        await DisplayAlert("BİLGİ..", "Cihazınıza bağlı bir bluetooth aygıtı bulunamadı..Cihazınızın ayarlar sekmesinden bluetooth aygıtını ekleyebilirsiniz.", "Tamam");
                    }
                }
                else
                {
                    // An empty list and a failed query show the same message.
                    await DisplayAlert("BİLGİ..", "Cihazınıza bağlı bir bluetooth aygıtı bulunamadı..Cihazınızın ayarlar sekmesinden bluetooth aygıtını ekleyebilirsiniz.", "Tamam");
                }
            }
            
        }

        private void PickerBuletoothPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex becomes -1 when the picker items are cleared, and that case is ignored
            // here.
            if(PickerBuletoothPrinter.SelectedIndex !=-1)
            {
                // Relies on the picker index matching the position in _DeviceList.
                var selectedDeice = _DeviceList[PickerBuletoothPrinter.SelectedIndex];
                if (selectedDeice != null)
                {
                    stackBluetooth.IsVisible = true;
                    lblPrinterName.Text = selectedDeice.Name;
                    lblPrinterMacAddress.Text = selectedDeice.MacAddress;
                }
                else
                {
                    stackBluetooth.IsVisible = false;
                }
            }
            

        }

        /// <summary>
        /// Keeps a single stored record by deleting first and inserting second. A delete result of
        /// zero (nothing stored) still counts as success. A negative result skips the insert
        /// without any message.
        /// </summary>
        private async void btnSavePrinterSettings_Tapped(object sender, EventArgs e)
        {
            using(SQLiteManager.Login.PrinterManager pm = new SQLiteManager.Login.PrinterManager())
            {
                var resultDeletePrinter = pm.Delete();
                if(resultDeletePrinter >= 0)
                {
                    Model.LocalDB.PrinterSettings settings = new Model.LocalDB.PrinterSettings();
                    settings.PrinterType = (SegPrinterTypeControl.SelectedSegment ==0? "Local" : "Bluetooth");
                    settings.BluetoothType = (SegBtPrinterTypeControl.SelectedSegment == 0 ? "DotMatrix" : "Lazer");
                    settings.BtPrinterName = lblPrinterName.Text;
                    settings.BtPrinterMacAddress = lblPrinterMacAddress.Text;
                    double dblDefaultZoom = 0, dblZoomIncrement = 0;
                    // TryParse leaves 0 on failure, so a zoom text of "abc" is saved as 0.
                    Double.TryParse(txtDefaultZoom.Text,out dblDefaultZoom);
                    Double.TryParse(txtZoomIncrement.Text, out dblZoomIncrement);
                    settings.CameraZoom = dblDefaultZoom;
                    settings.ZoomIncrement = dblZoomIncrement;
                    settings.IsExistFlash = swFlash.IsToggled;
                    settings.IsExistVibrate = swVibrate.IsToggled;
                    settings.IsExistCompatibilityMode = swCompatibilityMode.IsToggled;
                    // Only a positive insert result counts as success; it shows a short toast,
                    // while failure shows an alert.
                    if(pm.Insert(settings) > 0)
                    {
                        Helper.sData.ShortMessage("Printer ayarları başarıyla kaydedildi..");
                    }
                    else
                    {
                        await DisplayAlert("HATA !.", "Kayıt Başarısız", "TAMAM");
                    }
                }
            }
        }

        /// <summary>
        /// Sets the horizontal padding of the two printer-type stacks so that their content stays
        /// centred and readable on each device size.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            if(Device.Idiom == TargetIdiom.Tablet)
            {
                double padding = 0;
                //Eğer device genişliği 500 den büyükse Size Request(500,500) başka önlem alınmasına gerek kalmıyor.
                //padding + size işlemi padding = (width - 500) /2
                if (width > 500)
                {
                    // Centres a 500-wide band, for example a width of 800 gives 150 on each side.
                    padding = (width - 500) / 2;
                    stackPrinterType.Padding = new Thickness(padding, 5, padding, 2);
                    stackBluetoothPrinterType.Padding = new Thickness(padding, 0, padding, 15);
                }
                else if (width <= 500)
                {
                    // Narrow tablets use 10% of the width, for example a width of 400 gives 40.
                    padding = (width * 10 / 100);
                    stackPrinterType.Padding = new Thickness(padding, 0, padding, 2);
                    stackBluetoothPrinterType.Padding = new Thickness(padding, 0, padding, 15);
                }
            }
            else if(Device.Idiom == TargetIdiom.Phone)
            {
                //Geniş Tablet ve Telefon larda Aynı Layout Kullanılıyor.
                //Bunun için bu tarz bir önlem alınması gerekiyor.Yoksa geniş tabletlerde Padding ler yüksek oluyor.
                if (width < height)
                {
                    // Portrait phones use 10% of the width, for example a width of 360 gives 36.
                    double padding = (width * 10 / 100);
                    stackPrinterType.Padding = new Thickness(padding, 0, padding, 2);
                    stackBluetoothPrinterType.Padding = new Thickness(padding, 0, padding, 15);
                }
                else
                {
                    // Landscape uses 20% of the width, for example a width of 640 gives 128 on
                    // each side.
                    double padding = (width * 20 / 100);
                    stackPrinterType.Padding = new Thickness(padding, 5, padding, 2);
                    stackBluetoothPrinterType.Padding = new Thickness(padding, 0, padding, 15);
                }

            }
            // The base call runs after the padding is set, so the layout pass uses the new values.
            base.OnSizeAllocated(width, height);
        }
    }
}
