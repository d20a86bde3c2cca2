namespace GalnoLor.EntityMain
{
    /// <summary>
    /// Whether virtual-POS collection and e-invoice are in use.
    /// </summary>
    public static class Paramlar
    {
        public static bool TahsilatSanalPOS { get; set; }
        public static bool EFatura { get; set; }
    }
}
