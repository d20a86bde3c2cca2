/*
 * Invoice header type that adds no members and takes everything from eFicheHeader.
 */
using GalnoLor.EntityMain.FicheGeneral;

namespace GalnoLor.EntityMain.Invoice
{
    public class eInvoiceFiche:eFicheHeader
    {
     
    }
}
