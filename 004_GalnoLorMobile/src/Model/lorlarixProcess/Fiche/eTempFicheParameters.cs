/*
 * Empty subclass that exposes the shared eTempFicheParameters entity type under the mobile
 * namespace.
 */
namespace GalnoLor.Mobile.Model.lorlarixProcess.Fiche
{
    public class eTempFicheParameters : GalnoLor.EntityMain.lorlarixProcess.Fiche.eTempFicheParameters
    {
    }
}
