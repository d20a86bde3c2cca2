/*
 * Holds the start and end dates plus the customer code and title that head a daily transaction
 * report; it has no logic.
 */
using System;

namespace GalnoLor.Mobile.Model.Report.Customer.DailyTransaction
{
    public class eCDailyTransHeader
    {
        public DateTime BaslangicTarihi { set; get; }
        public DateTime BitisTarihi { set; get; }
        public string CariKodu { set; get; }
        public string CariUnvan { set; get; }
    }
}
