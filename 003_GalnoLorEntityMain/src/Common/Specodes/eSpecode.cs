/*
 * Defines two independent value holders. eSpecodes stores one special-code row: department and
 * branch numbers, a code type, the code text, its definition and five integer type slots.
 * eSpecodeSP bundles the values of a special-code request: a company object, optional department
 * and branch numbers, a code type, the code text and a code number. The two classes share no
 * state, neither calls the other, and both only store values.
 */
namespace GalnoLor.EntityMain.Common.Specodes
{
    public class eSpecodes
    {
        private int _DEPARTMENTNR;
        private int _BRANCHNR;
        private int _SPECODETYPE;                       //Loadable
        private string _SPECODE;                        //Loadable
        private string _DEFINITION_;                    //Loadable
        private int _SPETYP1;                           //Loadable
        private int _SPETYP2;                           //Loadable
        private int _SPETYP3;                           //Loadable        
        private int _SPETYP4;                           //Loadable
        private int _SPETYP5;                           //Loadable


        /// <summary>
        /// Every number starts at 0 and both strings at empty, assigned through the properties.
        /// </summary>
        public eSpecodes()
        {
            this.DEPARTMENTNR = 0;
            this.BRANCHNR = 0;
            this.SPECODETYPE = 0;
            this.SPECODE = "";
            this.DEFINITION_ = "";
            this.SPETYP1 = 0;
            this.SPETYP2 = 0;
            this.SPETYP3 = 0;
            this.SPETYP4 = 0;
            this.SPETYP5 = 0;
        }

        #region Properties

        public int DEPARTMENTNR
        {
            get { return this._DEPARTMENTNR; }
            set { this._DEPARTMENTNR = value; }
        }
        public int BRANCHNR
        {
            get { return this._BRANCHNR; }
            set { this._BRANCHNR = value; }
        }

        public int SPECODETYPE
        {
            get { return this._SPECODETYPE; }
            set { this._SPECODETYPE = value; }
        }
        /// <summary>
        /// Reads return empty instead of null, so callers can compare or concatenate SPECODE and
        /// DEFINITION_ without a null check, even after null was assigned.
        /// </summary>
        public string SPECODE
        {
            get
            {
                if (this._SPECODE != null)
                    return this._SPECODE;
                else
                    return "";
            }
            set { this._SPECODE = value; }
        }
        public string DEFINITION_
        {
            get
            {
                if (this._DEFINITION_ != null)
                    return this._DEFINITION_;
                else
                    return "";
            }
            set { this._DEFINITION_ = value; }
        }
        /// <summary>
        /// The five SPETYP slots are independent integers that default to 0; nothing here links or
        /// validates them.
        /// </summary>
        public int SPETYP1
        {
            get { return this._SPETYP1; }
            set { this._SPETYP1 = value; }
        }
        public int SPETYP2
        {
            get { return this._SPETYP2; }
            set { this._SPETYP2 = value; }
        }
        public int SPETYP3
        {
            get { return this._SPETYP3; }
            set { this._SPETYP3 = value; }
        }

        public int SPETYP4
        {
            get { return this._SPETYP4; }
            set { this._SPETYP4 = value; }
        }
        public int SPETYP5
        {
            get { return this._SPETYP5; }
            set { this._SPETYP5 = value; }
        }
        #endregion
    }

    public class eSpecodeSP
    {

        private GalnoLor.EntityMain.Common.Company.eCompanyInfo _Company;
        /// <summary>
        /// Department and branch are nullable, so a value that was never supplied stays null and is
        /// distinct from a real number 0.
        /// </summary>
        private int? _DepartmentNR;
        private int? _BranchNR;
        private int _SpecodeType;
        private string _Specode;
        private int _SpecodeNumber;


        /// <summary>
        /// Company, department and branch start null. SpecodeNumber is not assigned here and keeps
        /// the int default of 0.
        /// </summary>
        public eSpecodeSP()
        {
            this.Company = null;
            this.DepartmentNR = null;
            this.BranchNR = null;
            this.Specode = "";
            this.SpecodeType = 0;
        }


        #region Properties
        /// <summary>
        /// Company is held by reference and is null until a caller assigns an eCompanyInfo.
        /// </summary>
        public GalnoLor.EntityMain.Common.Company.eCompanyInfo Company
        {
            get { return this._Company; }
            set { this._Company = value; }
        }
        public int? DepartmentNR
        {
            get { return this._DepartmentNR; }
            set { this._DepartmentNR = value; }
        }
        public int? BranchNR
        {
            get { return this._BranchNR; }
            set { this._BranchNR = value; }
        }
        public int SpecodeType
        {
            get { return this._SpecodeType; }
            set { this._SpecodeType = value; }
        }

        /// <summary>
        /// Unlike eSpecodes.SPECODE, this getter has no null guard, so a null assignment reads back
        /// as null.
        /// </summary>
        public string Specode
        {
            get { return this._Specode; }
            set { this._Specode = value; }
        }
        public int SpecodeNumber
        {
            get { return this._SpecodeNumber; }
            set { this._SpecodeNumber = value; }
        }
        #endregion
    }
}
