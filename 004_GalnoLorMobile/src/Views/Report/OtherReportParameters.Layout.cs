/*
 * Builds the report parameter page in code: a maroon date-range segment bar and framed rows for
 * the report and end dates, the salesman code and name, and the branch and warehouse pickers,
 * stacked inside a scroll view. That content fills a RelativeLayout, which also holds three
 * tappable action buttons near the bottom right and a busy indicator. Shared helpers build the
 * three-column grids, labels and frames, and look up styles.
 */
using System;
using SegmentedControl.FormsPlugin.Abstractions;
using Syncfusion.SfBusyIndicator.XForms;
using Xamarin.Forms;    
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Report
{
    public partial class OtherReportParameters : CustomControls.mCntPage
    {
        private StackLayout stackMainDate;
        private StackLayout stackDateGroup;
        private SegmentedControl.FormsPlugin.Abstractions.SegmentedControl SegDateControl;
        private StackLayout stackBaslangicTarih;
        private DatePicker dtDate1;
        private StackLayout stackBitisTarih;
        private DatePicker dtDate2;
        private StackLayout stackSalesmanCode;
        private CustomControls.mEntry txtSalesmanCode;
        private Label lblSalesmanName;
        private StackLayout stackBranch;
        private Picker PickerBranch;
        private StackLayout stackWarehouse;
        private Picker PickerWarehouse;
        private Image imgShowReport;
        private StackLayout stackSendEmail;
        private Image imgSendEmail;
        private StackLayout stackShare;
        private Image imgShare;
        private SfBusyIndicator indicator;

        /// <summary>
        /// The content view is added to the RelativeLayout before the buttons and indicator, so
        /// those later children draw on top of the scrolling form.
        /// </summary>
        private void InitializeComponent()
        {
            var maroon = Color.FromRgb(128, 0, 0);

            SegDateControl = new SegmentedControl.FormsPlugin.Abstractions.SegmentedControl
            {
                TintColor = Color.White,
                SelectedTextColor = maroon,
                BackgroundColor = Color.Transparent
            };
            SegDateControl.Children.Add(new SegmentedControlOption { Text = "Bugün" });
            SegDateControl.Children.Add(new SegmentedControlOption { Text = "Bu Hafta" });
            SegDateControl.Children.Add(new SegmentedControlOption { Text = "Bu Ay" });
            SegDateControl.Children.Add(new SegmentedControlOption { Text = "Bu Yıl" });

            var segmentStack = new StackLayout { Spacing = 12, HorizontalOptions = LayoutOptions.FillAndExpand };
            segmentStack.Children.Add(SegDateControl);

            stackDateGroup = new StackLayout { Padding = new Thickness(30, 10, 30, 2) };
            stackDateGroup.Children.Add(segmentStack);

            stackMainDate = new StackLayout { BackgroundColor = maroon };
            stackMainDate.Children.Add(stackDateGroup);

            var mainStack = new StackLayout { Orientation = StackOrientation.Vertical };
            mainStack.Children.Add(stackMainDate);

            // Start date
            var startGrid = CreateParameterGrid(3, 0.5, 6.2);
            startGrid.Children.Add(CreateParameterLabel("RAPOR TARİHİ", 0, 0));
            startGrid.Children.Add(CreateParameterLabel(":", 0, 1));
            dtDate1 = new DatePicker { Style = FindStyle("stlDatePickerMicro") };
            Grid.SetColumn(dtDate1, 2);
            startGrid.Children.Add(dtDate1);

            stackBaslangicTarih = new StackLayout { Padding = new Thickness(10, 0, 10, 0), Margin = new Thickness(0, 10, 0, 0) };
            stackBaslangicTarih.Children.Add(CreateFrame(startGrid, new Thickness(10, 5, 10, 5)));
            mainStack.Children.Add(stackBaslangicTarih);

            // End date
            var endGrid = CreateParameterGrid(3, 0.5, 6.2);
            endGrid.Children.Add(CreateParameterLabel("BİTİŞ TARİHİ", 0, 0));
            endGrid.Children.Add(CreateParameterLabel(":", 0, 1));
            dtDate2 = new DatePicker { Style = FindStyle("stlDatePickerMicro") };
            Grid.SetColumn(dtDate2, 2);
            endGrid.Children.Add(dtDate2);

            stackBitisTarih = new StackLayout { Padding = new Thickness(10, 0, 10, 0) };
            stackBitisTarih.Children.Add(CreateFrame(endGrid, new Thickness(10, 5, 10, 5)));
            mainStack.Children.Add(stackBitisTarih);

            // Salesman
            var salesmanGrid = CreateParameterGrid(3, 0.5, 6.2);
            salesmanGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            salesmanGrid.Children.Add(CreateParameterLabel("PLASİYER KODU", 0, 0));
            salesmanGrid.Children.Add(CreateParameterLabel(":", 0, 1));

            txtSalesmanCode = new CustomControls.mEntry { Text = "" };
            Grid.SetRow(txtSalesmanCode, 0);
            Grid.SetColumn(txtSalesmanCode, 2);
            txtSalesmanCode.Style = FindStyle("stlEntryMicro");
            txtSalesmanCode.TextColor = Color.Black;
            txtSalesmanCode.Focused += txtSalesmanCode_Focused;
            txtSalesmanCode.Behaviors.Add(new CustomControls.EntryUpperCase());
            salesmanGrid.Children.Add(txtSalesmanCode);

            salesmanGrid.Children.Add(CreateParameterLabel("PLASİYER ADI", 1, 0));
            salesmanGrid.Children.Add(CreateParameterLabel(":", 1, 1));

            lblSalesmanName = CreateParameterLabel("", 1, 2);
            lblSalesmanName.VerticalOptions = LayoutOptions.CenterAndExpand;
            lblSalesmanName.HorizontalOptions = LayoutOptions.FillAndExpand;
            lblSalesmanName.HorizontalTextAlignment = TextAlignment.Start;
            lblSalesmanName.VerticalTextAlignment = TextAlignment.Center;
            salesmanGrid.Children.Add(lblSalesmanName);

            stackSalesmanCode = new StackLayout
            {
                Padding = new Thickness(10, 0, 10, 0),
                Margin = new Thickness(0, 0, 0, 2),
                Orientation = StackOrientation.Vertical
            };
            stackSalesmanCode.Children.Add(CreateFrame(salesmanGrid, new Thickness(10, 12, 10, 12)));
            mainStack.Children.Add(stackSalesmanCode);

            // Branch
            var branchGrid = CreateParameterGrid(3, 0.2, 6.8);
            branchGrid.Children.Add(CreateParameterLabel("İŞYERİ", 0, 0));
            branchGrid.Children.Add(CreateParameterLabel(":", 0, 1));
            PickerBranch = new Picker { Title = "İşyeri Seçiniz.", Style = FindStyle("stlPickerMicro") };
            PickerBranch.SelectedIndexChanged += PickerBranch_SelectedIndexChanged;
            Grid.SetColumn(PickerBranch, 2);
            branchGrid.Children.Add(PickerBranch);

            stackBranch = new StackLayout { Padding = new Thickness(10, 0, 10, 0) };
            stackBranch.Children.Add(CreateFrame(branchGrid, new Thickness(12, 5, 12, 5)));
            mainStack.Children.Add(stackBranch);

            // Warehouse
            var warehouseGrid = CreateParameterGrid(3, 0.2, 6.8);
            warehouseGrid.Children.Add(CreateParameterLabel("DEPO", 0, 0));
            warehouseGrid.Children.Add(CreateParameterLabel(":", 0, 1));
            PickerWarehouse = new Picker { Title = "Depo Seçiniz.", Style = FindStyle("stlPickerMicro") };
            Grid.SetColumn(PickerWarehouse, 2);
            warehouseGrid.Children.Add(PickerWarehouse);

            stackWarehouse = new StackLayout { Padding = new Thickness(10, 0, 10, 0), Margin = new Thickness(0, 0, 0, 5) };
            stackWarehouse.Children.Add(CreateFrame(warehouseGrid, new Thickness(12, 5, 12, 5)));
            mainStack.Children.Add(stackWarehouse);

            var scrollView = new ScrollView { Content = mainStack };
            var outerStack = new StackLayout();
            outerStack.Children.Add(scrollView);
            var contentView = new ContentView { Content = outerStack };

            var rootLayout = new RelativeLayout();
            RelativeLayout.SetWidthConstraint(contentView, Constraint.RelativeToParent(parent => parent.Width));
            RelativeLayout.SetHeightConstraint(contentView, Constraint.RelativeToParent(parent => parent.Height));
            ((System.Collections.Generic.ICollection<View>)rootLayout.Children).Add(contentView);

            // Action buttons
            imgShowReport = new Image { Source = "ShowReport.png", VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
            var stackShowReport = CreateActionStack(imgShowReport, "Görüntüle", imgShowReport_Tapped);
            AddAtBottom(rootLayout, stackShowReport, 60);

            imgSendEmail = new Image { Source = "EMail.png", VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
            stackSendEmail = CreateActionStack(imgSendEmail, "E-mail", imgSendEmail_Tapped);
            AddAtBottom(rootLayout, stackSendEmail, 130);

            imgShare = new Image { Source = "Share.png", VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
            stackShare = CreateActionStack(imgShare, "Paylaş", imgShare_Tapped);
            AddAtBottom(rootLayout, stackShare, 200);

            indicator = new SfBusyIndicator();
            RelativeLayout.SetXConstraint(indicator, Constraint.RelativeToParent(parent => parent.Width * 0.38 - 25));
            RelativeLayout.SetYConstraint(indicator, Constraint.RelativeToParent(parent => parent.Height * 0.38 - 25));
            indicator.Style = FindStyle("stlIndicator");
            ((System.Collections.Generic.ICollection<View>)rootLayout.Children).Add(indicator);

            Content = rootLayout;
        }

        /// <summary>
        /// Page resources are searched first. If the key is not found there, the application
        /// dictionary is indexed. In both cases the value is cast to Style.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }

        /// <summary>
        /// Star widths share space by ratio. For example, 3, 0.5 and 6.2 sum to 9.7, giving the
        /// label column about 31% of the width, the separator about 5% and the value about 64%.
        /// </summary>
        private static Grid CreateParameterGrid(double labelWidth, double separatorWidth, double valueWidth)
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(labelWidth, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(separatorWidth, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(valueWidth, GridUnitType.Star) });
            return grid;
        }

        private Label CreateParameterLabel(string text, int row, int column)
        {
            var label = new Label { Text = text, Style = FindStyle("stlLeftLabelMicro") };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, column);
            return label;
        }

        private Frame CreateFrame(Grid grid, Thickness padding)
        {
            return new Frame { Style = FindStyle("stlFrame"), Padding = padding, Content = grid };
        }

        /// <summary>
        /// The tap recognizer is attached only to the image, so tapping the caption label does not
        /// raise the handler.
        /// </summary>
        private StackLayout CreateActionStack(Image image, string caption, EventHandler tapped)
        {
            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += tapped;
            image.GestureRecognizers.Add(tapGesture);

            var stack = new StackLayout();
            stack.Children.Add(image);
            stack.Children.Add(new Label
            {
                Text = caption,
                Style = FindStyle("stlLeftLabelMicro"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.Maroon
            });
            return stack;
        }

        /// <summary>
        /// All buttons share y = parent height − 75. With a width of 400 and an offset of 130, x is
        /// 270. The offsets 60, 130 and 200 place the buttons 70 apart, with the show-report button
        /// furthest right.
        /// </summary>
        private static void AddAtBottom(RelativeLayout layout, View view, double rightOffset)
        {
            RelativeLayout.SetXConstraint(view, Constraint.RelativeToParent(parent => parent.Width - rightOffset));
            RelativeLayout.SetYConstraint(view, Constraint.RelativeToParent(parent => parent.Height - 75));
            ((System.Collections.Generic.ICollection<View>)layout.Children).Add(view);
        }
    }
}
