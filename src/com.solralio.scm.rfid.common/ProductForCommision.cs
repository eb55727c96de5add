namespace com.solralio.scm.rfid.common
{
	/// <summary>
	/// Result of RDBMSPersistence.AutoIncrementProduct: the product's item references,
	/// indicator digits and the first serial number allocated.
	/// </summary>
	public class ProductForCommision
	{
		/// <summary>
		/// Public fields with no constructor: any field not filled stays false, 0 or null.
		/// </summary>
		public bool bRetValue;
		public int lPalletIndicatorDigit;
		public int lCaseIndicatorDigit;
		public int lEachIndicatorDigit;
		public long lSerialNumberLast;
		public long o_value;
		public string o_error;
		public string sItemRef96;
		public string sItemRef64;
	}
}
