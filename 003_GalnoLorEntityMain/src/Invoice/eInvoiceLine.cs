/*
 * Invoice line type that adds no members and takes everything from eFicheLine.
 */
using GalnoLor.EntityMain.FicheGeneral;

namespace GalnoLor.EntityMain.Invoice
{
    public class eInvoiceLine: eFicheLine
    {
       
    }
}
