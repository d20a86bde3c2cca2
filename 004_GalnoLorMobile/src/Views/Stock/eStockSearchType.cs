namespace GalnoLor.Mobile.Views.Stock
{
    /// <summary>
    /// The user's stored stock search type (AuthorizationDetail.StockSearchType), in the order of
    /// SearchItem's tabs.
    /// </summary>
    public enum eStockSearchType
    {
        SearchByCode = 0,
        SearchByBarcode = 1,
        SearchByCamera = 2,
        SearchByGroup = 3
    }
}
