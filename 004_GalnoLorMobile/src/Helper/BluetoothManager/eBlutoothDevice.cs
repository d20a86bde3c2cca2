namespace GalnoLor.Mobile.Helper.BluetoothManager
{
    /// <summary>
    /// A paired Bluetooth device as the platform lists it.
    /// </summary>
    public class eBlutoothDevice
    {
        public string Name { get; set; }
        public string MacAddress { get; set; }
    }
}
