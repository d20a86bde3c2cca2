/*
 * Pairs two settable strings, Name and Path, which start as null and are never validated.
 */
namespace GalnoLor.Mobile.Views.Report
{
    class eDesignFile
    {
        public string Name { get; set; }
        public string Path { get; set; }
    }
}
