/*
 * Bundles one eTempStockFiche header with a list of eTempStockLine rows so a whole stock fiche
 * moves as one object.
 */
using System.Collections.Generic;

namespace GalnoLor.EntityMain.lorlarixProcess.Stock
{
    public class STOCKFICHE
    {
        private eTempStockFiche _StockFiche;
        private List<eTempStockLine> _StockLine;
        /// <summary>
        /// Both parts start null, not empty, so a caller must assign them before reading header
        /// fields or walking the list.
        /// </summary>
        public STOCKFICHE()
        {
            StockFiche = null;
            StockLine = null;
        }

        public eTempStockFiche StockFiche
        {
            get
            {
                return _StockFiche;
            }
            set
            {
                _StockFiche = value;
            }
        }
        public List<eTempStockLine> StockLine
        {
            get
            {
                return _StockLine;
            }
            set
            {
                _StockLine = value;
            }
        }
    }
}
