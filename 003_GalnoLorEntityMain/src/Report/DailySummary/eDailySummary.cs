namespace GalnoLor.EntityMain.Report.DailySummary
{
    /// <summary>
    /// Request of the day's summary (Report/GetDailySummary): the day and the salesman.
    /// </summary>
    public class eDailySummarySP
    {
        public string Date { get; set; }
        public string SalesmanCode { get; set; }
    }
    /// <summary>
    /// One row of the day's summary: a kind of document, its count and total.
    /// </summary>
    public class eDailySummary
    {
        public string Explanation { get; set; }
        public int Count { get; set; }
        public double Total { get; set; }
    }
}
