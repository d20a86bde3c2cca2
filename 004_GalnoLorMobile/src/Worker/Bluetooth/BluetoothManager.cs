/*
 * Passes Bluetooth and printing requests to the platform's IBluetoothManager, which
 * DependencyService resolves once in the constructor and every method then uses. Most methods
 * forward their arguments and hand back the platform's out result unchanged. isBluetoothEnabled
 * instead runs the check on a worker thread and reshapes its result.
 */
using GalnoLor.EntityMain.Report.Collection;
using GalnoLor.EntityMain.Report.Order.TempFichePrint;
using GalnoLor.Mobile.Helper.BluetoothManager;
using GalnoLor.Mobile.Model;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GalnoLor.Mobile.Worker.Bluetooth
{
    public class BluetoothManager: Helper.WorkerBase
    {
        IBluetoothManager _bluetoothManager;
        public BluetoothManager()
        {
            _bluetoothManager = DependencyService.Get<IBluetoothManager>();
        }

        public List<eBlutoothDevice> DeviceList(out eOperationResult<IBluetoothManager> Result)
        {
            return _bluetoothManager.BlutoothDeviceList(out Result); ;
        }

        public Task<eOperationResult<IBluetoothManager>> isBluetoothEnabled()
        {
            // Runs on the thread pool so the caller can await the check. The op created here is
            // replaced by the out value, and then both IsSucceeded and ReturnData are set to the
            // enabled flag. For example, Bluetooth off gives IsSucceeded false and ReturnData
            // false.
            return Task.Run(() => {
                eOperationResult<IBluetoothManager> op = new eOperationResult<IBluetoothManager>();
                var reply=_bluetoothManager.isBluetoothEnable(out op);
                op.IsSucceeded = reply;
                op.ReturnData = reply;
                return op;
            });
        }

        public void EnableBuletooth(out eOperationResult<IBluetoothManager> Result)
        {
             _bluetoothManager.EnableBuletooth(out Result);
        }

        public bool isDeviceConnected(string DeviceName, out eOperationResult<IBluetoothManager> Result)
        {
            return _bluetoothManager.isDeviceConnected(DeviceName, out Result);
        }

        public void PrintFiche(string DeviceName, eTempFichePrintReport PrintData, out eOperationResult<IBluetoothManager> Result)
        {
            _bluetoothManager.PrintFiche(DeviceName, PrintData, out Result);
        }

        public void PrintCollection(string DeviceName, eCollectionPrintReport PrintData, out eOperationResult<IBluetoothManager> Result)
        {
            _bluetoothManager.PrintCollection(DeviceName, PrintData, out Result);
        }
    }
}
