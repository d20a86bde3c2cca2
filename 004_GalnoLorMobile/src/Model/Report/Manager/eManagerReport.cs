namespace GalnoLor.Mobile.Model.Report.Manager
{
    /// <summary>
    /// The manager's main figures of a date range (Report/ManagerMainReport), under the names
    /// ManagerReport's cards bind to.
    /// </summary>
    public class eManagerMainReport
    {
        public double CashInputTotal { set; get; }
        public double CashOutputTotal { set; get; }
        public double CashBalance { set; get; }
        public double BankInputTotal { set; get; }
        public double BankOutputTotal { set; get; }
        public double BankBalance { set; get; }
        public double CheckInputTotal { set; get; }
        public double CheckOutputTotal { set; get; }
        public double BondInputTotal { set; get; }
        public double BondOutputTotal { set; get; }
        public double InvoiceOutputTotal { set; get; }
        public double InvoiceInputTotal { set; get; }
        public double OrderOutputTotal { set; get; }
        public double OrderInputTotal { set; get; }
    }
    /// <summary>
    /// Cheques or bonds summed by state (Report/CheckSummary, Report/BondSummary).
    /// </summary>
    public class eManagerCheckBondSummary
    {
        public string Durumu { set; get; }
        public int Adet { set; get; }
        public double Tutar { set; get; }
    }
}
