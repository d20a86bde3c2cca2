namespace GalnoLor.Mobile.Model.Visit
{
    /// <summary>
    /// eVisit.Status: 0 open, 1 completed and not yet sent (kept on the phone), 2 sent.
    /// </summary>
    public enum eVisitStatus
    {
        Taslak = 1
    }
}
