

/*
 * Groups connection and service settings as auto-properties; there is no constructor, so strings
 * start null and booleans false, unlike the entity classes that default strings to "".
 */
namespace GalnoLor.EntityMain.Common.Database
{
    public class eDatabase
    {
        public string Server { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string MasterDatabase { get; set; }
        public string CompanyDatabase { get; set; }
        public string GalnoLorDatabase { get; set; }
        public bool UseDorlevelObject { get; set; }
        public string ObjectUserName { get; set; }
        public string ObjectUserPassword { get; set; }
        public string WebServiceAddress { get; set; }
        public bool ApprovedDeviceRegister { get; set; }
    }
}
