using System;

namespace GalnoLor.EntityMain.Report.Customer.Balance
{
    /// <summary>
    /// Customer balance list header: the date the balances were taken at.
    /// </summary>
    public class eCBalanceHeader
    {
        public DateTime Tarih { set; get; }
    }
    /// <summary>
    /// One customer's debit, credit and balance.
    /// </summary>
    public class eCBalanceLines
    {
        public string CariKodu { set; get; }
        public string CariUnvan { set; get; }
        public double Borc { set; get; }
        public double Alacak { set; get; }
        public double Bakiye { set; get; }
        public string BakiyeTipi { set; get; }
    }
}
