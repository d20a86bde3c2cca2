/*
 * Pairs one eCBalanceHeader with its list of eCBalanceLines rows for a balance report.
 */
using System.Collections.Generic;

namespace GalnoLor.EntityMain.Report.Customer.Balance
{
    public class eCBalanceReport
    {
        public eCBalanceHeader FisBaslik { get; set; }
        public List<eCBalanceLines> Hareketler { get; set; }
    }
}
