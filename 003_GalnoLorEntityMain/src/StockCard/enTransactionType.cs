namespace GalnoLor.EntityMain.StockCard
{
    /// <summary>
    /// Collection sources paid in cash: 38 customer collection, 40 cash payment.
    /// </summary>
    public enum enTransactionType
    {
        MusteriTahsilat = 38,
        SatisIadeFaturasi = 40,
        AcikHesapSatisIadeFaturasi = 41
    }
}
