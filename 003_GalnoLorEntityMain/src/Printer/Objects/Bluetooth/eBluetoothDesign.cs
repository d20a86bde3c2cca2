/*
 * Holds one line of a Bluetooth print design: the company, branch and design it belongs to, its
 * order and process numbers, the field name or literal text it prints, and length, page, printer
 * and font settings. The constructor sets every field to 0 or "". The getters of DesignName,
 * FieldName, TextField and BranchCode also turn a later null assignment back into "", so callers
 * can concatenate or compare them without a null check.
 */
namespace GalnoLor.EntityMain.Printer.Objects.Bluetooth
{
	public class eBluetoothDesign
	{
		private int _CompanyID;
		private string _DesignName;
		private int _DesignType;
		private int _OrderNumber;
		private int _ProcessNumber;
		private string _FieldName;
		private string _TextField;
		private int _FieldLength;
		private string _BranchCode;
		private int _PageLength;
		private int _PageItemLength;
		private string _PrinterType;
		private string _FontSize;
		/// <summary>
		/// PageItemLength is assigned before PageLength here. The two setters are independent, so
		/// the order has no effect.
		/// </summary>
		public eBluetoothDesign()
		{
			this.CompanyID = 0;
			this.DesignName = "";
			this.DesignType = 0;
			this.OrderNumber = 0;
			this.ProcessNumber = 0;
			this.FieldName = "";
			this.TextField = "";
			this.FieldLength = 0;
			this.BranchCode = "";
			this.PageItemLength = 0;
			this.PageLength = 0;
			this.PrinterType = "";
			this.FontSize = "";
		}
		public int CompanyID
		{
			get { return _CompanyID; }
			set { _CompanyID = value; }
		}
		public string DesignName
		{
			get { return _DesignName == null ? "" : _DesignName; }
			set { _DesignName = value; }
		}
		public int DesignType
		{
			get { return _DesignType; }
			set { _DesignType = value; }
		}
		public int OrderNumber
		{
			get { return _OrderNumber; }
			set { _OrderNumber = value; }
		}
		public int ProcessNumber
		{
			get { return _ProcessNumber; }
			set { _ProcessNumber = value; }
		}
		public string FieldName
		{
			get { return _FieldName == null ? "" : _FieldName; }
			set { _FieldName = value; }
		}
		public string TextField
		{
			get { return _TextField == null ? "" : _TextField; }
			set { _TextField = value; }
		}
		public int FieldLength
		{
			get { return _FieldLength; }
			set { _FieldLength = value; }
		}
		public string BranchCode
		{
			get { return _BranchCode == null ? "" : _BranchCode; }
			set { _BranchCode = value; }
		}
		public int PageLength
		{
			get { return _PageLength; }
			set { _PageLength = value; }
		}
		public int PageItemLength
		{
			get { return _PageItemLength; }
			set { _PageItemLength = value; }
		}
		/// <summary>
		/// Unlike the other string properties, PrinterType and FontSize have no null guard. If null
		/// is assigned after construction, the getters return null.
		/// </summary>
		public string PrinterType
		{
			get { return _PrinterType; }
			set { _PrinterType = value; }
		}
		public string FontSize
		{
			get { return _FontSize; }
			set { _FontSize = value; }
		}
	}
}
