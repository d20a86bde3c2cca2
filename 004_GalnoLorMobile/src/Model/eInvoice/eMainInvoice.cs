/*
 * Nested data classes for e-invoice user data. eMainInvoice carries an OperationResult (a success
 * flag, title and message) and an EInvoiceUser, which is made of a header with a title and an
 * array of Aliases entries. Each entry has a document type, alias type and name.
 */
namespace GalnoLor.Mobile.Model.eInvoice
{
    public class Aliases
    {
        public string DocumentType{ get; set; }
        public string AliasType{ get; set; }
        public string Name { get; set; }
    }

    public class EInvoiceUser
    {
        public eInvoiceUserHeader Header { get; set; }
        public Aliases[] Aliases { get; set; }
    }

    public class OperationResult
    {
        public bool IsSucceeded { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
    }

    public class eInvoiceUserHeader
    {
        public string Title { get; set; }
    }

    public class eMainInvoice
    {
        public OperationResult OperationResult { get; set; }
        public EInvoiceUser EInvoiceUser { get; set; }
    }
}
