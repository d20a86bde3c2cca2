namespace GalnoLor.Mobile.DataInterface
{
    /// <summary>
    /// Values of the stock card's SALES_CURRENCYTYPE / PURCHASE_CURRENCYTYPE.
    /// </summary>
    public static class eCurrencyType
    {
        public const int TlServisUcretleri = 2;
    }
}
