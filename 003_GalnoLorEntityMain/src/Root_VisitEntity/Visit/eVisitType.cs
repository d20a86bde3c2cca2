namespace GalnoLor.EntityMain.Root_VisitEntity.Visit
{
    /// <summary>
    /// One row of the visit picker list (Ziyaret sebebi), read from General.db3.
    /// </summary>
    public class eVisitType
    {
        private string _Definition;

        public string Definition { get { if (_Definition != null) { return _Definition; } else { return ""; } } set { _Definition = value; } }
    }
}
