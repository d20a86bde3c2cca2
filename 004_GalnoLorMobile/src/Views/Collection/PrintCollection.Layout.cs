/*
 * Builds the print-collection page in code. A maroon header holds a three-option segmented
 * control. Below it, the local-printer, Bluetooth-printer and e-mail panels are stacked inside one
 * scroll view, with a busy indicator centred over them in an absolute layout. Each captioned input
 * sits in a framed star-width grid row from CreateFieldRow, and each action button gets its own
 * padded row. All styling comes from application-wide resources by key, so those keys must already
 * be defined when the page is built.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MB.BarcodeScanner;
using GalnoLor.Mobile.CustomControls;
using PCLStorage;
using Plugin.Messaging;
using GalnoLor.EntityMain.RestApi;
using GalnoLor.Mobile.CustomEffects;
using Syncfusion.SfBusyIndicator.XForms;
using SegmentedControl.FormsPlugin.Abstractions;


namespace GalnoLor.Mobile.Views.Collection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrintCollection : mCntPage
    {
        /// <summary>
        /// The page fills the absolute layout through proportional bounds (0,0,1,1), while the
        /// indicator keeps its natural size at the proportional centre (0.5,0.5).
        /// </summary>
        private void InitializeComponent()
        {
            Color headerColor = Color.FromHex("#800000");

            lblSelectPrinterType = new Label { Text = "", TextColor = Color.White };

            SegPrinterType = new SegmentedControl.FormsPlugin.Abstractions.SegmentedControl
            {
                TintColor = Color.White,
                SelectedTextColor = headerColor,
                BackgroundColor = Color.Transparent
            };
            SegPrinterType.Children.Add(new SegmentedControlOption { Text = "Local Yazıcı" });
            SegPrinterType.Children.Add(new SegmentedControlOption { Text = "Bluetooth Yazıcı" });
            SegPrinterType.Children.Add(new SegmentedControlOption { Text = "E-Mail" });

            var header = new StackLayout
            {
                BackgroundColor = headerColor,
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

            double[] fieldColumns = { 3, 0.5, 6.2 };
            var fieldPadding = new Thickness(10, 5, 10, 5);

            // Local printer
            PickerLocalDesignList = CreatePicker("Form Dizayn Seçimi");
            PickerLocalPrinterList = CreatePicker("Yazıcı Seçimi");

            btnStepperMinus = CreateStepperButton(" - ");
            btnStepperMinus.Clicked += btnStepperMinus_Clicked;

            txtPrinterCount = new mNumericEntry
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "1",
                Keyboard = Keyboard.Numeric,
                Style = GetResourceStyle("stlNumericEntryMicro"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            txtPrinterCount.Behaviors.Add(new EntryNumericValidation());

            btnStepperPlus = CreateStepperButton("+");
            btnStepperPlus.Clicked += btnStepperPlus_Clicked;

            var printCountLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { btnStepperMinus, txtPrinterCount, btnStepperPlus }
            };

            btnLocalPrint = CreateActionButton("Yazdır");
            btnLocalPrint.Clicked += btnLocalPrint_Clicked;

            btnShareDocument = CreateActionButton("Paylaş");
            btnShareDocument.Clicked += btnShareDocument_Clicked;

            stackLocalPrinter = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    CreateFieldRow(fieldPadding, fieldColumns, "DİZAYN DOSYASI", PickerLocalDesignList),
                    CreateFieldRow(fieldPadding, fieldColumns, "YAZICI SEÇİMİ", PickerLocalPrinterList),
                    CreateFieldRow(fieldPadding, fieldColumns, "BASKI ADETİ", printCountLayout),
                    CreateButtonRow(btnLocalPrint),
                    CreateButtonRow(btnShareDocument)
                }
            };

            // Bluetooth printer
            PickerBluetoothDesignList = CreatePicker("Form Dizayn Seçimi");
            PickerBluetoothPrinterList = CreatePicker("Yazıcı Seçimi");

            btnBluetoothPrint = CreateActionButton("Yazdır");
            btnBluetoothPrint.Clicked += btnBluetoothPrint_Clicked;

            stackBluetoothPrinter = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    CreateFieldRow(fieldPadding, fieldColumns, "DİZAYN DOSYASI", PickerBluetoothDesignList),
                    CreateFieldRow(fieldPadding, fieldColumns, "YAZICI SEÇİMİ", PickerBluetoothPrinterList),
                    CreateButtonRow(btnBluetoothPrint)
                }
            };

            // E-mail
            PickerMailDesignList = CreatePicker("Form Dizayn Seçimi");
            txtEmailAddress = CreateEmailEntry();
            txtInfoEmailAddress = CreateEmailEntry();
            rbInfoEmail = new Switch { IsToggled = false, HorizontalOptions = LayoutOptions.End };

            btnSendEmail = CreateActionButton("Gönder");
            btnSendEmail.Clicked += btnSendEmail_Clicked;

            stackEmail = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    CreateFieldRow(fieldPadding, fieldColumns, "DİZAYN DOSYASI", PickerMailDesignList),
                    CreateFieldRow(new Thickness(10), new double[] { 3, 0.5, 6.5 }, "E-MAIL ADRESİ", txtEmailAddress),
                    CreateFieldRow(new Thickness(10), new double[] { 3, 0.5, 5, 1.5 }, "BİLGİLENDİRME E-MAİL", txtInfoEmailAddress, rbInfoEmail),
                    CreateButtonRow(btnSendEmail)
                }
            };

            var pageLayout = new StackLayout
            {
                Children =
                {
                    header,
                    new ScrollView
                    {
                        Content = new StackLayout
                        {
                            Children = { stackLocalPrinter, stackBluetoothPrinter, stackEmail }
                        }
                    }
                }
            };
            AbsoluteLayout.SetLayoutFlags(pageLayout, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(pageLayout, new Rectangle(0, 0, 1, 1));

            indicator = new SfBusyIndicator { Style = GetResourceStyle("stlIndicator") };
            AbsoluteLayout.SetLayoutFlags(indicator, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(indicator, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            Content = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { pageLayout, indicator }
            };
        }

        private static Style GetResourceStyle(string key)
        {
            // The cast fails if the resource stored under the key is not a Style.
            return (Style)Application.Current.Resources[key];
        }

        private static Picker CreatePicker(string title)
        {
            return new Picker { Title = title, Style = GetResourceStyle("stlPickerMicro") };
        }

        private static Button CreateStepperButton(string text)
        {
            return new Button
            {
                Text = text,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                Style = GetResourceStyle("stlButtonMicro"),
                HeightRequest = new OnPlatform<double> { iOS = 45, Android = 45 },
                WidthRequest = new OnPlatform<double> { iOS = 40, Android = 40 }
            };
        }

        private static Button CreateActionButton(string text)
        {
            return new Button { Text = text, Style = GetResourceStyle("stlButtonMicro") };
        }

        private static mEntry CreateEmailEntry()
        {
            return new mEntry
            {
                Text = "",
                Style = GetResourceStyle("stlEntryMicro"),
                Placeholder = "E-Mail Adresi.",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
        }

        private static StackLayout CreateButtonRow(Button button)
        {
            return new StackLayout { Padding = new Thickness(10, 25, 10, 0), Children = { button } };
        }

        private static StackLayout CreateFieldRow(Thickness framePadding, double[] columnStars, string caption, params View[] inputs)
        {
            var grid = new Grid();
            // Star widths are proportional. For {3, 0.5, 6.2}, the caption gets 3 of 9.7 shares,
            // about 31% of the row.
            foreach (double star in columnStars)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(star, GridUnitType.Star) });
            }

            var captionLabel = new Label { Text = caption, Style = GetResourceStyle("stlLeftLabelMicro") };
            Grid.SetColumn(captionLabel, 0);
            grid.Children.Add(captionLabel);

            var separatorLabel = new Label { Text = ":", Style = GetResourceStyle("stlLeftLabelMicro") };
            Grid.SetColumn(separatorLabel, 1);
            grid.Children.Add(separatorLabel);

            // Inputs start at column 2, after the caption and colon, so columnStars needs at least
            // inputs.Length + 2 entries. In the notification e-mail row with {3, 0.5, 5, 1.5}, the
            // entry lands in column 2 and the switch in column 3.
            for (int index = 0; index < inputs.Length; index++)
            {
                Grid.SetColumn(inputs[index], index + 2);
                grid.Children.Add(inputs[index]);
            }

            var frame = new Frame
            {
                Style = GetResourceStyle("stlFrame"),
                Padding = framePadding,
                Content = grid
            };

            return new StackLayout { Padding = new Thickness(10, 0, 10, 0), Children = { frame } };
        }
    }
}
