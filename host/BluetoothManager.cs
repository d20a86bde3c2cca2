/*
 * Implements the app's Bluetooth interface with a single printer named by PrinterName. Every
 * answer depends on an on/off flag that starts on, and only EnableBuletooth writes to it. Both
 * print calls go through Print, which checks the connection, writes the print data as indented
 * JSON to a new time-stamped file, and logs the path through the phone. Each public method reports
 * through an out result that carries "Bluetooth" and, on failure, a message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoLor.EntityMain.Report.Collection;
using GalnoLor.EntityMain.Report.Order.TempFichePrint;
using GalnoLor.Mobile.Helper.BluetoothManager;
using GalnoLor.Mobile.Model;
using Newtonsoft.Json;
using Platform;

namespace GalnoLor.Host
{
    /// <summary>
    /// Stand-in for the phone's Bluetooth adapter and its one paired printer: what is sent to the
    /// printer is written to a file under the data folder's "Printer" folder.
    /// </summary>
    public class BluetoothManager : IBluetoothManager
    {
        /// <summary>
        /// The only device name that counts as connected, and the only one listed.
        /// </summary>
        public const string PrinterName = "Printer";
        readonly string data;
        readonly Phone phone;
        bool enabled = true;

        public BluetoothManager(string data, Phone phone) { this.data = data; this.phone = phone; }

        public bool isBluetoothEnable(out eOperationResult<IBluetoothManager> Result)
        {
            Result = new eOperationResult<IBluetoothManager>(enabled ? eOperationResultType.Succeeded : eOperationResultType.Failed, "Bluetooth", enabled ? "" : "Bluetooth aktif değil.");
            return enabled;
        }

        public bool isDeviceConnected(string DeviceName, out eOperationResult<IBluetoothManager> Result)
        {
            // The name match is exact and case-sensitive: "printer" is reported as not connected,
            // with that name in the message.
            bool connected = enabled && DeviceName == PrinterName;
            Result = new eOperationResult<IBluetoothManager>(connected ? eOperationResultType.Succeeded : eOperationResultType.Failed, "Bluetooth", connected ? "" : DeviceName + " bağlı değil.");
            return connected;
        }

        public void EnableBuletooth(out eOperationResult<IBluetoothManager> Result)
        {
            enabled = true;
            Result = new eOperationResult<IBluetoothManager>(eOperationResultType.Succeeded, "Bluetooth", "");
        }

        public void PrintFiche(string DeviceName, eTempFichePrintReport PrintData, out eOperationResult<IBluetoothManager> Result)
        {
            Print(DeviceName, "Fiche", PrintData, out Result);
        }

        public void PrintCollection(string DeviceName, eCollectionPrintReport PrintData, out eOperationResult<IBluetoothManager> Result)
        {
            Print(DeviceName, "Collection", PrintData, out Result);
        }

        public List<eBlutoothDevice> BlutoothDeviceList(out eOperationResult<IBluetoothManager> Result)
        {
            Result = new eOperationResult<IBluetoothManager>(enabled ? eOperationResultType.Succeeded : eOperationResultType.Failed, "Bluetooth", "");
            // When disabled, the list is empty rather than null, while the result is Failed.
            return enabled ? new List<eBlutoothDevice> { new eBlutoothDevice { Name = PrinterName, MacAddress = "00:00:00:00:00:01" } } : new List<eBlutoothDevice>();
        }

        void Print(string DeviceName, string kind, object PrintData, out eOperationResult<IBluetoothManager> Result)
        {
            // Result is already set by the connection check. A failed check returns its Failed
            // result and writes nothing; on success the caller receives that check's Succeeded
            // result.
            if (!isDeviceConnected(DeviceName, out Result)) return;
            string folder = Path.Combine(data, "Printer");
            Directory.CreateDirectory(folder);
            // The stamp goes down to milliseconds. For example, a fiche printed at 14:05:09.123
            // gets the name Fiche-yyyyMMdd-140509-123.txt, with that day's date in place of
            // yyyyMMdd.
            string file = Path.Combine(folder, $"{kind}-{DateTime.Now:yyyyMMdd-HHmmss-fff}.txt");
            File.WriteAllText(file, JsonConvert.SerializeObject(PrintData, Formatting.Indented));
            phone.Log($"[print] {DeviceName} -> {file}");
        }
    }
}
