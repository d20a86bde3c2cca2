/*
 * Holds one unit entry with an int BRMNO, two doubles BRMPAY and BRMPAYDA, and a NAME; the
 * constructor sets NAME to "" and the numbers to zero.
 */
namespace GalnoLor.EntityMain.Stock
{
    public class eStockUnit
    {
        int _BRMNO;
        double _BRMPAY;
        double _BRMPAYDA;
        string _NAME;

        public eStockUnit()
        {
            //Şablonlama
            NAME="";
            BRMPAY=0;
            BRMPAYDA=0;
            BRMNO=0;
        }

        public int BRMNO { get { return _BRMNO; } set { _BRMNO=value; } }
        public double BRMPAY { get { return _BRMPAY; } set { _BRMPAY=value; } }
        public double BRMPAYDA { get { return _BRMPAYDA; } set { _BRMPAYDA=value; } }
        /// <summary>
        /// NAME has no null guard, so assigning null makes it read back null.
        /// </summary>
        public string NAME { get { return _NAME; } set { _NAME=value; } }

        
    }
}
