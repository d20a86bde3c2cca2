/*
 * A popup that shows one fiche's header and its item lines, or a bare list of stock lines. The
 * constructor stores the lines and header, fills the list through DetailItemLine and binds the
 * header. The segmented control switches between the line list and the header view. The search bar
 * re-filters the stored lines on each keystroke. Each row adjusts its optional sections as it
 * appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.lorlarixProcess.ItemLine;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Fiche.Search
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popFicheDetail : Rg.Plugins.Popup.Pages.PopupPage
    {
        eTempFiche _Fiche;
        List<eTempItemLine> _Line;
        Boolean _FromOrderTracking = false;

        /// <summary>
        /// Fields are set only when Fiche is non-null, so a null fiche leaves the list source null.
        /// The handler is attached after InitializeComponent because SegmentControl exists only
        /// once the XAML is loaded.
        /// </summary>
        public popFicheDetail(FICHE Fiche , Boolean FromOrderTracking = false)
        {
            if (Fiche != null)
            {
                _Line = Fiche.FicheLines;
                _Fiche = Fiche.FicheHeader;
                _FromOrderTracking = FromOrderTracking;
            }
            InitializeComponent();

            SegmentControl.ValueChanged += new EventHandler<SegmentedControl.FormsPlugin.Abstractions.ValueChangedEventArgs>(SegmentControl_ValueChanged);

            DetailItemLine();
            this.BindingContext = _Fiche;
        }

        /// <summary>
        /// Lines of a stock fiche (warehouse or count fiche), shown with the same line template;
        /// a stock fiche has no customer header.
        /// </summary>
        public popFicheDetail(List<GalnoLor.EntityMain.lorlarixProcess.Stock.eTempStockLine> StockLines) : this((FICHE)null)
        {
            // Runs after the chained constructor has set ItemsSource to null, replacing it with
            // the stock lines.
            lstItemList.ItemsSource = StockLines;
        }

        private void SegmentControl_ValueChanged(object sender, SegmentedControl.FormsPlugin.Abstractions.ValueChangedEventArgs e)
        {
            // Segment 0 shows the lines and segment 1 the header. Any other index leaves
            // visibility unchanged.
            switch (SegmentControl.SelectedSegment)
            {
                case 0:
                    stackHeader.IsVisible = false;
                    stackLine.IsVisible = true;
                    break;
                case 1:
                    stackHeader.IsVisible = true;
                    stackLine.IsVisible = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returning false keeps the popup open when the dimmed background is tapped, so only the
        /// close button dismisses it.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            return false;
        }

        async void btnClose_Clicked(System.Object sender, System.EventArgs e)
        {
            await System.Threading.Tasks.Task.Delay(50);
            // Pops every popup on the stack, not just this one, with animation.
            await Navigation.PopAllPopupAsync(true);
        }

        void SearchBar_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // Every text change, including clearing the bar, rebuilds the list from the full
            // stored lines, not from the previous filter result.
            DetailItemLine(e.NewTextValue);
        }

        void DetailItemLine(string SearchText = "")
        {
            var Item = _Line;
            if (!string.IsNullOrWhiteSpace(SearchText))
            {
                // A line matches when its name, code or barcode contains the text in lower-case,
                // upper-case or original form. For example, "abc" matches code "XABC1" through the
                // upper-case test.
                Item = _Line.Where(c => c.STOCK_NAME.ToLower().Contains(SearchText.ToLower()) ||
                                        c.STOCK_CODE.ToLower().Contains(SearchText.ToLower()) ||
                                        c.BARCODE.ToLower().Contains(SearchText.ToLower()) ||
                                        c.STOCK_NAME.ToUpper().Contains(SearchText.ToUpper()) ||
                                        c.STOCK_CODE.ToUpper().Contains(SearchText.ToUpper()) ||
                                        c.BARCODE.ToUpper().Contains(SearchText.ToUpper()) ||
                                        c.STOCK_NAME.Contains(SearchText) ||
                                        c.STOCK_CODE.Contains(SearchText) ||
                                        c.BARCODE.Contains(SearchText)

                                       ).ToList();
            }
            // Item is null only when no fiche lines were stored, and then the list is cleared.
            if (Item != null)
            {
                var ItemList = Item.ToList();
                this.lstItemList.ItemsSource = ItemList;
            }
            else
            {
                this.lstItemList.ItemsSource = Item;
            }

        }

        void lstItemList_ItemSelected(System.Object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            // Clearing the selection stops the row staying highlighted and lets the same row raise
            // ItemSelected again.
            lstItemList.SelectedItem = null;

        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // On tablets the content is inset by a sixth of the width on each side. For example, a
            // width of 1200 leaves 800 between margins of 200, with 50 above and below.
            if ((Device.Idiom == TargetIdiom.Tablet))
            {
                stackPage.Margin = new Thickness(width / 6, 50, width / 6, 50);
            }
            base.OnSizeAllocated(width, height);
        }

        void viewDetail_Appearing(System.Object sender, System.EventArgs e)
        {
            var row = ((ViewCell)sender);
            var row1 = (row.BindingContext as eTempItemLine);
            if (row1 != null)
            {
                // Each row shows its serial-number and line-explanation sections only when those
                // values are not blank.
                var stackSerialNumber = row.FindByName<StackLayout>("stackSerialNumber");
                if (stackSerialNumber != null)
                    stackSerialNumber.IsVisible = !string.IsNullOrWhiteSpace(row1.SERIAL_NUMBERS);

                var stackLineExp = row.FindByName<StackLayout>("stackLineExp");
                if (stackLineExp != null)
                    stackLineExp.IsVisible = !string.IsNullOrWhiteSpace(row1.LINEEXP);


                // The order-amount section is only ever switched on here, when the header's SOURCE
                // is 3, and never switched off.
                if (_Fiche.SOURCE == 3)
                {
                    var stackOrderAmount = row.FindByName<StackLayout>("stackOrderAmount");
                    if (stackOrderAmount != null)
                        stackOrderAmount.IsVisible = true;
                }
            }
        }
    }
}
