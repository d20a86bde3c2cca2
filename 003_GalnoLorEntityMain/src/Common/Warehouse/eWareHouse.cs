/*
 * Describes a warehouse by its number, its name and the number of the branch it belongs to, all
 * stored as given.
 */
namespace GalnoLor.EntityMain.Common.Warehouse
{
    public class eWareHouse
    {
        private int _NR;
        private string _NAME;
        private int _BRANCHNR;


        public eWareHouse()
        {
            this.NR = 0;
            this.NAME = "";
            this.BRANCHNR = 0;
        }
        #region Properties

        public int NR
        {
            get { return this._NR; }
            set { this._NR = value; }
        }
        /// <summary>
        /// NAME reads back as empty when its field is null, although the setter itself accepts
        /// null.
        /// </summary>
        public string NAME
        {
            get {
                if (this._NAME != null)
                    return this._NAME;
                else
                    return "";
            }
            set { this._NAME = value; }
        }
        public int BRANCHNR
        {
            get { return this._BRANCHNR; }
            set { this._BRANCHNR = value; }
        }
        #endregion
    }
}
