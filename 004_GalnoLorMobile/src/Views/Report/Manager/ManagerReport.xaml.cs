/*
 * Builds a manager dashboard page in code: a header with period segments and begin and end date
 * pickers sits above a scrolling list of tappable cards for cash, bank, check, bond, invoice and
 * order totals. Picking a date fetches the summary for that range through wReports and makes it
 * the BindingContext, so each card label updates through its binding path. Choosing a segment only
 * moves the pickers, and their DateSelected events trigger the fetch. Tapping a card opens a
 * detail page. InitializeComponent must run first, since it creates and assigns every control
 * field the other methods use.
 */
using System;
using System.Collections.Generic;

using GalnoLor.EntityMain.Report;
using GalnoLor.EntityMain.Report.Bank;
using GalnoLor.EntityMain.Report.Cash;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.Report.Customer.CheckBond;
using GalnoLor.Mobile.Model.Report.Manager;
using GalnoLor.Mobile.Views.Report.Reports;
using GalnoLor.Mobile.Worker.Reports;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SegmentedControl.FormsPlugin.Abstractions;
using Syncfusion.SfBusyIndicator.XForms;

namespace GalnoLor.Mobile.Views.Report.Manager
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManagerReport : CustomControls.mCntPage
    {
        private static readonly Color HeaderColor = Color.FromHex("#800000");

        /// <summary>
        /// These fields stay null until the end of InitializeComponent assigns them.
        /// </summary>
        StackLayout stackDateGroup, stackMain, stackCashProcess, stackBankProcess, stackCheckProcess, stackBondProcess, stackInvoiceProcess, stackOrderProcess;
        global::SegmentedControl.FormsPlugin.Abstractions.SegmentedControl SegDateControl;
        DatePicker dtBeginDate, dtEndDate;
        SfBusyIndicator indicator;

        public ManagerReport()
        {
            // Must come first, because the next lines use SegDateControl and the pickers that this
            // call creates.
            InitializeComponent();
            Title = "Yönetici Raporu";
            SegDateControl.ValueChanged += SegDateControl_ValueChanged;
            // The pickers were wired to DateSelected inside InitializeComponent, so a date change
            // here already requests the report. The explicit GetReport call below makes sure a
            // first load happens either way.
            dtBeginDate.Date = DateTime.Today;
            dtEndDate.Date = DateTime.Today;
            GetReport();
        }

        private void SegDateControl_ValueChanged(object sender, EventArgs e)
        {
            string date1 = "", date2 = "";
            // The selected index follows the order the options were added in InitializeComponent.
            // The dates come back as screen-formatted strings and are parsed back to DateTime.
            sData.GetDateStringForReport(SegDateControl.SelectedSegment, out date1, out date2);
            // Nothing is fetched directly here. Each picker whose date changes raises
            // DateSelected, which calls GetReport, so one segment change can send up to two
            // requests.
            dtBeginDate.Date = sData.DateTimeFromScreen(date1); dtEndDate.Date = sData.DateTimeFromScreen(date2);
        }

        private void dtBeginDate_DateSelected(object sender, DateChangedEventArgs e) { GetReport(); }

        private void dtEndDate_DateSelected(object sender, DateChangedEventArgs e) { GetReport(); }

        /// <summary>
        /// The figures of the date range from the server (Report/ManagerMainReport) become the page's BindingContext.
        /// </summary>
        private async void GetReport()
        {
            sData.showIndicator(indicator);
            using (wReports wrp = new wReports())
            {
                // ReportName is empty here. The detail taps name their own reports instead.
                eOperationResult<eManagerMainReport> result = await wrp.ManagerMainReport(Parameters(""));
                // ReturnData is turned back into JSON text and deserialized into
                // eManagerMainReport. The card labels bind to its properties by name, for example
                // CashInputTotal.
                if (result.IsSucceeded && result.ReturnData != null)
                    BindingContext = JsonConvert.DeserializeObject<eManagerMainReport>(result.ReturnData.ToString());
                else
                    sData.ShortMessage(result.Message);
            }
            sData.hideIndicator(indicator);
        }

        private eReportParameter Parameters(string ReportName)
        {
            eReportParameter p = new eReportParameter();
            p.ReportName = ReportName;
            // Taking .Date drops the time part, so both bounds are sent as midnight of the chosen
            // day.
            p.Date1 = dtBeginDate.Date.Date;
            p.Date2 = dtEndDate.Date.Date;
            p.IsEMailVisible = false;
            return p;
        }

        private async void TapCash_Tapped(object sender, EventArgs e) { await Navigation.PushAsync(new ReportPage(Parameters("CashLineDetail"), new eCashLine())); }

        private async void TapBank_Tapped(object sender, EventArgs e) { await Navigation.PushAsync(new ReportPage(Parameters("BankLineDetail"), new eBankLine())); }

        private async void TapCheck_Tapped(object sender, EventArgs e)
        {
            eReportParameter p = Parameters("CheckDetail");
            // The check and bond details share ReportPage and eCCheckBondLines and differ only in
            // report name and GeneralCode.
            p.GeneralCode = "1";
            await Navigation.PushAsync(new ReportPage(p, new eCCheckBondLines()));
        }

        private async void TapBond_Tapped(object sender, EventArgs e)
        {
            eReportParameter p = Parameters("BondDetail");
            p.GeneralCode = "2";
            await Navigation.PushAsync(new ReportPage(p, new eCCheckBondLines()));
        }

        /// <summary>
        /// The invoice and order cards pass null and not the current date range.
        /// </summary>
        private async void TapInvoice_Tapped(object sender, EventArgs e) { await Navigation.PushAsync(new InvoiceReports(null)); }

        private async void TapOrder_Tapped(object sender, EventArgs e) { await Navigation.PushAsync(new OrdersReports(null)); }

        /// <summary>
        /// Builds the visual tree in code. The RelativeLayout holds the content sized to the
        /// parent, and the busy indicator is added after it so it draws on top. The indicator sits
        /// at 38% of the width and height minus 25; on a 400x800 page that is x=127, y=279.
        /// </summary>
        private void InitializeComponent()
        {
            var rootLayout = new RelativeLayout();

            var contentView = new ContentView();
            RelativeLayout.SetWidthConstraint(contentView, Constraint.RelativeToParent(parent => parent.Width));
            RelativeLayout.SetHeightConstraint(contentView, Constraint.RelativeToParent(parent => parent.Height));

            var pageStack = new StackLayout();

            var headerStack = new StackLayout { BackgroundColor = HeaderColor };

            var dateGroup = new StackLayout { Padding = new Thickness(30, 10, 30, 2) };

            var segmentStack = new StackLayout
            {
                Spacing = 12,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var segmentControl = new global::SegmentedControl.FormsPlugin.Abstractions.SegmentedControl
            {
                TintColor = Color.White,
                SelectedTextColor = HeaderColor,
                BackgroundColor = Color.Transparent
            };
            segmentControl.Children.Add(new SegmentedControlOption { Text = "Bugün" });
            segmentControl.Children.Add(new SegmentedControlOption { Text = "Bu Hafta" });
            segmentControl.Children.Add(new SegmentedControlOption { Text = "Bu Ay" });
            segmentControl.Children.Add(new SegmentedControlOption { Text = "Bu Yıl" });
            segmentStack.Children.Add(segmentControl);
            dateGroup.Children.Add(segmentStack);

            var dateStack = new StackLayout
            {
                Padding = new Thickness(0, 10, 0, 5),
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var beginDate = CreateDatePicker();
            beginDate.DateSelected += dtBeginDate_DateSelected;
            var endDate = CreateDatePicker();
            endDate.DateSelected += dtEndDate_DateSelected;

            dateStack.Children.Add(CreateDateLabel("Başlangıç"));
            dateStack.Children.Add(beginDate);
            dateStack.Children.Add(CreateDateLabel("Bitiş"));
            dateStack.Children.Add(endDate);
            dateGroup.Children.Add(dateStack);

            headerStack.Children.Add(dateGroup);
            pageStack.Children.Add(headerStack);

            var bodyStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(3)
            };

            var scrollView = new ScrollView();
            var mainStack = new StackLayout();

            var cashStack = CreateReportCard("Cash.png", "KASA DURUMU", TapCash_Tapped,
                ("Girişler Toplamı : {0:N2}", "CashInputTotal"),
                ("Çıkışlar Toplamı : {0:N2}", "CashOutputTotal"),
                ("Fark : {0:N2}", "CashBalance"));
            mainStack.Children.Add(cashStack);

            var bankStack = CreateReportCard("Bank.png", "BANKA DURUMU", TapBank_Tapped,
                ("Girişler Toplamı : {0:N2}", "BankInputTotal"),
                ("Çıkışlar Toplamı : {0:N2}", "BankOutputTotal"),
                ("Fark : {0:N2}", "BankBalance"));
            mainStack.Children.Add(bankStack);

            var checkStack = CreateReportCard("Check.png", "ÇEK DURUMU", TapCheck_Tapped,
                ("Portföydeki Çekler : {0:N2}", "CheckInputTotal"),
                ("Firma Çekleri : {0:N2}", "CheckOutputTotal"));
            mainStack.Children.Add(checkStack);

            var bondStack = CreateReportCard("Bond.png", "SENET DURUMU", TapBond_Tapped,
                ("Portföydeki Senetler : {0:N2}", "BondInputTotal"),
                ("Verilen Firma Senetleri : {0:N2}", "BondOutputTotal"));
            mainStack.Children.Add(bondStack);

            var invoiceStack = CreateReportCard("invoiceMenu.png", "FATURA İŞLEMLERİ", TapInvoice_Tapped,
                ("Satış Faturaları : {0:N2}", "InvoiceOutputTotal"),
                ("Alış Faturaları  : {0:N2}", "InvoiceInputTotal"));
            mainStack.Children.Add(invoiceStack);

            var orderStack = CreateReportCard("orderMenu.png", "SİPARİŞ İŞLEMLERİ", TapOrder_Tapped,
                ("Satış Siparişleri : {0:N2}", "OrderOutputTotal"),
                ("Alış Siparişleri  : {0:N2}", "OrderInputTotal"));
            mainStack.Children.Add(orderStack);

            scrollView.Content = mainStack;
            bodyStack.Children.Add(scrollView);
            pageStack.Children.Add(bodyStack);

            contentView.Content = pageStack;
            ((ICollection<View>)rootLayout.Children).Add(contentView);

            var busyIndicator = new SfBusyIndicator();
            RelativeLayout.SetXConstraint(busyIndicator, Constraint.RelativeToParent(parent => parent.Width * 0.38 - 25));
            RelativeLayout.SetYConstraint(busyIndicator, Constraint.RelativeToParent(parent => parent.Height * 0.38 - 25));
            busyIndicator.Style = FindStyle("stlIndicator");
            ((ICollection<View>)rootLayout.Children).Add(busyIndicator);

            stackDateGroup = dateGroup;
            SegDateControl = segmentControl;
            dtBeginDate = beginDate;
            dtEndDate = endDate;
            stackMain = mainStack;
            stackCashProcess = cashStack;
            stackBankProcess = bankStack;
            stackCheckProcess = checkStack;
            stackBondProcess = bondStack;
            stackInvoiceProcess = invoiceStack;
            stackOrderProcess = orderStack;
            indicator = busyIndicator;

            Content = rootLayout;
        }

        /// <summary>
        /// If the style key is missing, Style is null and only the explicit settings apply.
        /// </summary>
        private static Label CreateDateLabel(string text)
        {
            return new Label
            {
                Text = text,
                Style = FindStyle("stlLeftLabelMicro"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.White
            };
        }

        private static DatePicker CreateDatePicker()
        {
            return new DatePicker
            {
                Style = FindStyle("stlDatePickerMicro"),
                BackgroundColor = HeaderColor,
                TextColor = Color.White,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(DatePicker))
            };
        }

        private static StackLayout CreateReportCard(string icon, string title, EventHandler tapped, params (string Format, string Path)[] lines)
        {
            var cardStack = new StackLayout { Margin = new Thickness(2) };

            var frame = new Frame
            {
                Style = FindStyle("stlFrame"),
                Padding = new Thickness(6)
            };

            // The recognizer sits on the frame, so a tap anywhere on the card calls the handler.
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            frame.GestureRecognizers.Add(tap);

            var grid = new Grid();
            // Star widths of 2:6:2 split the card; a card 300 units wide gets columns of 60, 180
            // and 60.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            var iconStack = new StackLayout();
            Grid.SetColumn(iconStack, 0);
            iconStack.Children.Add(new Image
            {
                Source = icon,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            });
            grid.Children.Add(iconStack);

            var textStack = new StackLayout();
            Grid.SetColumn(textStack, 1);
            textStack.Children.Add(new Label
            {
                Text = title,
                Style = FindStyle("stlLeftLabelMicro"),
                FontAttributes = FontAttributes.Bold
            });

            var valueStack = new StackLayout { Orientation = StackOrientation.Vertical };
            foreach (var line in lines)
            {
                var valueLabel = new Label { Style = FindStyle("stlLeftLabelMicro") };
                // Each line binds to a BindingContext property by path, so the labels stay empty
                // until GetReport sets a context. The format {0:N2} shows two decimals with group
                // separators, for example 1234.5 as 1,234.50 under an English culture.
                valueLabel.SetBinding(Label.TextProperty, new Binding(line.Path, stringFormat: line.Format));
                valueStack.Children.Add(valueLabel);
            }
            textStack.Children.Add(valueStack);
            grid.Children.Add(textStack);

            var arrowStack = new StackLayout();
            Grid.SetColumn(arrowStack, 2);
            arrowStack.Children.Add(new Image
            {
                Source = "arrowreportsMenu.png",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End
            });
            grid.Children.Add(arrowStack);

            frame.Content = grid;
            cardStack.Children.Add(frame);
            return cardStack;
        }

        private static Style FindStyle(string key)
        {
            object value;
            // Returns null when there is no current application, no resources, no such key, or a
            // value that is not a Style.
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
