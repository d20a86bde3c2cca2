namespace GalnoLor.EntityMain.StockCard
{
    /// <summary>
    /// Transaction types of a collection source: 38 customer collection, 40 sales return invoice,
    /// 41 open-account sales return invoice.
    /// </summary>
    public enum enTransactionType
    {
        MusteriTahsilat = 38,
        SatisIadeFaturasi = 40,
        AcikHesapSatisIadeFaturasi = 41
    }
}
