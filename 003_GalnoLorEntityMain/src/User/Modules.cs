/*
 * The modules are listed without explicit values, so ClCard is 0 and each later member counts up
 * by one, ending with SalesOffer at 20. Inserting a member therefore shifts the numbers of all the
 * members after it.
 */
namespace GalnoLor.EntityMain.User
{
    public enum Modules
    {
        ClCard,
        ClFiche,
        PurchInvoice,
        SalesInvoice,
        PurchInvoiceOfficial,
        SalesInvoiceOfficial,
        PurchWaybill,
        SalesWaybill,
        PurchWaybillOfficial,
        SalesWaybillOfficial,
        PurchOrder,
        SalesOrder,
        StockFiche,
        CashFiche,
        BankFiche,
        CheckFiche,
        BondFiche,
        CheckPortfoy,
        BondPortfoy,
        PurchOffer,
        SalesOffer
    }
}
