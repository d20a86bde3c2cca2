/*
 * Bundles a stock code, a warehouse number and an integer NegativeBalanceControlType. Only
 * StockCode maps null to "" in its getter, and all three values start at "" or 0.
 */
namespace GalnoLor.EntityMain.Stock
{
	public class eStockBalanceSP
	{

		private string _StockCode;
		private int _WarehouseNumber;
		private int _NegativeBalanceControlType;

		public eStockBalanceSP()
		{
			this.StockCode = "";
			this.WarehouseNumber = 0;
			this.NegativeBalanceControlType = 0;
		}
		public string StockCode
		{
			get { return _StockCode == null ? "" : _StockCode; }
			set { _StockCode = value; }
		}
		public int WarehouseNumber
		{
			get { return _WarehouseNumber; }
			set { _WarehouseNumber = value; }
		}
		public int NegativeBalanceControlType
		{
			get { return _NegativeBalanceControlType; }
			set { _NegativeBalanceControlType = value; }
		}


	}
}
