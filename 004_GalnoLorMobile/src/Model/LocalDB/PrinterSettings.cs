/*
 * Holds the device's printer and camera options as one SQLite row, with the key assigned by the
 * database rather than by the code that fills it.
 */
using SQLite;

namespace GalnoLor.Mobile.Model.LocalDB
{
    /// <summary>
    /// The device's single row of printer and camera settings (Printer.db3).
    /// </summary>
    public class PrinterSettings
    {
        /// <summary>
        /// sqlite-net assigns this key on insert and writes it back to the object, so a new
        /// instance keeps ID 0 until it is inserted.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string PrinterType { get; set; }
        public string BtPrinterName { get; set; }
        public string BtPrinterMacAddress { get; set; }
        public string BluetoothType { get; set; }
        public bool IsExistCompatibilityMode { get; set; }
        public double CameraZoom { get; set; }
        public double ZoomIncrement { get; set; }
        public bool IsExistFlash { get; set; }
        public bool IsExistVibrate { get; set; }
    }
}
