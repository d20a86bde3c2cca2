/*
 * Pairs a company info object with an integer type and a name. All three start unset: null or 0.
 */
using System;

namespace GalnoLor.EntityMain.Stock
{
    public class eStockSearchType
    {
        public GalnoLor.EntityMain.Common.Company.eCompanyInfo Company { get; set; }

        public int Type { get; set; }

        public string Name { get; set; }

        public eStockSearchType()
        {

        }
    }
}
