/*
 * Links a barcode to an item code with an order number and a type. A new instance has BARCODETYPE
 * "A", and only that getter maps null to "".
 */
namespace GalnoLor.EntityMain.Stock
{
	public class eStockBarcode
	{

		private string _BARCODE;
		private string _ITEMCODE;
		private int _ORDERNR;
		private string _BARCODETYPE;

		public eStockBarcode()
		{
			this.BARCODE = "";
			this.ITEMCODE = "";
			this.ORDERNR = 0;
			this.BARCODETYPE = "A";
		}

		public string BARCODE
		{
			// BARCODE and ITEMCODE start as "" but have no null guard, so assigning null later
			// makes them read back as null.
			get { return _BARCODE; }
			set { _BARCODE = value; }
		}
		public string ITEMCODE
		{
			get { return _ITEMCODE; }
			set { _ITEMCODE = value; }
		}
		public int ORDERNR
		{
			get { return _ORDERNR; }
			set { _ORDERNR = value; }
		}
		public string BARCODETYPE
		{
			get { return _BARCODETYPE == null ? "" : _BARCODETYPE; }
			set { _BARCODETYPE = value; }
		}

	}
}
