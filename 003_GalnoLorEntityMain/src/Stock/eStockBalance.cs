/*
 * Holds one stock balance row for a stock code in a numbered warehouse, with department and branch
 * numbers and the warehouse name. None of the string getters guard against null.
 */
namespace GalnoLor.EntityMain.Stock
{
	public class eStockBalance
	{

		private string _STOCKCODE;
		private int _WAREHOUESE_NR;
		private double _BALANCE;
		private double _RESERVED;
		private double _AVAILABLE_BALANCE;
		private int _DEPARTMENT_NR;
		private int _BRANCH_NR;
		private string _WAREHOUSE_NAME;

		public eStockBalance()
		{
			this.STOCKCODE = "";
			this.WAREHOUESE_NR = 0;
			this.BALANCE = 0;
			this.RESERVED = 0;
			this.AVAILABLE_BALANCE = 0;
			this.WAREHOUSE_NAME = "";
			this.DEPARTMENT_NR = 0;
			this.BRANCH_NR = 0;
		}
		public string STOCKCODE
		{
			get { return _STOCKCODE; }
			set { _STOCKCODE = value; }
		}
		public int WAREHOUESE_NR
		{
			get { return _WAREHOUESE_NR; }
			set { _WAREHOUESE_NR = value; }
		}
		public double BALANCE
		{
			get { return _BALANCE; }
			set { _BALANCE = value; }
		}
		public double RESERVED
		{
			get { return _RESERVED; }
			set { _RESERVED = value; }
		}
		/// <summary>
		/// AVAILABLE_BALANCE is stored, not computed. With BALANCE 10 and RESERVED 3 it stays 0
		/// unless set, so readers should not assume it equals BALANCE minus RESERVED.
		/// </summary>
		public double AVAILABLE_BALANCE
		{
			get { return _AVAILABLE_BALANCE; }
			set { _AVAILABLE_BALANCE = value; }
		}
		public int DEPARTMENT_NR
		{
			get { return _DEPARTMENT_NR; }
			set { _DEPARTMENT_NR = value; }
		}
		public int BRANCH_NR
		{
			get { return _BRANCH_NR; }
			set { _BRANCH_NR = value; }
		}
		public string WAREHOUSE_NAME
		{
			get { return _WAREHOUSE_NAME; }
			set { _WAREHOUSE_NAME = value; }
		}


	}
}
