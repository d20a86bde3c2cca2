/*
 * Holds a customer's risk figures as doubles: a limit, twelve component amounts and a total. It is
 * a plain container. TotalRisk is stored, not summed from the components, and nothing compares any
 * figure with RiskLimit, so a caller that changes a component must also set TotalRisk if the two
 * are to agree.
 */
namespace GalnoLor.EntityMain.Customer.CARD
{
    public class eCustomerRisk
    {
        private double _RiskLimit;
        private double _TEM;
        private double _CHB;
        private double _CHA;
        private double _CHK;
        private double _CAR;
        private double _CCR;
        private double _SAR;
        private double _SCR;
        private double _IRS;
        private double _SIP;
        private double _YUK;
        private double _SVK;
        private double _TotalRisk;

        /// <summary>
        /// All fourteen values start at 0, so an untouched instance shows a limit of 0 and a total
        /// of 0.
        /// </summary>
        public eCustomerRisk()
        {
            this.RiskLimit = 0;
            this.TEM = 0;
            this.CHB = 0;
            this.CHA = 0;
            this.CHK = 0;
            this.CAR = 0;
            this.CCR = 0;
            this.SAR = 0;
            this.SCR = 0;
            this.IRS = 0;
            this.SIP = 0;
            this.YUK = 0;
            this.SVK = 0;
            this.TotalRisk = 0;
        }

        #region Properties
        public double RiskLimit
        {
            get { return this._RiskLimit; }
            set { this._RiskLimit = value; }
        }
        /// <summary>
        /// TEM through SVK are twelve independent amounts. No sign or range is enforced, so
        /// negative values are stored as they are.
        /// </summary>
        public double TEM
        {
            get { return this._TEM; }
            set { this._TEM = value; }
        }
        public double CHB
        {
            get { return this._CHB; }
            set { this._CHB = value; }
        }
        public double CHA
        {
            get { return this._CHA; }
            set { this._CHA = value; }
        }
        public double CHK
        {
            get { return this._CHK; }
            set { this._CHK = value; }
        }
        public double CAR
        {
            get { return this._CAR; }
            set { this._CAR = value; }
        }
        public double CCR
        {
            get { return this._CCR; }
            set { this._CCR = value; }
        }
        public double SAR
        {
            get { return this._SAR; }
            set { this._SAR = value; }
        }
        public double SCR
        {
            get { return this._SCR; }
            set { this._SCR = value; }
        }
        public double IRS
        {
            get { return this._IRS; }
            set { this._IRS = value; }
        }
        public double SIP
        {
            get { return this._SIP; }
            set { this._SIP = value; }
        }
        public double YUK
        {
            get { return this._YUK; }
            set { this._YUK = value; }
        }
        public double SVK
        {
            get { return this._SVK; }
            set { this._SVK = value; }
        }
        /// <summary>
        /// TotalRisk is only a stored value. For example, setting TEM to 100 leaves TotalRisk at 0
        /// until TotalRisk itself is set.
        /// </summary>
        public double TotalRisk
        {
            get { return this._TotalRisk; }
            set { this._TotalRisk = value; }
        }
        #endregion
    }
}
