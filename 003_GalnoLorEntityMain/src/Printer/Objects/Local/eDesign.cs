/*
 * Links a local print design name to a branch, warehouse, module and order number. Every string
 * getter returns "" instead of null.
 */
namespace GalnoLor.EntityMain.Printer.Objects.Local
{
	public class eDesign
	{
		private string _BranchCode;
		private string _WhCode;
		private string _DesignName;
		private string _ModuleName;
		private int _OrderNumber;

		public eDesign()
		{
			this.BranchCode = "";
			this.WhCode = "";
			this.DesignName = "";
			this.ModuleName = "";
			this.OrderNumber = 0;
		}
		public string BranchCode
		{
			get { return _BranchCode == null ? "" : _BranchCode; }
			set { _BranchCode = value; }
		}
		public string WhCode
		{
			// WhCode is stricter than the other strings. It returns "" for null, empty or
			// whitespace-only values, so "  " reads back as "".
			get { return !string.IsNullOrWhiteSpace(_WhCode) ? _WhCode : ""; }
			set { _WhCode = value; }
		}
		public string DesignName
		{
			get { return _DesignName == null ? "" : _DesignName; }
			set { _DesignName = value; }
		}

		public string ModuleName
		{
			get { return _ModuleName == null ? "" : _ModuleName; }
			set { _ModuleName = value; }
		}
		public int OrderNumber
		{
			get { return _OrderNumber; }
			set { _OrderNumber = value; }
		}
	}
}
