/*
 * Pairs a Modules value with a prefix and a number length, defaulting to Modules.ClCard and 15; a
 * null or unset prefix reads back as an empty string.
 */
namespace GalnoLor.EntityMain.User
{
    public class eDocumentSerial
    {
        private Modules _ModuleName;
        private string _Prefix;
        private int _NumberLength;

        public eDocumentSerial()
        {
            ModuleName = Modules.ClCard;
            NumberLength = 15;
        }

        public Modules ModuleName { get { return _ModuleName; } set { _ModuleName = value; } }
        public string Prefix { get { return _Prefix ?? ""; } set { _Prefix = value; } }
        public int NumberLength { get { return _NumberLength; } set { _NumberLength = value; } }
    }
}
