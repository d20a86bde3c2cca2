/*
 * Supplies the program's display name and version string. The constructor fills both with fixed
 * literals, so every new instance reports the same pair until a caller changes it.
 */
namespace GalnoLor.EntityMain.Common
{
    public class eProgramInfo
    {
        private string _Name;
        private string _VersionNumber;

        public eProgramInfo()
        {
            this.Name = "MIROLIA Mobil (Dorlevel)";
            this.VersionNumber = "1.0.10";
        }

        #region Properties
        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }
        public string VersionNumber
        {
            get { return this._VersionNumber; }
            set { this._VersionNumber = value; }
        }
        #endregion
    }
}
