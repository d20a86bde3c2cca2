// Stand-in for Plugin.Permissions: on this machine every permission the app asks about is
// granted.
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Unknown, Calendar, Camera, Contacts, Location, Microphone, Phone, Photos, Reminders,
        Sensors, Sms, Storage, Speech, LocationAlways, LocationWhenInUse, MediaLibrary
    }

    /// <summary>
    /// This stub has only two statuses; Plugin.Permissions also has Disabled, Restricted and
    /// Unknown.
    /// </summary>
    public enum PermissionStatus { Denied, Granted }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
        bool OpenAppSettings();
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new PermissionsImplementation();

        class PermissionsImplementation : IPermissions
        {
            public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
            {
                return Task.FromResult(PermissionStatus.Granted);
            }

            public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
            {
                var result = new Dictionary<Permission, PermissionStatus>();
                foreach (var permission in permissions)
                    result[permission] = PermissionStatus.Granted;
                return Task.FromResult(result);
            }

            /// <summary>
            /// This stub opens nothing and gives false, whereas Plugin.Permissions opens the app's
            /// settings page.
            /// </summary>
            public bool OpenAppSettings()
            {
                return false;
            }
        }
    }
}
