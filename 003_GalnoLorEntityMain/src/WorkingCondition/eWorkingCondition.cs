namespace GalnoLor.EntityMain.WorkingCondition
{
    /// <summary>
    /// Values of a control setting such as eGeneralSettings.EmptyPriceControl: 0 no control,
    /// 1 stop the operation, 2 warn and go on.
    /// </summary>
    public class eWorkingCondition
    {
        public static class BlockingState
        {
            public const int blockingError = 1;
            public const int warning = 2;
        }
    }
}
