/*
 * Builds the visit page's view tree in code: a scrollable column of framed caption/value rows
 * bound by name to the page's binding context, followed by GPS and save buttons and a busy
 * indicator. InitializeComponent assembles it through small factory helpers that share one
 * three-column grid shape and resolve styles by key. The attachment frame sends taps to
 * frmAttacment_Tapped, and the two buttons send clicks to btnGetGPS_Clicked and
 * btnSaveVisit_Clicked.
 */
using GalnoLor.EntityMain;
using Plugin.Messaging;
using Syncfusion.SfBusyIndicator.XForms;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Visit
{
    public partial class VisitPage : CustomControls.mCntPage
    {
        private StackLayout stackManin;
        private Frame frmCustomerInfo;
        private Label lblCustomerCode;
        private CustomControls.mEntry txtCustomerName;
        private CustomControls.mEditor txtAddress;
        private CustomControls.mEntry txtCity;
        private CustomControls.mEntry txtTown;
        private CustomControls.mEntry txtCountry;
        private Picker PickerVisitType;
        private Picker PickerCustomerType;
        private Picker PickerDepartment;
        private CustomControls.mEntry txtVisitAuthorizedPerson;
        private StackLayout stackMiniPictures;
        private StackLayout stackImages;
        private CustomControls.mEditor txtNotes;
        private Button btnGetGPS;
        private Button btnSaveVisit;
        private SfBusyIndicator indicator;

        /// <summary>
        /// Assigns every field declared above, so they stay null until this runs; Content is set
        /// only at the end, once the tree is complete.
        /// </summary>
        void InitializeComponent()
        {
            var fieldsStack = new StackLayout { Orientation = StackOrientation.Vertical };

            lblCustomerCode = new Label { Style = FindStyle("stlLeftLabelMicro") };
            lblCustomerCode.SetBinding(Label.TextProperty, "CustomerCode");
            txtCustomerName = CreateEntry("CustomerName");
            var customerGrid = CreateFieldGrid();
            customerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            AddField(customerGrid, "KOD", lblCustomerCode, 0);
            AddField(customerGrid, "ÜNVAN", txtCustomerName, 1);
            frmCustomerInfo = CreateFrame(customerGrid, new Thickness(10, 10, 10, 10));
            fieldsStack.Children.Add(new StackLayout
            {
                Padding = new Thickness(10, 0, 10, 0),
                Margin = new Thickness(0, 10, 0, 1),
                Orientation = StackOrientation.Vertical,
                Children = { frmCustomerInfo }
            });

            txtAddress = CreateEditor("Address", 75);
            AddSection(fieldsStack, "ADRES", txtAddress);

            txtCity = CreateEntry("City");
            AddSection(fieldsStack, "İL", txtCity);

            txtTown = CreateEntry("Town");
            AddSection(fieldsStack, "İLÇE", txtTown);

            txtCountry = CreateEntry("Country");
            AddSection(fieldsStack, "ÜLKE", txtCountry);

            PickerVisitType = CreatePicker("Ziyaret Sebebi");
            AddSection(fieldsStack, "ZİYARET SEBEBİ", PickerVisitType);

            PickerCustomerType = CreatePicker("Müşteri Tipi Seçiniz.");
            AddSection(fieldsStack, "MÜŞTERİ TİPİ", PickerCustomerType);

            PickerDepartment = CreatePicker("Bölüm Seçiniz.");
            AddSection(fieldsStack, "DEPARTMAN", PickerDepartment);

            txtVisitAuthorizedPerson = CreateEntry("AuthorizedPerson");
            AddSection(fieldsStack, "İLGİLİ KİŞİ", txtVisitAuthorizedPerson);

            stackImages = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 64,
                Spacing = 20
            };
            stackMiniPictures = new StackLayout
            {
                Padding = new Thickness(10, 0, 10, 0),
                Children = { new ScrollView { Orientation = ScrollOrientation.Horizontal, Content = stackImages } }
            };
            var attachmentGrid = CreateFieldGrid();
            AddField(attachmentGrid, "EKLER (+)", stackMiniPictures, 0);
            var attachmentFrame = CreateFrame(attachmentGrid, new Thickness(10, 5, 10, 5));
            attachmentFrame.Margin = new Thickness(2);
            var attachmentTap = new TapGestureRecognizer();
            attachmentTap.Tapped += frmAttacment_Tapped;
            attachmentFrame.GestureRecognizers.Add(attachmentTap);
            fieldsStack.Children.Add(new StackLayout { Padding = new Thickness(10, 0, 10, 0), Children = { attachmentFrame } });

            txtNotes = CreateEditor("Notes", 100);
            var notesGrid = CreateFieldGrid();
            AddField(notesGrid, "NOTLAR", txtNotes, 0);
            var notesFrame = CreateFrame(notesGrid, new Thickness(10, 5, 10, 5));
            notesFrame.Margin = new Thickness(2);
            fieldsStack.Children.Add(new StackLayout { Padding = new Thickness(10, 0, 10, 0), Children = { notesFrame } });

            stackManin = new StackLayout { Orientation = StackOrientation.Vertical };
            stackManin.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children = { new ScrollView { Content = fieldsStack } }
            });

            btnGetGPS = new Button { Margin = new Thickness(2), Text = "Adres Bul", Style = FindStyle("stlButtonMicro") };
            btnGetGPS.Clicked += btnGetGPS_Clicked;
            btnSaveVisit = new Button { Margin = new Thickness(2), Text = "Ziyareti Tamamla", Style = FindStyle("stlButtonMicro") };
            btnSaveVisit.Clicked += btnSaveVisit_Clicked;
            stackManin.Children.Add(new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                Padding = new Thickness(10),
                Orientation = StackOrientation.Vertical,
                Children = { btnGetGPS, btnSaveVisit }
            });

            indicator = new SfBusyIndicator { Style = FindStyle("stlIndicator") };
            stackManin.Children.Add(new StackLayout { Children = { indicator } });

            Content = stackManin;
        }

        /// <summary>
        /// Looks in the page's own resources first and falls back to the application's. The
        /// fallback indexer throws if the key is missing there too, and the cast throws if the
        /// value is not a Style.
        /// </summary>
        Style FindStyle(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }

        Grid CreateFieldGrid()
        {
            var grid = new Grid();
            // The weights add to 10 stars: the caption gets 25% of the width, the colon 5% and the
            // field 70%.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });
            return grid;
        }

        Label CreateLabel(string text)
        {
            return new Label { Text = text, Style = FindStyle("stlLeftLabelMicro") };
        }

        /// <summary>
        /// Puts the caption in column 0, a ":" label in column 1 and the field in column 2, all on
        /// the given row.
        /// </summary>
        void AddField(Grid grid, string caption, View field, int row)
        {
            var captionLabel = CreateLabel(caption);
            Grid.SetColumn(captionLabel, 0);
            Grid.SetRow(captionLabel, row);
            grid.Children.Add(captionLabel);

            var separator = CreateLabel(":");
            Grid.SetColumn(separator, 1);
            Grid.SetRow(separator, row);
            grid.Children.Add(separator);

            Grid.SetColumn(field, 2);
            Grid.SetRow(field, row);
            grid.Children.Add(field);
        }

        Frame CreateFrame(View content, Thickness padding)
        {
            return new Frame { Style = FindStyle("stlFrame"), Padding = padding, Content = content };
        }

        /// <summary>
        /// Wraps a single-row grid in a frame with 10 units of side padding, the same layout the
        /// customer, attachment and notes frames use.
        /// </summary>
        void AddSection(StackLayout parent, string caption, View field)
        {
            var grid = CreateFieldGrid();
            AddField(grid, caption, field, 0);
            var frame = CreateFrame(grid, new Thickness(10, 5, 10, 5));
            parent.Children.Add(new StackLayout { Padding = new Thickness(10, 0, 10, 0), Children = { frame } });
        }

        CustomControls.mEntry CreateEntry(string bindingPath)
        {
            var entry = new CustomControls.mEntry
            {
                Keyboard = Keyboard.Default,
                Style = FindStyle("stlEntryMicro"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start
            };
            // No source is set, so the path resolves against the BindingContext the entry inherits
            // from the page.
            entry.SetBinding(Entry.TextProperty, bindingPath);
            // Every entry made here gets EntryUpperCase; editors and pickers do not.
            entry.Behaviors.Add(new CustomControls.EntryUpperCase());
            return entry;
        }

        CustomControls.mEditor CreateEditor(string bindingPath, double height)
        {
            var editor = new CustomControls.mEditor
            {
                Style = FindStyle("stlEditorMicro"),
                HeightRequest = height
            };
            editor.SetBinding(Editor.TextProperty, bindingPath);
            return editor;
        }

        Picker CreatePicker(string title)
        {
            // The picker gets no items or binding here, and its title shows until something is
            // selected.
            return new Picker { Title = title, Style = FindStyle("stlPickerMicro") };
        }
    }


}
