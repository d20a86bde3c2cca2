/*
 * Checks one runtime permission with the Plugin.Permissions CrossPermissions API and requests it
 * when it is not granted. When the user refuses, it shows a Turkish alert that can open the app
 * settings. The method returns false on every refusal path and true otherwise. On iOS a Denied
 * status goes straight to the alert with no request, while on other platforms a new request is
 * made.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace GalnoLor.Mobile.Helper
{
    public class Permissions
    {
        /// <summary>
        /// İzin durumunun kontrolü
        /// </summary>
        public  static async Task<bool> CheckPermissions(Plugin.Permissions.Abstractions.Permission permission)
        {
            // The current status is read first. Despite its name, the variable holds the status of
            // whatever permission was passed in.
            var getLocationPermissionStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(permission);

            bool isPermission = false;

            string PermissionType = "";

            // Builds a space-padded Turkish label that is spliced into the alert title and
            // message. Speech reuses the microphone label, the three location kinds share one
            // label, and any other value gets "".
            switch (permission)
            {
                case Permission.Unknown:
                    PermissionType = " Bilinmeyen ";
                    break;
                case Permission.Calendar:
                    PermissionType = " Takvim ";
                    break;
                case Permission.Camera:
                    PermissionType = " Kamera ";
                    break;
                case Permission.Contacts:
                    PermissionType = " Rehber / Kişiler ";
                    break;
                case Permission.Location:
                    PermissionType = " Konum ";
                    break;
                case Permission.Microphone:
                    PermissionType = " Mikrofon ";
                    break;
                case Permission.Phone:
                    PermissionType = " Telefon ";
                    break;
                case Permission.Photos:
                    PermissionType = " Fotoğraf / Albüm ";
                    break;
                case Permission.Reminders:
                    PermissionType = " Hatırlatma ";
                    break;
                case Permission.Sensors:
                    PermissionType = " Sensör ";
                    break;
                case Permission.Sms:
                    PermissionType = " Sms ";
                    break;
                case Permission.Storage:
                    PermissionType = " Depolama/Dahili Bellek ";
                    break;
                case Permission.Speech:
                    PermissionType = " Mikrofon ";
                    break;
                case Permission.LocationWhenInUse:
                    PermissionType = " Konum ";
                    break;
                case Permission.LocationAlways:
                    PermissionType = " Konum ";
                    break;
                case Permission.MediaLibrary:
                    PermissionType = " Galeri ";
                    break;
                default:
                    PermissionType = "";
                    break;
            }

            if (getLocationPermissionStatus == PermissionStatus.Denied)
            {
                // On iOS a denied permission is never requested again here. The method returns
                // false whichever button is pressed, and it opens the settings only when the first
                // button ("Ayarlar") is chosen, which makes the awaited bool true.
                if (Device.RuntimePlatform == "iOS")
                {
                    var result = Application.Current?.MainPage?.DisplayAlert(PermissionType + "İzni Gerekli",
                      "Bu işlem için " + PermissionType + " izni gerekiyor. Lütfen ayarlar bölümünden GalnoLor uygulaması için " + PermissionType + " iznini verin.",
                                          "Ayarlar", "Daha Sonra");
                    // The null-conditional chain gives null when there is no current application
                    // or main page; then no alert appears and the result is false.
                    if (result == null)
                    {
                        return false;
                    }
                    if (await result)
                    {
                        CrossPermissions.Current.OpenAppSettings();
                    }
                    return false;
                }
                else
                {
                    // On other platforms the denied status is flagged so that the request block
                    // below runs.
                    isPermission = true;
                }
            }
            // Any status other than Granted leads to a request for this single permission.
            if (isPermission || getLocationPermissionStatus != PermissionStatus.Granted)
            {
                var permissionResult = await CrossPermissions.Current.RequestPermissionsAsync(new[] { permission });
                // A refusal shows the same alert as the iOS path. If the returned dictionary has
                // no entry for the permission, the code falls through and returns true.
                if (permissionResult.ContainsKey(permission) && permissionResult[permission] != PermissionStatus.Granted)
                {
                    var result = Application.Current?.MainPage?.DisplayAlert(PermissionType + "İzni Gerekli",
                            "Bu işlem için " + PermissionType + " izni gerekiyor. Lütfen ayarlar bölümünden GalnoLor uygulaması için " + PermissionType + " iznini verin.",
                            "Ayarlar", "Daha Sonra");
                    if (result == null)
                    {
                        return false;
                    }
                    if (await result)
                    {
                        CrossPermissions.Current.OpenAppSettings();
                    }
                    return false;
                }
            }
            return true;
        }
    }
}
