using System.Collections.Generic;
using GalnoLor.EntityMain.Report.Order.TempFichePrint;

namespace GalnoLor.EntityMain.Report.FichePrint
{
    /// <summary>
    /// A fiche print or e-mail request: the report settings and the fiche to print.
    /// </summary>
    public class eFichePrint
    {
        public eReportParameter Parameters { get; set; }
        public List<eTempFichePrintReport> Fiche { get; set; }
    }
}
