/*
 * Carries one order line row through BaseTO's keyed Set and typed getters. OrderID holds the long
 * Id of its RFIDOrderHeaderTO, and ProductId and CompanyId are ints. The line's amount is spread
 * over a double Quantity and the long CaseCount, PalletCount and PackSize, which are set
 * independently of each other.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the RFIDORDERLINE table.
	/// </summary>
	public class RFIDOrderLineTO : BaseTO
	{
		public void SetId(long i_lId) { Set("Id", i_lId); }
		public long GetId() { return GetLong("Id"); }
		public void SetCaseCount(long i_lCaseCount) { Set("CaseCount", i_lCaseCount); }
		public long GetCaseCount() { return GetLong("CaseCount"); }
		public void SetCompanyId(int i_iCompanyId) { Set("CompanyId", i_iCompanyId); }
		public int GetCompanyId() { return GetInt("CompanyId"); }
		public void SetExternalLineKey(string i_sExternalLineKey) { Set("ExternalLineKey", i_sExternalLineKey); }
		public string GetExternalLineKey() { return GetString("ExternalLineKey"); }
		public void SetFromBackend(bool i_bFromBackend) { Set("FromBackend", i_bFromBackend); }
		public bool GetFromBackend() { return GetBool("FromBackend"); }
		/// <summary>
		/// LineStatus is an int, so RFIDConstants.RFIDOrderLineStatus.VALIDATED must be cast to int
		/// (giving 15) before it is passed.
		/// </summary>
		public void SetLineStatus(int i_iLineStatus) { Set("LineStatus", i_iLineStatus); }
		public int GetLineStatus() { return GetInt("LineStatus"); }
		public void SetOrderID(long i_lOrderID) { Set("OrderID", i_lOrderID); }
		public long GetOrderID() { return GetLong("OrderID"); }
		public void SetOrderLineNumber(string i_sOrderLineNumber) { Set("OrderLineNumber", i_sOrderLineNumber); }
		public string GetOrderLineNumber() { return GetString("OrderLineNumber"); }
		public void SetPackSize(long i_lPackSize) { Set("PackSize", i_lPackSize); }
		public long GetPackSize() { return GetLong("PackSize"); }
		public void SetPalletCount(long i_lPalletCount) { Set("PalletCount", i_lPalletCount); }
		public long GetPalletCount() { return GetLong("PalletCount"); }
		public void SetProductId(int i_iProductId) { Set("ProductId", i_iProductId); }
		public int GetProductId() { return GetInt("ProductId"); }
		/// <summary>
		/// Quantity is the only double among the amounts, so it can hold a fractional value while
		/// the case and pallet counts stay whole numbers.
		/// </summary>
		public void SetQuantity(double i_dQuantity) { Set("Quantity", i_dQuantity); }
		public double GetQuantity() { return GetDouble("Quantity"); }
		public void SetSegmentID(string i_sSegmentID) { Set("SegmentID", i_sSegmentID); }
		public string GetSegmentID() { return GetString("SegmentID"); }
	}
}
