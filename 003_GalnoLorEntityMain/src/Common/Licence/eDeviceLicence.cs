

/*
 * Device licence record of five properties over private fields, with defaults set in the
 * constructor and no checks in the setters.
 */
namespace GalnoLor.EntityMain.Common.Licence
{
    public class eDeviceLicence
    {       
        private int _LicenceOrder;
        private int _LicenceCount;
        private int _DeviceNumber;
        private string _DeviceIdentifier;
        private string _UserName;

        public eDeviceLicence()
        {
            // LicenceOrder starts at 1 while the other numbers start at 0; nothing compares
            // DeviceNumber with LicenceCount, so a count of 0 is accepted.
            LicenceOrder = 1;
            LicenceCount = 0;
            DeviceNumber = 0;
            DeviceIdentifier = "";
            UserName = "";
        }

        public int LicenceOrder { get { return _LicenceOrder; } set { _LicenceOrder = value; } }
        public int LicenceCount { get { return _LicenceCount; } set { _LicenceCount = value; } }
        public int DeviceNumber { get { return _DeviceNumber; } set { _DeviceNumber = value; } }
        public string DeviceIdentifier { get { return _DeviceIdentifier; } set { _DeviceIdentifier = value; } }
        public string UserName { get { return _UserName; } set { _UserName = value; } }
    }
}
