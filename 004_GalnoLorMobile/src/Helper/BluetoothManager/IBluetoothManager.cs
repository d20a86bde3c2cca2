/*
 * Contract for Bluetooth checks, device listing, and printing fiche and collection reports to a
 * named device. Each member reports its outcome through an out eOperationResult parameter typed on
 * this interface, so callers inspect Result as well as any return value.
 */
using GalnoLor.EntityMain.Report.Collection;
using GalnoLor.EntityMain.Report.Order.TempFichePrint;
using GalnoLor.Mobile.Model;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Helper.BluetoothManager
{
    public interface IBluetoothManager
    {
        bool isBluetoothEnable(out eOperationResult<Helper.BluetoothManager.IBluetoothManager> Result);

        bool isDeviceConnected(string DeviceName, out eOperationResult<Helper.BluetoothManager.IBluetoothManager> Result);

        void EnableBuletooth(out eOperationResult<Helper.BluetoothManager.IBluetoothManager> Result);

        void PrintFiche(string DeviceName, eTempFichePrintReport PrintData, out eOperationResult<IBluetoothManager> Result);

        void PrintCollection(string DeviceName, eCollectionPrintReport PrintData, out eOperationResult<IBluetoothManager> Result);

        /// <summary>
        /// Returns the devices as eBlutoothDevice items.
        /// </summary>
        List<eBlutoothDevice> BlutoothDeviceList(out eOperationResult<IBluetoothManager> Result);
    }
}
