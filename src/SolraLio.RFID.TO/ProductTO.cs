/*
 * Carries one product row as named values written with BaseTO's Set and read back with the typed
 * GetLong, GetInt and GetString. Each setter and getter pair uses the same key string and matching
 * type, so renaming or retyping one side alone breaks the round trip. Beside the code and name, it
 * keeps three IndDigit ints, two item references (64 and 96) and a start, next and end serial
 * number.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the PRODUCT table.
	/// </summary>
	public class ProductTO : BaseTO
	{
		public void SetId(long i_lId) { Set("Id", i_lId); }
		public long GetId() { return GetLong("Id"); }
		public void SetCaseIndDigit(int i_iCaseIndDigit) { Set("CaseIndDigit", i_iCaseIndDigit); }
		public int GetCaseIndDigit() { return GetInt("CaseIndDigit"); }
		public void SetCompanyId(int i_iCompanyId) { Set("CompanyId", i_iCompanyId); }
		public int GetCompanyId() { return GetInt("CompanyId"); }
		public void SetEachIndDigit(int i_iEachIndDigit) { Set("EachIndDigit", i_iEachIndDigit); }
		public int GetEachIndDigit() { return GetInt("EachIndDigit"); }
		/// <summary>
		/// The item references are kept as strings, so leading zeros given in a reference are
		/// preserved.
		/// </summary>
		public void SetItemReferenceNum64(string i_sItemReferenceNum64) { Set("ItemReferenceNum64", i_sItemReferenceNum64); }
		public string GetItemReferenceNum64() { return GetString("ItemReferenceNum64"); }
		public void SetItemReferenceNum96(string i_sItemReferenceNum96) { Set("ItemReferenceNum96", i_sItemReferenceNum96); }
		public string GetItemReferenceNum96() { return GetString("ItemReferenceNum96"); }
		public void SetPalletIndDigit(int i_iPalletIndDigit) { Set("PalletIndDigit", i_iPalletIndDigit); }
		public int GetPalletIndDigit() { return GetInt("PalletIndDigit"); }
		public void SetProductCode(string i_sProductCode) { Set("ProductCode", i_sProductCode); }
		public string GetProductCode() { return GetString("ProductCode"); }
		public void SetProductName(string i_sProductName) { Set("ProductName", i_sProductName); }
		public string GetProductName() { return GetString("ProductName"); }
		/// <summary>
		/// The start, next and end serial numbers are separate longs with no ordering check between
		/// them, so keeping Start &lt;= Next &lt;= End is up to the code that fills the object.
		/// </summary>
		public void SetSerialNumberEnd(long i_lSerialNumberEnd) { Set("SerialNumberEnd", i_lSerialNumberEnd); }
		public long GetSerialNumberEnd() { return GetLong("SerialNumberEnd"); }
		public void SetSerialNumberNext(long i_lSerialNumberNext) { Set("SerialNumberNext", i_lSerialNumberNext); }
		public long GetSerialNumberNext() { return GetLong("SerialNumberNext"); }
		public void SetSerialNumberStart(long i_lSerialNumberStart) { Set("SerialNumberStart", i_lSerialNumberStart); }
		public long GetSerialNumberStart() { return GetLong("SerialNumberStart"); }
	}
}
