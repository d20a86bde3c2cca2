using SQLite;

namespace GalnoLor.Mobile.Model.LocalDB
{
    /// <summary>
    /// The device's single row of server addresses, usage type and remembered user (Login.db3).
    /// ActiveAdress ("Lan", "Wan1", "Wan2", "Wan3") picks which address the services use.
    /// </summary>
    public class LoginSettings
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string LocalAdress { get; set; }
        public string Wan1Adress { get; set; }
        public string Wan2Adress { get; set; }
        public string Wan3Adress { get; set; }
        public string PrinterAdress { get; set; }
        public string ActiveAdress { get; set; }
        public int UsageType { get; set; }
        public string FontSize { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string UserPassword { get; set; }
        public bool isRemember { get; set; }
        public int CompanyID { get; set; }
        public string SysDatabase { get; set; }
        public string CompanyDatabase { get; set; }
        public string PreviousCompanyDatabase { get; set; }
    }
}
