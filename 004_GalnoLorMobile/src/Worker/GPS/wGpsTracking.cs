/*
 * Gets the device's current position, turns it into an address, stores it locally as a track
 * record, then uploads every stored record to the server and deletes each one the server accepts.
 * SaveGPSLocation fills the given eGpsTrack with coordinates and address and passes it to
 * SaveGpsInfo. SaveGpsInfo copies it into a new record stamped with the current date and time,
 * inserts it, and then calls GpsTransfer. Records that fail to upload stay in local storage and
 * are sent again on a later transfer. Exceptions end the step they occur in.
 */
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.GPS;
using GalnoLor.Mobile.Services.User;
using GalnoLor.Mobile.SQLiteManager.GPS;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Permissions.Abstractions;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GalnoLor.Mobile.Worker.GPS
{
    public class wGpsTracking : WorkerBase
    {
        /// <summary>
        /// Holds the record from the latest SaveGPSLocation call; the steps below write coordinates
        /// and address into it.
        /// </summary>
        eGpsTrack _GpsInfo;
        public async Task SaveGPSLocation(eGpsTrack GpsInfo)
        {
            _GpsInfo = GpsInfo;
            try
            {
                // Without location permission nothing is saved or transferred.
                if (!(await Permissions.CheckPermissions(Permission.Location)))
                {
                    return;
                }
                var locator = CrossGeolocator.Current;
                // Accepts a fix with about 200 metres of accuracy, and waits up to 20 seconds for
                // one.
                locator.DesiredAccuracy = 200;
                var position = await locator.GetPositionAsync(TimeSpan.FromSeconds(20d));
                if (position == null)
                    return;
                _GpsInfo.Latitude = position.Latitude.ToString(sData.numberFormat);
                _GpsInfo.Longtitude = position.Longitude.ToString(sData.numberFormat);

                await Task.Delay(20);
                var address = await locator.GetAddressesForPositionAsync(position, "YOUR_MAP_SERVICE_KEY");
                // When no address is found, the record is still saved with an empty address.
                if (address == null || address.Count() == 0)
                {
                    _GpsInfo.Address = "";
                }
                else
                {
                    var firstAdrress = address.FirstOrDefault();
                    if (firstAdrress != null)
                    {
                        // Builds "Locality Thoroughfare SubAdminArea/AdminArea/CountryName"; a
                        // null part adds nothing, so its spaces or slashes stay in the text.
                        _GpsInfo.Address = firstAdrress.Locality + " " + firstAdrress.Thoroughfare + " " + firstAdrress.SubAdminArea + "/" + firstAdrress.AdminArea + "/" + firstAdrress.CountryName;
                    }
                    else
                    {
                        _GpsInfo.Address = "";
                    }
                }
                await Task.Delay(20);
                await SaveGpsInfo(_GpsInfo);
            }
            catch (Exception)
            {
            }
        }

        async Task SaveGpsInfo(eGpsTrack Info)
        {
            try
            {
                using (var gpsLocal = new GpsTracking())
                {
                    var trackInfo = new eGpsTrack();
                    trackInfo.Latitude = Info.Latitude;
                    trackInfo.Longtitude = Info.Longtitude;
                    trackInfo.TrackDate = DateTime.Now.Date;
                    // Pads the hour and minute to two digits, so 9:05 is stored as "09:05".
                    var hour = DateTime.Now.Hour.ToString().Length > 1 ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString();
                    var min = DateTime.Now.Minute.ToString().Length > 1 ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString();
                    trackInfo.TrackTime = hour + ":" + min;
                    trackInfo.UserName = sData.ActiveUser.UserDetail.Salesman.CODE;
                    // Marked as not sent; a record is removed once it is uploaded.
                    trackInfo.IsTransferred = false;
                    trackInfo.Address = Info.Address;
                    trackInfo.CustomerName = Info.CustomerName;
                    trackInfo.ModuleName = Info.ModuleName;
                    trackInfo.RefNo = Info.RefNo;
                    gpsLocal.Insert(trackInfo);
                    await Task.Delay(20);
                    // transfer dataları gönder.
                    await GpsTransfer();
                }
            }
            catch (Exception)
            {

            }
        }

        async Task GpsTransfer()
        {
            using (var gpsLocal = new GpsTracking())
            {
                using (var service = new UserService())
                {
                    // When the server can't be reached, records stay stored until a later call.
                    var netOk = await sData.isServerConnected();
                    if (netOk)
                    {
                        // Returns every stored record, including those from earlier calls, not
                        // just the one just inserted.
                        var returnList = gpsLocal.GetAllGPS();
                        if (returnList != null && returnList.Count > 0)
                        {
                            try
                            {
                                for (int i = 0; i < returnList.Count; i++)
                                {
                                    var GPS = returnList[i];


                                    var ret = await service.SaveGPS(GPS);

                                    // Only records the server accepts are deleted; rejected ones
                                    // are kept for the next attempt.
                                    if (ret.IsSucceeded)
                                    {
                                        gpsLocal.Delete(GPS);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // An exception stops the loop; later records stay stored, and ones
                                // already deleted stay deleted.
                                return;
                            }
                        }

                    }

                }
            }
        }
    }
}
