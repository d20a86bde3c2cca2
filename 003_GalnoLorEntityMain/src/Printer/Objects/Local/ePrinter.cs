/*
 * Associates a branch and warehouse with a printer name and path.
 */
namespace GalnoLor.EntityMain.Printer.Objects.Local
{
	public class ePrinter
	{
		private string _BranchCode;
		private string _BranchName;
		private string _WhCode;
		private string _PrinterName;
		private string _PrinterPath;
		/// <summary>
		/// BranchName is not assigned here, but its getter still returns "" while the field is
		/// null.
		/// </summary>
		public ePrinter()
		{
			this.BranchCode = "";
			this.WhCode = "";
			this.PrinterName = "";
			this.PrinterPath = "";
		}
		public string BranchCode
		{
			get { return _BranchCode == null ? "" : _BranchCode; }
			set { _BranchCode = value; }
		}
		public string BranchName
		{
			get { return _BranchName == null ? "" : _BranchName; }
			set { _BranchName = value; }
		}
		public string WhCode
		{
			// WhCode returns "" for whitespace-only values as well as null. PrinterPath has no
			// guard and can read back as null.
			get { return !string.IsNullOrWhiteSpace(_WhCode) ? _WhCode : ""; }
			set { _WhCode = value; }
		}

		public string PrinterName
		{
			get { return _PrinterName == null ? "" : _PrinterName; }
			set { _PrinterName = value; }
		}
		public string PrinterPath
		{
			get { return _PrinterPath; }
			set { _PrinterPath = value; }
		}

	}
}
