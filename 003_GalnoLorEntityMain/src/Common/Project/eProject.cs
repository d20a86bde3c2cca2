/*
 * Stores a project's code, name and department number as plain get/set properties.
 */
namespace GalnoLor.EntityMain.Common.Project
{
    public class eProject
    {
        private string _CODE;
        private string _NAME;
        private int _DEPARTMENT_NR;

        public eProject()
        {
            this.CODE = "";
            this.NAME = "";
            // Department defaults to 1 here, not 0, so a new project already refers to department
            // number 1.
            this.DEPARTMENT_NR = 1;
        }

        #region Properties
        /// <summary>
        /// No null guard here: assigning null to CODE or NAME reads back as null.
        /// </summary>
        public string CODE
        {
            get { return this._CODE; }
            set { this._CODE = value; }
        }
        public string NAME
        {
            get { return this._NAME; }
            set { this._NAME = value; }
        }
        public int DEPARTMENT_NR
        {
            get { return this._DEPARTMENT_NR; }
            set { this._DEPARTMENT_NR = value; }
        }
        #endregion


    }
}
