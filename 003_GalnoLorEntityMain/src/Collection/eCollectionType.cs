/*
 * Pairs a module number and transaction code with a NAME, which stays null until set.
 */
namespace GalnoLor.EntityMain.Collection
{
    public class eCollectionType
    {
        public int MODULENR { get; set; }
        public int TRCODE { get; set; }
        public string NAME { get; set; }
        
    }
}
