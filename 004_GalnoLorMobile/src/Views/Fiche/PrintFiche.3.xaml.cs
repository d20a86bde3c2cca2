#region Using Directives

using System;
using System.Linq;

using SegmentedControl.FormsPlugin.Abstractions;

using Syncfusion.SfBusyIndicator.XForms;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GalnoLor.Entity;
using GalnoLor.Mobile.Services;
using GalnoLor.Mobile.CustomControls;

#endregion

namespace GalnoLor.Mobile.Views.Fiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrintFiche : mCntPage
    {
        string strSeletedPrinterType = "Local";

        #region Constructor

        public PrintFiche()
        {
            InitializeComponent();

            // Must run after InitializeComponent, which creates SegPrinterType and sets its colour
            // first. This overrides that colour from the stored print method.
            if (Helpers.Settings.PrintMethodType.Equals("Local"))
                SegPrinterType.SelectedTextColor = Styles.Consts.ColorBlack;
            else
                SegPrinterType.SelectedTextColor = Styles.Consts.ColorRed;

            #region Local Styles

            // All three sections share one scroll view, so hiding these two leaves the local
            // printer section showing at start.
            stackEmail.IsVisible = false;
            stackBluetoothPrinter.IsVisible = false;

            #endregion

            // With the e-mail licence, the notification address comes from settings and cannot be
            // edited here.
            if (LicenseOption.EMail)
            {
                txtInfoEmailAddress.IsEnabled = false;
                txtInfoEmailAddress.Text = Helpers.Settings.InfoEmailAddress;
            }
        }

#endregion

#region Methods
        /// <summary>
        /// Ekrana resim tıklama olayı
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void imgUpdate_Tapped(object sender, EventArgs e)
        {
            // Opens the menu; each mode action hides it again.
            stackLayoutMenu.IsVisible = true;
        }

        #region Cihaz Yazıcı

        async void LocalPrintCheck()
        {
            stackLayoutMenu.IsVisible = false;
            // The picker and mode selector stay disabled during the await so the mode or printer
            // cannot change mid-lookup; they are re-enabled after it.
            PickerLocalPrinterList.IsEnabled = false;
            SegPrinterType.IsEnabled = false;
            // The wait text becomes item 0 and is selected, so the picker shows progress while the
            // printer lookup runs.
            PickerLocalPrinterList.Items.Add("Devam Ediyor... Bekleyin !");
            PickerLocalPrinterList.SelectedIndex = 0;

            await Helpers.PrintMethod.AsyncLocalPrint
                (PickerLocalPrinterList, PickerLocalDesignList, txtPrinterCount, SegPrinterType);

            SegPrinterType.IsEnabled = true;
            PickerLocalPrinterList.IsEnabled = true;
        }

        void LocalPrintListClear()
        {
            stackLayoutMenu.IsVisible = false;
            Helpers.PrintMethod.ClearDevices(PickerLocalPrinterList, PickerLocalDesignList);
        }
        #endregion

        #region BluetoothYazıcı
        async void BluetoothPrintCheck()
        {
            stackLayoutMenu.IsVisible = false;
            PickerBluetoothPrinterList.IsEnabled = false;
            SegPrinterType.IsEnabled = false;
            PickerBluetoothPrinterList.Items.Add("Devam Ediyor... Bekleyin !");
            PickerBluetoothPrinterList.SelectedIndex = 0;

            await Helpers.PrintMethod.AsyncBluetoothPrint
                (PickerBluetoothPrinterList, PickerBluetoothDesignList, SegPrinterType);

            SegPrinterType.IsEnabled = true;
            PickerBluetoothPrinterList.IsEnabled = true;
        }

        void BluetoothPrintListClear()
        {
            stackLayoutMenu.IsVisible = false;
            Helpers.PrintMethod.ClearDevices(PickerBluetoothPrinterList, PickerBluetoothDesignList);
        }

        bool canceled;

        bool confirmConnection = false;

        public bool ClickedCheck()
        {
            return canceled;
        }
#endregion

        #region Mail
        void EmailMessageCheck()
        {
            stackLayoutMenu.IsVisible = false;

            SegPrinterType.IsEnabled = false;
            // The indicator is shown before MailWithPDF runs and is passed to it.
            indicator.IsVisible = true;
            indicator.IsBusy = true;
            indicator.IsEnabled = true;

            Helpers.PrintMethod.MailWithPDF(PickerEmailDesignList, rbInfoEmail, txtInfoEmailAddress, txtEmailAddress, SegPrinterType, indicator);
        }

        void EmailListClear()
        {
            stackLayoutMenu.IsVisible = false;

            if (PickerEmailDesignList.Items.Any())
                PickerEmailDesignList.Items.Clear();
        }
#endregion
#endregion

#region Events
        #region Buttons

        #region yazdır
        /// <summary>
        /// Yazdır butonu Tıklama Olayı
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        async void btnLocalPrint_Clicked(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is picked; ?. folds that into the same empty case
            // that calls IsEnablePrint.
            if (string.IsNullOrEmpty(PickerLocalPrinterList.SelectedItem?.ToString()))
                IsEnablePrint();
            else
                await Helpers.PrintMethod.LocalPrint(PickerLocalPrinterList, PickerLocalDesignList, txtPrinterCount);
        }
        #endregion

        #region Paylaş
        void btnShareDocument_Clicked(object sender, EventArgs e)
        {
            // Sharing needs both a design and a printer chosen, even though Print takes neither.
            if (string.IsNullOrEmpty(PickerLocalDesignList.SelectedItem?.ToString()))
                IsEnablePrint();
            else if (string.IsNullOrEmpty(PickerLocalPrinterList.SelectedItem?.ToString()))
                IsEnablePrint();
            else
                Helpers.PrintMethod.Print();
        }
        #endregion

        #region BluetoothYazdır

        async void btnBluetoothPrint_Clicked(object sender, EventArgs e)
        {
            await Helpers.PrintMethod.BluetoothPrint(PickerBluetoothPrinterList, PickerBluetoothDesignList);
        }

        #endregion

        #region GonderEMail
        void btnSendEmail_Clicked(object sender, EventArgs e)
        {
            // Only the main address is checked here. The notification address and switch go to
            // MailWithPDF as they are.
            if (string.IsNullOrWhiteSpace(txtEmailAddress.Text))
            {
                Helpers.PrintMethod.DisplayMessage(Helpers.MessageType.EmailAddressEmpty);
                return;
            }

            EmailMessageCheck();

            // The segment control and indicator are restored as soon as MailWithPDF returns,
            // undoing what EmailMessageCheck switched on.
            SegPrinterType.IsEnabled = true;
            indicator.IsVisible = false;
            indicator.IsBusy = false;
            indicator.IsEnabled = false;
        }
        #endregion

        #region Stepper
        /// <summary>
        /// Minus Buton Tıklama Olayı
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnStepperMinus_Clicked(object sender, EventArgs e)
        {
            // Expects the entry to hold a whole number; int.Parse throws on empty or non-numeric
            // text.
            int intPrintCount = int.Parse(txtPrinterCount.Text);

            // Counts below 2 are not lowered, so the minus button never takes the count under 1.
            // At 1 it only shows the minimum message.
            if (intPrintCount < 2)
            {
                Helpers.PrintMethod.DisplayMessage(Helpers.MessageType.MinimumPrintCount);
                return;
            }

            intPrintCount -= 1;

            txtPrinterCount.Text = intPrintCount.ToString();
        }

        /// <summary>
        /// Plus Button Tıklama Olayı
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnStepperPlus_Clicked(object sender, EventArgs e)
        {
            int intPrintCount = int.Parse(txtPrinterCount.Text);

            int intPrintLimit = 10;

            // The ceiling is 10 copies. This check uses the literal while the message shows
            // intPrintLimit, so both must change together.
            if (intPrintCount >= 10)
            {
                Helpers.PrintMethod.DisplayMessage(Helpers.MessageType.MaxPrintCount, intPrintLimit.ToString());
                return;
            }

            intPrintCount += 1;

            if (intPrintCount == 1)
                intPrintCount += 1;

            txtPrinterCount.Text = intPrintCount.ToString();
        }
        #endregion

        #endregion

        #endregion

        #region Layout

        Label lblSelectPrinterType;
        SegmentedControl.FormsPlugin.Abstractions.SegmentedControl SegPrinterType;
        StackLayout stackLocalPrinter;
        Picker PickerLocalDesignList;
        Picker PickerLocalPrinterList;
        Button btnStepperMinus;
        mNumericEntry txtPrinterCount;
        Button btnStepperPlus;
        Button btnLocalPrint;
        Button btnShareDocument;
        StackLayout stackBluetoothPrinter;
        Picker PickerBluetoothDesignList;
        Picker PickerBluetoothPrinterList;
        Button btnBluetoothPrint;
        StackLayout stackEmail;
        Picker PickerEmailDesignList;
        mEntry txtEmailAddress;
        mEntry txtInfoEmailAddress;
        Switch rbInfoEmail;
        Button btnSendEmail;
        SfBusyIndicator indicator;
        Image imgUpdate;

        /// <summary>
        /// Builds the page in code. The indicator is added after stackMain so it draws on top,
        /// centred. imgUpdate sits at the bottom-left corner (0, 1 proportional).
        /// </summary>
        void InitializeComponent()
        {
            Color colorHeader = Color.FromRgb(128, 0, 0);

            #region Başlık

            lblSelectPrinterType = new Label { Text = "", TextColor = Color.White };

            SegPrinterType = new SegmentedControl.FormsPlugin.Abstractions.SegmentedControl
            {
                TintColor = Color.White,
                SelectedTextColor = colorHeader,
                BackgroundColor = Color.Transparent
            };
            SegPrinterType.Children.Add(new SegmentedControlOption() { Text = "Local Yazıcı" });
            SegPrinterType.Children.Add(new SegmentedControlOption() { Text = "Bluetooth Yazıcı" });
            SegPrinterType.Children.Add(new SegmentedControlOption() { Text = "E-Mail" });

            var stackHeader = new StackLayout
            {
                BackgroundColor = colorHeader,
                Padding = new Thickness(25, 20, 25, 10),
                Children =
                {
                    new StackLayout
                    {
                        Children =
                        {
                            new StackLayout { Children = { lblSelectPrinterType } },
                            new StackLayout
                            {
                                Spacing = 12,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                Children = { SegPrinterType }
                            }
                        }
                    }
                }
            };

            #endregion

            #region Cihaz Yazıcı

            PickerLocalDesignList = CreatePicker("Form Dizayn Seçimi");
            PickerLocalPrinterList = CreatePicker("Yazıcı Seçimi");

            btnStepperMinus = CreateStepperButton(" - ");
            btnStepperMinus.Clicked += btnStepperMinus_Clicked;

            txtPrinterCount = new mNumericEntry
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "1",
                Keyboard = Keyboard.Numeric,
                Style = GetStyle("stlNumericEntryMicro"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            txtPrinterCount.Behaviors.Add(new EntryNumericValidation());

            btnStepperPlus = CreateStepperButton("+");
            btnStepperPlus.Clicked += btnStepperPlus_Clicked;

            var stackStepper = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { btnStepperMinus, txtPrinterCount, btnStepperPlus }
            };

            btnLocalPrint = CreateButton("Yazdır");
            btnLocalPrint.Clicked += btnLocalPrint_Clicked;

            btnShareDocument = CreateButton("Paylaş");
            btnShareDocument.Clicked += btnShareDocument_Clicked;

            stackLocalPrinter = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    CreateFrameSection(CreateLabelGrid("DİZAYN DOSYASI", PickerLocalDesignList, Star(3), Star(0.5), Star(6.2)), new Thickness(10, 5, 10, 5)),
                    CreateFrameSection(CreateLabelGrid("YAZICI SEÇİMİ", PickerLocalPrinterList, Star(3), Star(0.5), Star(6.2)), new Thickness(10, 5, 10, 5)),
                    CreateFrameSection(CreateLabelGrid("BASKI ADETİ", stackStepper, Star(3), Star(0.5), Star(6.2)), new Thickness(10, 5, 10, 5)),
                    CreateButtonSection(btnLocalPrint),
                    CreateButtonSection(btnShareDocument)
                }
            };

            #endregion

            #region BluetoothYazıcı

            PickerBluetoothDesignList = CreatePicker("Form Dizayn Seçimi");
            PickerBluetoothPrinterList = CreatePicker("Yazıcı Seçimi");

            btnBluetoothPrint = CreateButton("Yazdır");
            btnBluetoothPrint.Clicked += btnBluetoothPrint_Clicked;

            stackBluetoothPrinter = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    CreateFrameSection(CreateLabelGrid("DİZAYN DOSYASI", PickerBluetoothDesignList, Star(3), Star(0.5), Star(6.2)), new Thickness(10, 5, 10, 5)),
                    CreateFrameSection(CreateLabelGrid("YAZICI SEÇİMİ", PickerBluetoothPrinterList, Star(3), Star(0.5), Star(6.2)), new Thickness(10, 5, 10, 5)),
                    CreateButtonSection(btnBluetoothPrint)
                }
            };

            #endregion

            #region Mail

            PickerEmailDesignList = CreatePicker("Form Dizayn Seçimi");

            txtEmailAddress = CreateEmailEntry();
            txtInfoEmailAddress = CreateEmailEntry();

            rbInfoEmail = new Switch { IsToggled = false, HorizontalOptions = LayoutOptions.End };

            Grid gridInfoEmail = CreateLabelGrid("BİLGİLENDİRME E-MAİL", txtInfoEmailAddress, Star(3), Star(0.5), Star(5), Star(1.5));
            gridInfoEmail.Children.Add(rbInfoEmail, 3, 0);

            btnSendEmail = CreateButton("Gönder");
            btnSendEmail.Clicked += btnSendEmail_Clicked;

            stackEmail = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    CreateFrameSection(CreateLabelGrid("DİZAYN DOSYASI", PickerEmailDesignList, Star(3), Star(0.5), Star(6.5)), new Thickness(10, 5, 10, 5)),
                    CreateFrameSection(CreateLabelGrid("E-MAIL ADRESİ", txtEmailAddress, Star(3), Star(0.5), Star(6.5)), new Thickness(10, 10, 10, 10)),
                    CreateFrameSection(gridInfoEmail, new Thickness(10, 10, 10, 10)),
                    CreateButtonSection(btnSendEmail)
                }
            };

            #endregion

            var stackMain = new StackLayout
            {
                Children =
                {
                    stackHeader,
                    new ScrollView
                    {
                        Content = new StackLayout
                        {
                            Children = { stackLocalPrinter, stackBluetoothPrinter, stackEmail }
                        }
                    }
                }
            };
            AbsoluteLayout.SetLayoutFlags(stackMain, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(stackMain, new Rectangle(0, 0, 1, 1));

            indicator = new SfBusyIndicator { Style = GetStyle("stlIndicator") };
            AbsoluteLayout.SetLayoutFlags(indicator, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(indicator, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            imgUpdate = new Image { HeightRequest = 32, WidthRequest = 32, Source = "menuPoint.png" };
            AbsoluteLayout.SetLayoutFlags(imgUpdate, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(imgUpdate, new Rectangle(0, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var tapUpdate = new TapGestureRecognizer();
            tapUpdate.Tapped += imgUpdate_Tapped;
            imgUpdate.GestureRecognizers.Add(tapUpdate);

            var layoutRoot = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            layoutRoot.Children.Add(stackMain);
            layoutRoot.Children.Add(indicator);
            layoutRoot.Children.Add(imgUpdate);

            Content = layoutRoot;
        }

        static GridLength Star(double value)
        {
            return new GridLength(value, GridUnitType.Star);
        }

        /// <summary>
        /// Page resources win over application ones. A key found in neither throws from the
        /// application indexer.
        /// </summary>
        Style GetStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return (Style)value;

            return (Style)Application.Current.Resources[key];
        }

        Picker CreatePicker(string title)
        {
            return new Picker { Title = title, Style = GetStyle("stlPickerMicro") };
        }

        Button CreateButton(string text)
        {
            return new Button { Text = text, Style = GetStyle("stlButtonMicro") };
        }

        Button CreateStepperButton(string text)
        {
            return new Button
            {
                Text = text,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                Style = GetStyle("stlButtonMicro"),
                HeightRequest = 45,
                WidthRequest = 40
            };
        }

        mEntry CreateEmailEntry()
        {
            return new mEntry
            {
                Text = "",
                Style = GetStyle("stlEntryMicro"),
                Placeholder = "E-Mail Adresi.",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
        }

        /// <summary>
        /// Column 0 holds the label, 1 the colon and 2 the control, so at least three widths are
        /// needed. Further widths add free columns, such as column 3 for the switch. Star(3),
        /// Star(0.5), Star(6.2) split the width about 31%, 5% and 64%.
        /// </summary>
        Grid CreateLabelGrid(string labelText, View control, params GridLength[] columnWidths)
        {
            var grid = new Grid();

            foreach (GridLength width in columnWidths)
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = width });

            grid.Children.Add(new Label { Text = labelText, Style = GetStyle("stlLeftLabelMicro") }, 0, 0);
            grid.Children.Add(new Label { Text = ":", Style = GetStyle("stlLeftLabelMicro") }, 1, 0);
            grid.Children.Add(control, 2, 0);

            return grid;
        }

        StackLayout CreateFrameSection(Grid grid, Thickness framePadding)
        {
            return new StackLayout
            {
                Padding = new Thickness(10, 0, 10, 0),
                Children =
                {
                    new Frame { Style = GetStyle("stlFrame"), Padding = framePadding, Content = grid }
                }
            };
        }

        StackLayout CreateButtonSection(Button button)
        {
            return new StackLayout
            {
                Padding = new Thickness(10, 25, 10, 0),
                Children = { button }
            };
        }

        #endregion
    }
}
