namespace GalnoLor.Mobile.Model.lorlarixProcess
{
    /// <summary>
    /// The fiche being edited, kept in sData.ActiveFiche while its pages are open.
    /// </summary>
    public class eActiveFiche
    {
        public int FicheID { get; set; }
        public int Source { get; set; }
        public int TRCODE { get; set; }
        public string InputOutput { get; set; }
        public string CustomerCode { get; set; }
        public string ConditionCode { get; set; }
        public int WarehouseNR { get; set; }
    }
}
