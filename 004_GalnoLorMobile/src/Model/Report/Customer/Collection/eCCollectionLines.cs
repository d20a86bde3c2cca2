using System;

namespace GalnoLor.Mobile.Model.Report.Customer.Collection.CollectionDetail
{
    /// <summary>
    /// One collection of a customer.
    /// </summary>
    public class eCColDetailLines
    {
        public DateTime Tarih { set; get; }
        public string EvrakNo { set; get; }
        public string TahsilatTipi { set; get; }
        public string Aciklama { set; get; }
        public double Tutar { set; get; }
    }
}
namespace GalnoLor.Mobile.Model.Report.Customer.Collection.CollectionSummary
{
    /// <summary>
    /// The collections of one customer summed by kind.
    /// </summary>
    public class eCColSummaryLines
    {
        public string CariKodu { set; get; }
        public string CariUnvan { set; get; }
        public string TahsilatTipi { set; get; }
        public double Tutar { set; get; }
    }
}
