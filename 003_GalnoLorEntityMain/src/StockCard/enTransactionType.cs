namespace GalnoLor.EntityMain.StockCard
{
    /// <summary>
    /// Collection sources that take a cash card (CollectionDetail's "KASA KODU"): 38 cash
    /// collection, 39 credit-card collection, 40 cash payment (the member names are the ones
    /// popCashBankCard compares with).
    /// </summary>
    public enum enTransactionType
    {
        MusteriTahsilat = 38,
        SatisIadeFaturasi = 39,
        AcikHesapSatisIadeFaturasi = 40
    }
}
