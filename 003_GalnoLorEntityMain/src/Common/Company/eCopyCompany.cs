/*
 * Describes a request to copy settings from one company to another: a source and a target
 * eCompanyInfo, plus one flag for each settings group. Each flag is a plain bool with no checks,
 * so the code that runs the copy must read the flags and decide what to copy. Nothing here
 * requires both companies to be set or to differ.
 */
namespace GalnoLor.EntityMain.Common.Company
{
    public class eCopyCompany
    {
        /// <summary>
        /// Both companies start as null and are not checked when assigned, so the source and target
        /// can be the same object or can be left null.
        /// </summary>
        eCompanyInfo _SourceCompany;
        public eCompanyInfo SourceCompany{
            get { return _SourceCompany; }
            set { _SourceCompany = value; }
        }

        eCompanyInfo _TargetCompany;
        public eCompanyInfo TargetCompany
        {
            get { return _TargetCompany; }
            set { _TargetCompany = value; }
        }

        bool _GeneralSettings;
        public bool GeneralSettings
        {
            get { return _GeneralSettings; }
            set { _GeneralSettings = value; }
        }

        bool _AuthorizationSettings;
        public bool AuthorizationSettings
        {
            get { return _AuthorizationSettings; }
            set { _AuthorizationSettings = value; }
        }

        bool _UserSettings;
        public bool UserSettings
        {
            get { return _UserSettings; }
            set { _UserSettings = value; }
        }

        bool _EmailSettings;
        public bool EmailSettings
        {
            get { return _EmailSettings; }
            set { _EmailSettings = value; }
        }

        bool _VisitSettings;
        public bool VisitSettings
        {
            get { return _VisitSettings; }
            set { _VisitSettings = value; }
        }

        bool _PrinterSettings;
        public bool PrinterSettings
        {
            get { return _PrinterSettings; }
            set { _PrinterSettings = value; }
        }

        bool _DesignSettings;
        public bool DesignSettings
        {
            get { return _DesignSettings; }
            set { _DesignSettings = value; }
        }

        bool _BluetoothDesigns;
        public bool BluetoothDesigns
        {
            get { return _BluetoothDesigns; }
            set { _BluetoothDesigns = value; }
        }

        /// <summary>
        /// BluetoothDesigns is not assigned here, but as a bool field it still starts false, so
        /// every flag begins switched off and each group is left out until a caller turns it on.
        /// </summary>
        public eCopyCompany() {

            _SourceCompany = null;
            _TargetCompany = null;
            _GeneralSettings = false;
            _AuthorizationSettings = false;
            _UserSettings = false;
            _EmailSettings = false;
            _VisitSettings = false;
            _PrinterSettings = false;
            _DesignSettings = false;
            
        }

    }
}
