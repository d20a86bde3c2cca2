namespace GalnoLor.Mobile.Model.Report.Manager
{
    /// <summary>
    /// The manager's main figures (Report/ManagerMainReport).
    /// </summary>
    public class eManagerMainReport
    {
        public double Satis { set; get; }
        public double Tahsilat { set; get; }
        public double Siparis { set; get; }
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
