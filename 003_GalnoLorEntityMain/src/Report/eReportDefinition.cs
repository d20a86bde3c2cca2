/*
 * Names a report by module number, module name, code and name; the constructor starts the number
 * at zero and the three strings at "", and no getter guards against a later null.
 */
namespace GalnoLor.EntityMain.Report
{
    public class eReportDefinition
    {
        public eReportDefinition()
        {
            //Şablonlama
            Module = 0;
            ModuleName = "";
            ReportCode = "";
            ReportName = "";
        }

        public int Module { get; set; }
        public string ModuleName { get; set; }
        public string ReportCode { get; set; }
        public string ReportName { get; set; }

    }
}
