/*
 * Carries the credentials, device code, app version and login-screen flag that are sent to sign
 * in.
 */
namespace GalnoLor.EntityMain.User
{
    /// <summary>
    /// Sign-in request of User/checkUser.
    /// </summary>
    public class UserSP
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DeviceCode { get; set; }
        public string VersionNumber { get; set; }
        public bool IsFromLoginScreen { get; set; }
    }
}
