/*
 * Bundles one card-definition object with three lists in a single instance so they can be passed
 * around together. The class only stores references and adds no behaviour of its own.
 */
using System.Collections.Generic;
using GalnoLor.EntityMain.Stock;

namespace GalnoLor.EntityMain.Customer.CARD
{
    public class eCustomerCard
    {
        private eCustomerCardDefination _CardDefination;
        private List<eCustomerLastPrice> _Top5Products;
        private List<eCustomerLastPrice> _SalesPerMonth;
        private List<eCustomerAnalyze> _CustomerRisk;

        /// <summary>
        /// Every reference starts null, so a caller must assign a list before calling Add or
        /// iterating it, or a NullReferenceException follows.
        /// </summary>
        public eCustomerCard()
        {
            this.CardDefination = null;
            this.Top5Products = null;
            this.SalesPerMonth = null;
            this.CustomerRisk = null;
        }

        public eCustomerCardDefination CardDefination
        {
            get { return _CardDefination; }
            set { _CardDefination = value; }
        }
        /// <summary>
        /// Nothing here limits this list to five items; its count is whatever the assigned list
        /// holds.
        /// </summary>
        public List<eCustomerLastPrice> Top5Products
        {
            get { return _Top5Products; }
            set { _Top5Products = value; }
        }
        public List<eCustomerLastPrice> SalesPerMonth
        {
            get { return _SalesPerMonth; }
            set { _SalesPerMonth = value; }
        }
        public List<eCustomerAnalyze> CustomerRisk
        {
            get { return _CustomerRisk; }
            set { _CustomerRisk = value; }
        }
    }
}
