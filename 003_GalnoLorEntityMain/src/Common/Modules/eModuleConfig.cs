/*
 * Holds one module configuration as settable properties: a short and a full name, twelve boolean
 * switches and two integers. No constructor is defined, so until a caller assigns them the strings
 * are null, every switch is false and both integers are 0.
 */
namespace GalnoLor.EntityMain.Common.Modules
{
    public class eModuleConfig
    {
        #region Değişkenler
        public string ShortName { get; set; } 
        public string FullName { get; set; } 
        public bool ManagerReport { get; set; } 
        public bool Invoice { get; set; } 
        public bool Waybill { get; set; } 
        public bool Order { get; set; } 
        public bool Collection { get; set; } 
        public bool Customer { get; set; } 
        public bool Stock { get; set; } 
        public bool Reports { get; set; } 
        public bool Currency { get; set; } 
        public bool Company { get; set; } 
        public int DeviceCount { get; set; } 
        public bool Root { get; set; } 
        public bool Visit { get; set; }
        public int DorlevelVersion { get; set; } 
        #endregion
    }
}
