namespace GalnoLor.Mobile.Model.Visit
{
    /// <summary>
    /// eVisit.Status: 0 draft, 1 saved, 2 sent.
    /// </summary>
    public enum eVisitStatus
    {
        Taslak = 0
    }
}
