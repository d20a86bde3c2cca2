/*
 * Empty subclass that gives the shared eCollectionSP entity a type in the mobile namespace.
 */
namespace GalnoLor.Mobile.Model.lorlarixProcess.Collection
{
    public class eCollectionSP:GalnoLor.EntityMain.lorlarixProcess.Collection.eCollectionSP
    {
    }
}
