namespace GalnoLor.Mobile.Helper.ProcessManager
{
    /// <summary>
    /// Values of the negative balance settings of eGeneralSettings (NegativeBalCont,
    /// NegativeBalanceControlType, NegativeBalanceControlArea).
    /// </summary>
    public static class Parameter
    {
        public static class NEGATIVEBALCONTROL
        {
            public const int CLOSEOPERATE = 1;
            public const int WARNING = 2;
        }
        public static class NEGATIVETYPECONTROL
        {
            public const int GENERAL = 0;
            public const int COMPANY = 1;
        }
        public static class NEGATIVEAREACONTROL
        {
            public const int PHYSICALLY = 0;
            public const int WAREHOUSE = 1;
        }
    }
    /// <summary>
    /// Values of LoginSettings.UsageType: server only, local SQLite only, or both.
    /// </summary>
    public static class LocalDatabaseUsage
    {
        public static class UsageTypes
        {
            public const int DataBase = 0;
            public const int SQLite = 1;
            public const int Both = 2;
        }
    }
}
