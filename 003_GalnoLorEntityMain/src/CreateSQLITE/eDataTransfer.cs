/*
 * Groups the values a data transfer works with: the company, a list of module names, a user
 * directory path and the user.
 */
namespace GalnoLor.EntityMain.CreateSQLITE
{
    using GalnoLor.EntityMain.Common.Company;
    using GalnoLor.EntityMain.User;
    using System.Collections.Generic;
    public class eDataTransfer
    {
        #region Properties
        public eCompanyInfo Company
        {
            get;
            set;
        }

        /// <summary>
        /// No constructor creates this list, so it is null until assigned, and calling Add on it
        /// first would throw a NullReferenceException.
        /// </summary>
        public List<string> ModuleName
        {
            get;
            set;
        }

        public string UserDirectory
        {
            get;
            set;
        }

        public eUser User
        {
            get;
            set;
        }
        #endregion
    }
}
