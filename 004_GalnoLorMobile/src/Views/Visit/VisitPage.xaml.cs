/*
 * Lets the user fill in and save a single visit record. The constructor fills three pickers from
 * local lookup lists. OnAppearing binds the visit, rebuilds its pictures from the stored
 * attachment string and fills in coordinates. OnDisappearing writes the control values back to the
 * local database while the visit is still unsaved (status 0). Saving sets status 1 with an end
 * date and time, updates a linked route entry, closes the page and then sends pending visits to
 * the server, marking each accepted one status 2. Pictures are kept in _Pictures as Base64 strings
 * and stored in the visit's Attachments joined by '~'.
 */
using GalnoLor.EntityMain.Root_VisitEntity.Visit;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Services.Visit;
using GalnoLor.Mobile.SQLiteManager.Customer;
using GalnoLor.Mobile.SQLiteManager.General;
using GalnoLor.Mobile.SQLiteManager.Rota;
using GalnoLor.Mobile.SQLiteManager.Visit;
using GalnoLor.Mobile.Views.Main;
using GalnoLor.Mobile.Worker.Customer;
using GalnoLor.Mobile.Worker.GPS;
using GalnoLor.Mobile.Worker.Visit;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Visit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VisitPage : mCntPage
    {
        /// <summary>
        /// The visit being edited. Before writing, OnDisappearing and the save handler re-read it
        /// from BindingContext, so values changed through bindings and values copied from the
        /// controls end up on the same object.
        /// </summary>
        private Model.Visit.eVisit _Visit;
        private ObservableCollection<Position> Positions { get; } = new ObservableCollection<Position>();
        /// <summary>
        /// Lookup lists loaded once in the constructor. Only each entry's Definition text goes into
        /// its picker, and the chosen text (not the entry) is what gets stored on the visit.
        /// </summary>
        private List<eVisitType> _VisitType;
        private List<eVisitDepartment> _Department;
        private List<eVisitCustomerType> _CustomerType;
        /// <summary>
        /// When true, OnAppearing keeps the current _Pictures list instead of reloading it from the
        /// visit's Attachments string.
        /// </summary>
        private bool isFromCamera;
        /// <summary>
        /// Base64 image strings in display order. CreatePictureString joins them for storage,
        /// CreatePictureArray replaces them from storage, and the three-picture limit is checked
        /// only when adding through frmAttacment_Tapped.
        /// </summary>
        private List<string> _Pictures = new List<string>();
        /// <summary>
        /// Position from the last manual GPS lookup; it is passed to the reverse address lookup.
        /// </summary>
        private Position savedPosition;
        /// <summary>
        /// Visit may be null; in that case the page is never bound, and OnAppearing and
        /// OnDisappearing skip all visit work.
        /// </summary>
        public VisitPage(Model.Visit.eVisit Visit)
        {
            _Visit = Visit;
            InitializeComponent();
            Title = "Ziyaret";

            if (_Visit != null)
            {
                // The manual GPS button is shown only for visits without a customer code; the same
                // condition enables txtCustomerName in OnAppearing.
                btnGetGPS.IsVisible = string.IsNullOrWhiteSpace(_Visit.CustomerCode);
            }

            // The local database is opened only for the three lookups and disposed before the
            // constructor returns.
            using (var visitGeneralDB = new GeneralLocalDB())
            {
                _VisitType = visitGeneralDB.VisitTypeList();
                _Department = visitGeneralDB.VisitDepartmentList();
                _CustomerType = visitGeneralDB.CustomerTypeList();

                // A null or empty list leaves its picker empty. Items are added in list order, so
                // picker index i matches list index i.
                if (_VisitType != null && _VisitType.Count > 0)
                {
                    foreach (var item in _VisitType)
                    {
                        PickerVisitType.Items.Add(item.Definition);
                    }
                }

                if (_Department != null && _Department.Count > 0)
                {
                    foreach (var item in _Department)
                    {
                        PickerDepartment.Items.Add(item.Definition);
                    }
                }

                if (_CustomerType != null && _CustomerType.Count > 0)
                {
                    foreach (var item in _CustomerType)
                    {
                        PickerCustomerType.Items.Add(item.Definition);
                    }
                }
            }
        }

        protected override async void OnAppearing()
        {
            // Passes the customer card list page name to sData.RemoveNavigationPage before the
            // visit is bound.
            sData.RemoveNavigationPage(Navigation, new List<string> { "GalnoLor.Mobile.Views.Customers.CustomerCardList"});

            if (_Visit!=null)
            {
                BindingContext = _Visit;
                txtCustomerName.IsEnabled = string.IsNullOrWhiteSpace(_Visit.CustomerCode);

                // The pictures are rebuilt from the stored string only when isFromCamera is false.
                if (!isFromCamera)
                {
                    CreatePictureArray(_Visit.Attachments);
                }
            }

            // The indicator is hidden before the automatic location fetch below, so that fetch
            // runs without a busy indicator.
            sData.hideIndicator(indicator);

            if (_Visit != null)
            {
                // GetGpsLocation only writes coordinates when Latitude is empty, and
                // base.OnAppearing runs only after this await finishes or the 20 second location
                // timeout passes.
                await GetGpsLocation();
            }

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Only visits still in status 0 are written back; status 1 (saved) and status 2 (sent)
            // records are left as stored, so popping after a save does not write again.
            if (_Visit != null && _Visit.Status == 0)
            {
                using (var visit = new VisitLocalDB())
                {
                    // Re-reading from BindingContext picks up the values the bound controls have
                    // changed.
                    _Visit = BindingContext as Model.Visit.eVisit;
                    if (_Visit != null)
                    {
                        // The customer code is taken from the label text, so whatever the label
                        // shows replaces the stored code.
                        _Visit.CustomerCode = lblCustomerCode.Text;
                        // An empty picker selection keeps the value already on the visit instead
                        // of clearing it; the same rule applies to the other two pickers.
                        var values = PickerDepartment.SelectedItem == null ? "" : PickerDepartment.SelectedItem.ToString();
                        if (!string.IsNullOrWhiteSpace(values))
                        {
                            _Visit.Department = values;
                        }

                        var values2 = PickerVisitType.SelectedItem == null ? "" : PickerVisitType.SelectedItem.ToString();
                        if (!string.IsNullOrWhiteSpace(values2))
                        {
                            _Visit.VisitType = values2;
                        }

                        var values3 = PickerCustomerType.SelectedItem == null ? "" : PickerCustomerType.SelectedItem.ToString();
                        if (!string.IsNullOrWhiteSpace(values3))
                        {
                            _Visit.CustomerType = values3;
                        }

                        // Attachments is rebuilt from _Pictures on every write, so pictures
                        // deleted on screen are also dropped from the stored record. The result of
                        // the Update call is not checked here.
                        _Visit.Attachments = CreatePictureString();
                        visit.Update(_Visit, out Model.eOperationResult<Model.Visit.eVisit> edit);
                    }
                }
            }

            base.OnDisappearing();
        }

        private async void btnSaveVisit_Clicked(object sender, EventArgs e)
        {
            // Only the customer name is required; the pickers may be left empty.
            if (string.IsNullOrWhiteSpace(txtCustomerName.Text))
            {
                await Task.Delay(50);
                sData.ShortMessage("Cari ünvanı boş bırakılamaz.");
                return;
            }

            // Once confirmed, the status becomes 1 and OnDisappearing stops writing this visit
            // back, which is why later edits are not possible.
            var IsSave = await DisplayAlert("BİLGİ.", "Ziyaret kayıt edilecektir.\nKayıt sonrası fiş ile ilgili herhangi bir düzenleme yapamayacaksınız.Devam edilsin mi?", "Kaydet", "Vazgeç");
            if (IsSave)
            {
                using (var visit = new VisitLocalDB())
                {
                    using (var gps = new wGpsTracking())
                    {
                        _Visit = BindingContext as Model.Visit.eVisit;
                        if (_Visit != null)
                        {
                            _Visit.CustomerCode = lblCustomerCode.Text;
                            var values = PickerDepartment.SelectedItem == null ? "" : PickerDepartment.SelectedItem.ToString();
                            if (!string.IsNullOrWhiteSpace(values))
                            {
                                _Visit.Department = values;
                            }

                            var values2 = PickerVisitType.SelectedItem == null ? "" : PickerVisitType.SelectedItem.ToString();
                            if (!string.IsNullOrWhiteSpace(values2))
                            {
                                _Visit.VisitType = values2;
                            }

                            var values3 = PickerCustomerType.SelectedItem == null ? "" : PickerCustomerType.SelectedItem.ToString();
                            if (!string.IsNullOrWhiteSpace(values3))
                            {
                                _Visit.CustomerType = values3;
                            }

                            _Visit.Attachments = CreatePictureString();
                            _Visit.Status = 1;
                            // EndDate holds the date part only, formatted with the screen date
                            // format.
                            _Visit.EndDate = DateTime.Now.Date.ToString(sData.DateStringFormatForScreen());

                            // Hour and minute are padded to two digits: at 9:05, Hour is "09" and
                            // Minute "05", giving "09:05"; at 14:30 neither is padded.
                            string Hour = DateTime.Now.Hour.ToString().Length > 1 ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString();
                            string Minute = DateTime.Now.Minute.ToString().Length > 1 ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString();
                            _Visit.EndTime = Hour + ":" + Minute;

                            visit.Update(_Visit, out Model.eOperationResult<Model.Visit.eVisit> edit);
                            // The route update, the page pop and the transfer all run only when
                            // the local update succeeded. On failure the page stays open and no
                            // message is shown.
                            if (edit.IsSucceeded)
                            {
                                // A route entry is touched only for visits that belong to a route
                                // and have a positive order number. The eRoot carries user code,
                                // visit start date, order number and customer code for
                                // RotaLocalDB.Update to work with.
                                if (_Visit.RootEnable && _Visit.RootOrderNumber > 0)
                                {
                                    using (RotaLocalDB rota = new RotaLocalDB())
                                    {
                                        var root = new Model.Rota.eRoot
                                        {
                                            UserCode = sData.ActiveUser.SysUser.Code,
                                            RootDate = _Visit.StartDate,
                                            OrderNumber = _Visit.RootOrderNumber,
                                            CustomerCode = _Visit.CustomerCode
                                        };

                                        rota.Update(root);
                                    }
                                }

                                // The page is popped before the transfer. Its OnDisappearing sees
                                // status 1 and writes nothing.
                                await Navigation.PopAsync();
                                await Task.Delay(50);
                                sData.ShortMessage("Ziyaret kaydı başarıyla tamamlandı.");
                                // The transfer keeps using this page's indicator even though the
                                // page has already been popped.
                                await VisitTransfer();
                                if (sData.ActiveUser.AuthorizationDetail.TrackGpsLocation)
                                {
                                    try
                                    {
                                        // RefNo is always 0 for visit tracks created here.
                                        var isRoot = 0;
                                        Model.GPS.eGpsTrack track = new Model.GPS.eGpsTrack
                                        {
                                            CustomerName = _Visit.CustomerName,
                                            ModuleName = "Ziyaret",
                                            RefNo = isRoot
                                        };

                                        await Task.Delay(50);
                                        // A GPS track is saved only when the user's authorization
                                        // enables tracking. Any exception here is caught, so it
                                        // cannot undo or interrupt the visit that was already
                                        // saved.
                                        await gps.SaveGPSLocation(track);
                                    }
                                    catch (Exception ex) { }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends pending visits only when the local database is not in Local usage mode and the
        /// server check succeeds. Customer cards are sent first, then each visit from
        /// VisitListWilBeSaved one at a time.
        /// </summary>
        private async Task VisitTransfer()
        {
            // In Local usage mode nothing is sent; the method only hides the indicator.
            if (sData.LocalDb != null && sData.LocalDb.UsageType == (int)UsageType.Local)
            {
                sData.hideIndicator(indicator);
                return;
            }

            using (var visit = new VisitLocalDB())
            {
                using (var cCard = new wCustomerManager())
                {
                    using (var service = new VisitService())
                    {
                        using (var worker = new wVisitManager())
                        {
                            var IsServerActive = await sData.isServerConnected();
                            if (IsServerActive)
                            {
                                sData.showIndicator(indicator);

                                // A customer card failure only shows its message; visit sending
                                // still goes ahead.
                                var customerCardResult = await cCard.transferCustomerCard();
                                if (!customerCardResult.IsSucceeded)
                                {
                                    sData.ShortMessage(customerCardResult.Message);
                                }

                                // Each visit the server accepts is set to status 2 and updated
                                // locally. A rejected visit keeps its status and only sets
                                // hasError.
                                var returnList = visit.VisitListWilBeSaved();
                                if (returnList != null && returnList.Count > 0)
                                {
                                    try
                                    {
                                        var hasError = false;
                                        for (int i = 0; i < returnList.Count; i++)
                                        {
                                            Model.Visit.eVisit Visit = returnList[i];
                                            var result = await service.SaveVisit(Visit);

                                            if (result.IsSucceeded)
                                            {
                                                Visit.Status = 2;
                                                visit.Update(Visit, out Model.eOperationResult<Model.Visit.eVisit> edit);
                                            }
                                            else
                                            {
                                                hasError = true;
                                            }
                                        }

                                        // The message depends on how many visits were sent and
                                        // whether any failed. For example, three visits with one
                                        // rejection give the partial-success message, and a single
                                        // rejected visit gives the failure message.
                                        if (returnList.Count > 1)
                                        {
                                            if (hasError)
                                            {
                                                sData.ShortMessage("Ziyaret transfer işlemi bazı fişlerin dışında tamamlandı.");
                                            }
                                            else
                                            {
                                                sData.ShortMessage("Tüm ziyaretlerin transfer işlemi başarıyla tamamlandı.");
                                            }
                                        }
                                        else
                                        {
                                            if (hasError)
                                            {
                                                sData.ShortMessage("Ziyaret transferi başarısız.");
                                            }
                                            else
                                            {
                                                sData.ShortMessage("Ziyaret transfer işlemi başarıyla tamamlandı.");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // An exception in any SaveVisit call ends the loop; visits
                                        // already set to status 2 keep that status.
                                        sData.hideIndicator(indicator);
                                        sData.ShortMessage("Ziyaret(ler) transfer edilemedi.");
                                    }
                                }

                                // This also runs when there was nothing to send. When the server
                                // is unreachable, the indicator was never shown and no message
                                // appears.
                                sData.hideIndicator(indicator);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes device coordinates formatted with sData.numberFormat, only while Latitude is
        /// empty, so a visit gets its location once. A denied permission or any exception writes
        /// fixed coordinates instead. A null position leaves the fields empty, so the next
        /// appearance tries again.
        /// </summary>
        private async Task GetGpsLocation()
        {
            if (string.IsNullOrWhiteSpace(_Visit.Latitude)) //Henüz gps alınmamışsa almayı dene,aldıysan bir daha alma
            {
                try
                {
                    var result = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                    if (result)
                    {
                        var locator = CrossGeolocator.Current;
                        // Geolocator takes the desired accuracy in meters; the position request
                        // gives up after 20 seconds.
                        locator.DesiredAccuracy = 200;

                        var position = await locator.GetPositionAsync(System.TimeSpan.FromSeconds(20));
                        if (position != null)
                        {
                            _Visit.Latitude = position.Latitude.ToString(sData.numberFormat);
                            _Visit.Longtitude = position.Longitude.ToString(sData.numberFormat);
                        }
                    }
                    else
                    {
                        // These fixed coordinates are literal strings with a comma as the decimal
                        // separator and are not formatted with sData.numberFormat.
                        _Visit.Latitude = "42,698334";
                        _Visit.Longtitude = "23,319941";
                        //Sofya
                    }
                }
                catch (Exception ex)
                {
                    _Visit.Latitude = "42,698334";
                    _Visit.Longtitude = "23,319941";
                    //Sofya
                }
            }
        }

        /// <summary>
        /// Both buttons are hidden while the lookup runs, so neither can be tapped again
        /// mid-request. The first reverse-geocoded address fills the address, country, town and
        /// city fields, and the buttons and indicator are restored at the end of the method.
        /// </summary>
        private async void btnGetGPS_Clicked(object sender, EventArgs e)
        {
            btnGetGPS.IsVisible = false;
            btnSaveVisit.IsVisible = false;
            sData.showIndicator(indicator);

            try
            {
                var result = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (result)
                {
                    var locator = CrossGeolocator.Current;
                    locator.DesiredAccuracy = 200;

                    // Waits up to 30 seconds, with no cancellation token and without heading.
                    var position = await locator.GetPositionAsync(System.TimeSpan.FromSeconds(30), null, false);
                    if (position != null)
                    {
                        savedPosition = position;
                        // The looked-up address goes only into the text fields below; the position
                        // itself is not written to the visit here.
                        var addresses = await locator.GetAddressesForPositionAsync(savedPosition, "YOUR_MAP_SERVICE_KEY");
                        if (addresses == null || addresses.Count() == 0)
                        {
                            btnGetGPS.IsVisible = true;
                            btnSaveVisit.IsVisible = true;
                            sData.hideIndicator(indicator);
                            sData.ShortMessage("Adres bilgisine erişilemedi.");
                            return;
                        }

                        var addressList = addresses.ToList();
                        try
                        {
                            string city = "";
                            string town = "";
                            string country = "";
                            // Only the entry at index 0 is read; any further addresses are
                            // ignored.
                            for (int i = 0; i < addressList.Count; i++)
                            {
                                if (i == 0)
                                {
                                    country = addressList[i].CountryName == null ? "" : addressList[i].CountryName.ToUpper();
                                    // Sub-locality and street go on the first line and the feature
                                    // name on the second, all upper-cased, with null parts
                                    // becoming empty. For example, SubLocality null, Thoroughfare
                                    // "Main St" and FeatureName "12" give " MAIN ST\n12".
                                    txtAddress.Text = (addressList[i].SubLocality == null ? "" : addressList[i].SubLocality.ToUpper()) + " "
                                                    + (addressList[i].Thoroughfare == null ? "" : addressList[i].Thoroughfare.ToUpper()) + "\n";

                                    txtAddress.Text += addressList[i].FeatureName == null ? "" : addressList[i].FeatureName.ToUpper();
                                    town = addressList[i].SubAdminArea == null ? "" : addressList[i].SubAdminArea.ToUpper();
                                    city = addressList[i].AdminArea == null ? "" : addressList[i].AdminArea.ToUpper();
                                }
                            }

                            // Town comes from SubAdminArea and city from AdminArea of the first
                            // address.
                            txtCountry.Text = country;
                            txtTown.Text = town;
                            txtCity.Text = city;
                        }
                        catch (Exception g)
                        {
                            // If the exception happens part way through, the address field may
                            // already be partly filled.
                            btnGetGPS.IsVisible = true;
                            btnSaveVisit.IsVisible = true;
                            sData.hideIndicator(indicator);
                            sData.ShortMessage("Adres bilgisine erişilemedi.");
                        }
                    }
                    else
                    {
                        btnGetGPS.IsVisible = true;
                        btnSaveVisit.IsVisible = true;
                        sData.hideIndicator(indicator);
                        sData.ShortMessage( "Konum Bulunamadı");
                    }
                }
            }
            catch (Exception ex)
            {
                btnGetGPS.IsVisible = true;
                btnSaveVisit.IsVisible = true;
                sData.hideIndicator(indicator);
                sData.ShortMessage("Konum Bulunamadı");
            }

            // Runs after every path that did not return early, so the buttons and indicator are
            // reset even after the error branches above.
            btnGetGPS.IsVisible = true;
            btnSaveVisit.IsVisible = true;
            sData.hideIndicator(indicator);
        }

        /// <summary>
        /// Checks the picture count before offering a choice; with three pictures already attached,
        /// nothing can be added.
        /// </summary>
        private async void frmAttacment_Tapped(object sender, EventArgs e)
        {
            //eklemeden önce sayı kontrolu
            if (_Pictures != null && _Pictures.Count >= 3)
            {
                sData.ShortMessage("En fazla 3 adet resim eklenebilir.");
                return;
            }

            var Response = await DisplayActionSheet("Seçim.", "Vazgeç", null, "Cihaz Kamerası", "Mevcut Resim");
            if (string.IsNullOrWhiteSpace(Response) || Response == "Vazgeç") return;

            switch (Response)
            {
                case "Cihaz Kamerası":
                    if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                    {
                        await DisplayAlert("Kamera Bulunamadı", ":( Kameraya Erişilemedi.", "Tamam");
                    }
                    else
                    {
                        // The camera photo is saved to the device album under the "GalnoLor"
                        // folder, at quality 75 and capped at 2000 pixels on its longer side.
                        var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                        {
                            Directory = "GalnoLor",
                            SaveToAlbum = true,
                            CompressionQuality = 75,
                            CustomPhotoSize = 50,
                            PhotoSize = PhotoSize.MaxWidthHeight,
                            MaxWidthHeight = 2000,
                            DefaultCamera = CameraDevice.Rear
                        });

                        if (file == null)
                            return;

                        await Task.Delay(50);

                        // The whole image stream is read into bytes and Base64-encoded. An empty
                        // stream gives an empty string, and nothing is added.
                        var picString = Convert.ToBase64String(GetPicture(file.GetStream()));
                        if (!string.IsNullOrWhiteSpace(picString))
                        {
                            _Pictures.Add(picString);
                        }

                        await Task.Delay(50);

                        // The whole image strip is rebuilt after each addition.
                        AddPictureToStacklayout();
                    }
                    break;
                case "Mevcut Resim":
                    if (!CrossMedia.Current.IsPickPhotoSupported)
                    {
                        await DisplayAlert("Fotoğraf Desteği", ":(Fotoğraf erişim desteği bulunmuyor.", "Tamam");
                    }
                    else
                    {
                        // Gallery pictures are requested at the plugin's Small size, so they are
                        // smaller than camera pictures.
                        var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                        {
                            PhotoSize = PhotoSize.Small
                        });

                        if (file == null)
                            return;

                        await Task.Delay(50);

                        var picString = Convert.ToBase64String(GetPicture(file.GetStream()));
                        if (!string.IsNullOrWhiteSpace(picString))
                        {
                            _Pictures.Add(picString);
                        }

                        await Task.Delay(50);

                        AddPictureToStacklayout();
                    }
                    break;
            }
        }

        /// <summary>
        /// Copies the stream into memory in 16 KB chunks until Read returns 0. The input stream is
        /// not disposed here.
        /// </summary>
        private byte[] GetPicture(Stream input)
        {
            var buffer = new byte[16 * 1024];
            using (var ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                return ms.ToArray();
            }
        }

        private void AddPictureToStacklayout()
        {
            // Clears and rebuilds one Image per stored string, each with its own tap handler. The
            // strip is made visible again even when no pictures are left.
            stackImages.IsVisible = false;
            stackImages.Children.Clear();

            if (_Pictures != null && _Pictures.Count > 0)
            {
                for (int i = 0; i < _Pictures.Count; i++)
                {
                    var Esasimg = new Image();
                    byte[] ImageFotoBase64 = Convert.FromBase64String(_Pictures[i]);
                   // The lambda opens a new MemoryStream over this iteration's decoded bytes each
                   // time the source is loaded, so the bytes stay readable on reloads.
                   Esasimg.Source = ImageSource.FromStream(() => new MemoryStream(ImageFotoBase64));

                    var tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
                    Esasimg.GestureRecognizers.Add(tapGestureRecognizer);

                    stackImages.Children.Add(Esasimg);
                }
            }

            stackImages.IsVisible = true;
        }

        /// <summary>
        /// Joins the pictures with '~' and trims the trailing separator: ["A","B"] gives "A~B~" and
        /// then "A~B"; an empty list gives "". Base64 never contains '~', so CreatePictureArray can
        /// split the result back apart.
        /// </summary>
        private string CreatePictureString()
        {
            string retVal = "";
            if (_Pictures != null && _Pictures.Count > 0)
            {
                for (int i = 0; i < _Pictures.Count; i++)
                {
                    retVal += _Pictures[i] + "~"; //dilim
                }

                retVal = retVal.Substring(0, retVal.Length - 1); //son dilimi silmek için
            }

            return retVal;
        }

        /// <summary>
        /// Replaces _Pictures with the '~'-separated parts, so "A~B" becomes ["A","B"]. A null or
        /// blank string leaves the current list untouched.
        /// </summary>
        private void CreatePictureArray(string Attacment)
        {
            if (!string.IsNullOrWhiteSpace(Attacment))
            {
                var arr = Attacment.Split('~');
                if (arr != null && arr.Length > 0)
                {
                    _Pictures = arr.ToList();
                    AddPictureToStacklayout();
                }
            }
        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var Response = await DisplayActionSheet("Seçim.", "Vazgeç", null, "Görüntüle", "Sil");
            if (string.IsNullOrWhiteSpace(Response) || Response == "Vazgeç") return;

            // The sender is the tapped Image built by AddPictureToStacklayout.
            var labelTapped = sender as Image;
            if (labelTapped == null)
                return;

            // Reading the image's stream back to Base64 reproduces the stored string, because the
            // source streams the bytes decoded from it; that is how Remove finds the matching
            // entry by value. With two identical pictures, the first one is removed.
            var pictureString = ImageToString(labelTapped);
            switch (Response)
            {
                case "Görüntüle":
                    if (string.IsNullOrWhiteSpace(pictureString))
                    {
                        return;
                    }

                    await Task.Delay(50);
                    // Opens a popup that shows only the tapped picture.
                    await Navigation.PushPopupAsync(new Pictures(new List<string> { pictureString }, "", false));
                    break;
                case "Sil":
                    if (!string.IsNullOrWhiteSpace(pictureString))
                    {
                        _Pictures.Remove(pictureString);
                        AddPictureToStacklayout();
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the StreamImageSource synchronously and Base64-encodes it. Any failure, including
        /// a source of another type, returns "", which both callers treat as nothing to view or
        /// delete.
        /// </summary>
        private string ImageToString(Image image)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    ((StreamImageSource)image.Source).Stream(CancellationToken.None).Result.CopyTo(memoryStream);
                    return Convert.ToBase64String(memoryStream.ToArray());
                }
            }
            catch (Exception ex)
            {
                return "";
            }
        }
    }
}
