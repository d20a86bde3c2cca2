using GalnoLor.EntityMain.Common.Branch;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.Common.Department;
using GalnoLor.EntityMain.Common.Warehouse;

namespace GalnoLor.EntityMain.User
{
    /// <summary>
    /// The signed-in user as User/checkUser returns it: rights, settings, the user's card and the
    /// system user behind it.
    /// </summary>
    public class eUser
    {
        public eAuthorization AuthorizationDetail { get; set; }
        public eGeneralSettings GeneralSettings { get; set; }
        public eUserDetail UserDetail { get; set; }
        public eSysUser SysUser { get; set; }
    }
    /// <summary>
    /// The user's card: where the user works and the special codes that limit what the user sees.
    /// </summary>
    public class eUserDetail
    {
        public eBranch Branch { get; set; }
        public eDepartment Department { get; set; }
        public eSalesman Salesman { get; set; }
        public eWareHouse Warehouse { get; set; }
        public eCompanyInfo Company { get; set; }
        public string CSpecode1 { get; set; }
        public string CSpecode2 { get; set; }
        public string CSpecode3 { get; set; }
        public string CSpecode4 { get; set; }
        public string CSpecode5 { get; set; }
        public string SSpecode1 { get; set; }
        public string SSpecode2 { get; set; }
        public string SSpecode3 { get; set; }
        public string SSpecode4 { get; set; }
        public string SSpecode5 { get; set; }
        public bool isActiveCSpecodes { get; set; }
        public bool isActiveSSpecodes { get; set; }
        public string CSPlasiyerCode { get; set; }
        public string CSqlQuery { get; set; }
        public string SSqlQuery { get; set; }
        public string ProjectCode { get; set; }
        public string DefaultPaymentCash { get; set; }
        public string DeclarationMailAddress { get; set; }
        public string Reports { get; set; }
    }
    /// <summary>
    /// The system user the card belongs to.
    /// </summary>
    public class eSysUser
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string UserPassword { get; set; }
    }
    /// <summary>
    /// A salesman card (General.db3).
    /// </summary>
    public class eSalesman
    {
        public string CODE { get; set; }
        public string DEFINITION_ { get; set; }
    }
}
