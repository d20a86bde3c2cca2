using System;

namespace GalnoLor.EntityMain.Stock
{
    /// <summary>
    /// Pairs a company with a numeric search type and a display name. Unlike the other objects
    /// here, all members start at their language defaults (null and 0).
    /// </summary>
    public class eStockSearchType
    {
        /// <summary>
        /// Values of eAuthorization.StockSearchType, in the order of the search page's tabs.
        /// </summary>
        public const int SearchByGroup = 0;
        public const int SearchByCode = 1;
        public const int SearchByBarcode = 2;
        public const int SearchByCamera = 3;

        public GalnoLor.EntityMain.Common.Company.eCompanyInfo Company { get; set; }

        public int Type { get; set; }

        public string Name { get; set; }

        public eStockSearchType()
        {

        }
    }
}
