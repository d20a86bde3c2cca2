/*
 * Links one picture value to a stock code with an order number. Both strings read a stored null as
 * "", and ORDERNR starts at 0. Nothing here stops two pictures from sharing the same order number.
 */
using System;

namespace GalnoLor.EntityMain.Stock
{
    public class eStockPicture
    {

        public eStockPicture()
        {
            STOCKCODE = "";
            PICTURE = "";
            ORDERNR = 0;
        }

        private String _STOCKCODE;
        public String STOCKCODE
        {
            get { return _STOCKCODE != null ? _STOCKCODE : ""; }
            set { _STOCKCODE = value; }
        }

        private String _PICTURE;
        public String PICTURE
        {
            get { return _PICTURE != null ? _PICTURE : ""; }
            set { _PICTURE = value; }
        }

        private int _ORDERNR;
        public int ORDERNR
        {
            get { return _ORDERNR; }
            set { _ORDERNR = value; }
        }

    }
}
