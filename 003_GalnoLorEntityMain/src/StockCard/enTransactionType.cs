namespace GalnoLor.EntityMain.StockCard
{
    /// <summary>
    /// Collection sources that take a cash card (CollectionDetail's "KASA KODU"): 38 cash
    /// collection, 39 credit-card collection, 40 cash payment; popCashBankCard names them so.
    /// </summary>
    public enum enTransactionType
    {
        MusteriTahsilat = 38,
        SatisIadeFaturasi = 39,
        AcikHesapSatisIadeFaturasi = 40
    }
}
