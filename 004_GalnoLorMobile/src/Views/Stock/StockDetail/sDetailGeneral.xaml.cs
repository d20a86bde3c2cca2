/*
 * Shows a stock card's general details: the card becomes the page's binding context and, when
 * present, its quantities, barcodes and first two unit names are written into labels.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock.StockDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class sDetailGeneral : CustomControls.mCntPage
    {
        GalnoLor.EntityMain.Stock.eStockCard _Card;
        public sDetailGeneral(GalnoLor.EntityMain.Stock.eStockCard Card)
        {
            _Card = Card;
            InitializeComponent();
            Title = "Genel";
            Icon = "infoCard.png";
            // Set even when the card is null; only the label filling below is skipped.
            BindingContext = _Card;
            if (_Card != null)
            {

                // All three quantities use the same format string from UnitDecimal.
                lblBakiye.Text = "FİİLİ STOK : " + _Card.BALANCE.ToString(Helper.sData.UnitDecimal()) + " - SİPARİŞ : " + _Card.RESERVED.ToString(Helper.sData.UnitDecimal()) + " - SEVK B. : " + _Card.AVAILABLE_BALANCE.ToString(Helper.sData.UnitDecimal());
                if (_Card.Units != null && _Card.Units.Count > 0)
                {
                    lblFirstUnit.Text = _Card.Units[0].NAME;
                    // Barcodes are only shown when the card has at least one unit.
                    lblBarcode.Text = _Card.BARCODE1 + " - " + _Card.BARCODE2 + " - " + _Card.BARCODE3;
                    // With one unit, the second unit label keeps its XAML default.
                    if (_Card.Units.Count > 1)
                    {
                        lblSecondUnit.Text = _Card.Units[1].NAME;
                    }
                }

            }
        }
    }
}
