/*
 * Holds one earlier price record of an item for a customer: gross and net price, amount, unit,
 * three discount rates and the customer name. Nothing is derived, so NET_PRICE is not computed
 * from BRUT_PRICE and the DISC rates. Only ITEM_CODE and CUSTOMER_CODE map null to "" in their
 * getters. The other strings can read back as null if null is assigned after construction.
 */
namespace GalnoLor.EntityMain.Stock
{
	public class eCustomerLastPrice
	{

		private string _ITEM_CODE;
		private string _CUSTOMER_CODE;
		private string _DATE_;
		private double _BRUT_PRICE;
		private double _NET_PRICE;
		private double _AMOUNT;
		private int _ORDERNR;
		private string _UNITNAME;
		private double _DISC1RATE;
		private double _DISC2RATE;
		private double _DISC3RATE;
		private string _CUSTOMER_NAME;
		/// <summary>
		/// ORDERNR is not assigned here and relies on the int default of 0.
		/// </summary>
		public eCustomerLastPrice()
		{
			this.ITEM_CODE = "";
			this.CUSTOMER_CODE = "";
			this.DATE_ = "";
			this.BRUT_PRICE = 0;
			this.NET_PRICE = 0;
			this.AMOUNT = 0;
			this.UNITNAME = "";
			this.CUSTOMER_NAME = "";
			this.DISC1RATE = 0;
			this.DISC2RATE = 0;
			this.DISC3RATE = 0;
		}
		public string ITEM_CODE
		{
			get { return _ITEM_CODE == null ? "" : _ITEM_CODE; }
			set { _ITEM_CODE = value; }
		}
		public string CUSTOMER_CODE
		{
			get { return _CUSTOMER_CODE == null ? "" : _CUSTOMER_CODE; }
			set { _CUSTOMER_CODE = value; }
		}
		/// <summary>
		/// DATE_ is kept as a string with no format check or parsing, so any text, including "", is
		/// accepted.
		/// </summary>
		public string DATE_
		{
			get { return _DATE_; }
			set { _DATE_ = value; }
		}
		public double BRUT_PRICE
		{
			get { return _BRUT_PRICE; }
			set { _BRUT_PRICE = value; }
		}
		public double NET_PRICE
		{
			get { return _NET_PRICE; }
			set { _NET_PRICE = value; }
		}
		public double AMOUNT
		{
			get { return _AMOUNT; }
			set { _AMOUNT = value; }
		}
		public int ORDERNR
		{
			get { return _ORDERNR; }
			set { _ORDERNR = value; }
		}
		public string UNITNAME
		{
			get { return _UNITNAME; }
			set { _UNITNAME = value; }
		}
		public double DISC1RATE
		{
			get { return _DISC1RATE; }
			set { _DISC1RATE = value; }
		}
		public double DISC2RATE
		{
			get { return _DISC2RATE; }
			set { _DISC2RATE = value; }
		}
		public double DISC3RATE
		{
			get { return _DISC3RATE; }
			set { _DISC3RATE = value; }
		}
		public string CUSTOMER_NAME
		{
			get { return _CUSTOMER_NAME; }
			set { _CUSTOMER_NAME = value; }
		}

	}
}
