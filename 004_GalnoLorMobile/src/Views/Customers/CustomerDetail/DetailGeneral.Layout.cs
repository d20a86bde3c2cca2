/*
 * Builds the customer's general detail tab in code as a scrolling column of framed rows. Each row
 * has a caption, a colon and a value label bound to one property of the page's BindingContext.
 * InitializeComponent assembles the rows through CreateDetailRow and keeps the balance row and the
 * balance and e-invoice value labels in fields. The constructor then replaces the fixed title with
 * the localized one.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalnoLor.EntityMain;
using GalnoLor.Mobile.Common.Library;
using Rg.Plugins.Popup.Services;

namespace GalnoLor.Mobile.Views.Customers.CustomerDetail
{
    public partial class DetailGeneral : CustomControls.mCntPage
    {
        /// <summary>
        /// These are assigned once in InitializeComponent and stay null until it runs.
        /// </summary>
        StackLayout stackCustomerBalance;
        Label lblBakiye, lblEfatura;

        public DetailGeneral()
        {
            InitializeComponent();

            // This must follow InitializeComponent, which sets a fixed title that this line
            // replaces with the localized one.
            Title = ResourceLanguage.Current.General;
        }

        /// <summary>
        /// Rows appear top to bottom in the order they are added. The empty stack with a 20-unit
        /// top margin only adds space after the last row.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Genel";

            var detailStack = new StackLayout();

            detailStack.Children.Add(CreateDetailRow("CARİ KODU", "CODE", out _));
            detailStack.Children.Add(CreateDetailRow("CARİ ÜNVANI", "DEFINITION_", out _));
            detailStack.Children.Add(CreateDetailRow("VERGİ DAİRE", "TAXOFFICE", out _));
            detailStack.Children.Add(CreateDetailRow("VERGİ NO", "TAXNR", out _));
            detailStack.Children.Add(CreateDetailRow("TCK NO", "TCKNO", out _));

            stackCustomerBalance = CreateDetailRow("BAKİYE", "BALANCE", out Label balanceLabel);
            lblBakiye = balanceLabel;
            detailStack.Children.Add(stackCustomerBalance);

            detailStack.Children.Add(CreateDetailRow("E-FATURA", "CAREFATFLAG", out Label eInvoiceLabel));
            lblEfatura = eInvoiceLabel;

            detailStack.Children.Add(CreateDetailRow("ÖZELKOD-1", "SPECODE", out _));
            detailStack.Children.Add(CreateDetailRow("ÖZELKOD-2", "SPECODE2", out _));
            detailStack.Children.Add(CreateDetailRow("ÖZELKOD-3", "SPECODE3", out _));
            detailStack.Children.Add(CreateDetailRow("ÖZELKOD-4", "SPECODE4", out _));
            detailStack.Children.Add(CreateDetailRow("ÖZELKOD-5", "SPECODE5", out _));

            detailStack.Children.Add(new StackLayout { Margin = new Thickness(0, 20, 0, 0) });

            var rootStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.WhiteSmoke,
                Padding = new Thickness(7, 10, 7, 0)
            };
            rootStack.Children.Add(new ScrollView { Content = detailStack });

            Content = rootStack;
        }

        /// <summary>
        /// The method returns the wrapping row rather than the frame. The out label lets a caller
        /// keep the bound value label, as the balance and e-invoice rows do.
        /// </summary>
        private StackLayout CreateDetailRow(string caption, string bindingPath, out Label valueLabel)
        {
            // The indexer throws if the application resources lack this key, so the page fails to
            // build.
            var labelStyle = (Style)Application.Current.Resources["stlLeftLabelMicro"];

            var grid = new Grid();
            // Star widths 2:1:7 give the caption 20%, the colon 10% and the value 70% of the row
            // width.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });

            grid.Children.Add(new Label { Text = caption, Style = labelStyle }, 0, 0);
            grid.Children.Add(new Label { Text = ":", Style = labelStyle }, 1, 0);

            valueLabel = new Label { Style = labelStyle };
            // The path resolves against the page's BindingContext, so the value stays empty until
            // a context is assigned.
            valueLabel.SetBinding(Label.TextProperty, bindingPath);
            // Column 2 is the 70% star column, so long values get most of the row width.
            grid.Children.Add(valueLabel, 2, 0);

            var frame = new Frame
            {
                Style = (Style)Application.Current.Resources["stlFrame"],
                Padding = new Thickness(15),
                Content = grid
            };

            // The 1-unit margin on this wrapper keeps neighbouring frames from touching.
            var row = new StackLayout { Margin = new Thickness(1) };
            row.Children.Add(frame);
            return row;
        }
    }
}
