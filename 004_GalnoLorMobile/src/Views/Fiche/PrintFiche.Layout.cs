/*
 * Builds the print page's whole view tree in code: a dark red header with a three-option segmented
 * control sits above a scrolling column holding three panels, one for local printing, one for
 * Bluetooth printing and one for e-mail. Each panel is made from shared helpers that create styled
 * pickers and buttons, and label-colon-control grids wrapped in framed, padded stacks. The main
 * stack, a centred busy indicator and a bottom-left image are layered in an AbsoluteLayout, which
 * becomes the page content. Button clicks and the image tap are wired to handlers as the controls
 * are created.
 */
#region Using Directives

using System;
using System.Linq;

using SegmentedControl.FormsPlugin.Abstractions;

using Syncfusion.SfBusyIndicator.XForms;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GalnoLor.Mobile.Services;
using GalnoLor.Mobile.CustomControls;

#endregion

namespace GalnoLor.Mobile.Views.Fiche
{
    public partial class PrintFiche : mCntPage
    {
        #region Layout

        /// <summary>
        /// Controls are kept as fields so the page's handlers can read and change them; each stays
        /// null until InitializeComponent assigns it.
        /// </summary>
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
        /// Style lookups run while the controls are built, so every style key used here must
        /// already exist in the page or application resources.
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

        /// <summary>
        /// Star(3), Star(0.5), Star(6.2) share a row by weight: out of 9.7 units, the label gets
        /// about 31%, the colon about 5% and the control about 64%.
        /// </summary>
        static GridLength Star(double value)
        {
            return new GridLength(value, GridUnitType.Star);
        }

        Style GetStyle(string key)
        {
            // Page resources are checked first, so a page-level style wins over an application one
            // with the same key.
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
        /// The label always goes in column 0, the colon in column 1 and the control in column 2, so
        /// at least three widths are needed. A fourth width, as in the info e-mail grid, leaves a
        /// column for the caller to fill.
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

        /// <summary>
        /// The outer stack adds 10 units of side margin, and framePadding sets the space inside the
        /// frame around the grid.
        /// </summary>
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

        /// <summary>
        /// The 25-unit top padding separates each button from the section above it.
        /// </summary>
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
