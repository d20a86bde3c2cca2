/*
 * Bundles a set of plain auto-properties, several mirroring eTempFiche fields, with no logic
 * beyond one default: the constructor sets only InputOutput to "C", so other strings start null,
 * ints 0 and bools false.
 */
namespace GalnoLor.EntityMain.lorlarixProcess.Fiche
{
    using GalnoLor.EntityMain;

    public class eTempFicheParameters
    {

        /// <summary>
        /// Only InputOutput gets a value here; VatStatus and ConditionCode start null, not "H" or
        /// "" as in eTempFiche.
        /// </summary>
        public eTempFicheParameters()
        {
            this.InputOutput = "C";
        }

        public int RefNo { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerCode2 { get; set; }
        public int DepartmentNR { get; set; }
        public int BranchNR { get; set; }
        public int WarehouseNR { get; set; }
        public string SalesmanCode { get; set; }
        public int FicheSource { get; set; }
        public int TRCODE { get; set; }   
        public string InputOutput { get; set; }   
        public int Status { get; set; }
        /// <summary>
        /// BeginDate and EndDate are unchecked strings; eTempFiche writes its own dates as
        /// yyyy-MM-dd text.
        /// </summary>
        public string BeginDate { get; set; }
        public string EndDate { get; set; }
        public string DorlevelDocumentNumber { get; set; }
        public int DorlevelRecRefNo { get; set; }
        public bool OnlyOwnFiches { get; set; }
        public int isEinvoiceCustomer { get; set; }
        public bool ForReport { get; set; }
        public bool ForOrderDelivery { get; set; }
        public bool RootEnabled { get; set; }
        public bool RootOrderEnabled { get; set; }
        public int RootOrderNumber { get; set; }
        public string VatStatus { get; set; }
        public string ConditionCode { get; set; }
        public int ExpiryDay { get; set; }
        public int ListPriceNo { get; set; }
    }
}
