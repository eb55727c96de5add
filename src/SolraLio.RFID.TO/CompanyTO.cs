/*
 * Carries a COMPANY row as named fields in BaseTO's table: identity, address, numbering data
 * (prefix, prefix index, partition, indicator and extension digits) and a serial reference range.
 * Only fields whose setter ran are present. For the rest, the int and long getters return 0 and
 * the string getters return null.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the COMPANY table.
	/// </summary>
	public class CompanyTO : BaseTO
	{
		public void SetId(long i_lId) { Set("Id", i_lId); }
		public long GetId() { return GetLong("Id"); }
		/// <summary>
		/// The case, each and pallet indicator digits are ints, and GetInt returns 0 for any that
		/// was not set.
		/// </summary>
		public void SetCaseIndDigit(int i_iCaseIndDigit) { Set("CaseIndDigit", i_iCaseIndDigit); }
		public int GetCaseIndDigit() { return GetInt("CaseIndDigit"); }
		public void SetCompanyName(string i_sCompanyName) { Set("CompanyName", i_sCompanyName); }
		public string GetCompanyName() { return GetString("CompanyName"); }
		/// <summary>
		/// A string keeps leading zeros, while "0614141" stored as a number would lose its first
		/// digit. EncodeTag derives the partition from the prefix length: 12 - 7 = 5.
		/// </summary>
		public void SetCompanyPrefix(string i_sCompanyPrefix) { Set("CompanyPrefix", i_sCompanyPrefix); }
		public string GetCompanyPrefix() { return GetString("CompanyPrefix"); }
		/// <summary>
		/// EncodeTag's 64-bit schemes put the prefix index into 14 bits, so it has to be between 0
		/// and 16383.
		/// </summary>
		public void SetCompanyPrefixIndex(long i_lCompanyPrefixIndex) { Set("CompanyPrefixIndex", i_lCompanyPrefixIndex); }
		public long GetCompanyPrefixIndex() { return GetLong("CompanyPrefixIndex"); }
		public void SetCountryName(string i_sCountryName) { Set("CountryName", i_sCountryName); }
		public string GetCountryName() { return GetString("CountryName"); }
		public void SetDescription(string i_sDescription) { Set("Description", i_sDescription); }
		public string GetDescription() { return GetString("Description"); }
		public void SetEachIndDigit(int i_iEachIndDigit) { Set("EachIndDigit", i_iEachIndDigit); }
		public int GetEachIndDigit() { return GetInt("EachIndDigit"); }
		/// <summary>
		/// EncodeTag expects an SSCC serial reference that already includes its extension digit.
		/// </summary>
		public void SetExtensionDigit(int i_iExtensionDigit) { Set("ExtensionDigit", i_iExtensionDigit); }
		public int GetExtensionDigit() { return GetInt("ExtensionDigit"); }
		public void SetPalletIndDigit(int i_iPalletIndDigit) { Set("PalletIndDigit", i_iPalletIndDigit); }
		public int GetPalletIndDigit() { return GetInt("PalletIndDigit"); }
		public void SetPartitionValue(long i_lPartitionValue) { Set("PartitionValue", i_lPartitionValue); }
		public long GetPartitionValue() { return GetLong("PartitionValue"); }
		public void SetPostalCode(string i_sPostalCode) { Set("PostalCode", i_sPostalCode); }
		public string GetPostalCode() { return GetString("PostalCode"); }
		public void SetPrimaryAddress(string i_sPrimaryAddress) { Set("PrimaryAddress", i_sPrimaryAddress); }
		public string GetPrimaryAddress() { return GetString("PrimaryAddress"); }
		public void SetPrimaryCity(string i_sPrimaryCity) { Set("PrimaryCity", i_sPrimaryCity); }
		public string GetPrimaryCity() { return GetString("PrimaryCity"); }
		public void SetPrimaryState(string i_sPrimaryState) { Set("PrimaryState", i_sPrimaryState); }
		public string GetPrimaryState() { return GetString("PrimaryState"); }
		public void SetSerialReferenceEnd(string i_sSerialReferenceEnd) { Set("SerialReferenceEnd", i_sSerialReferenceEnd); }
		public string GetSerialReferenceEnd() { return GetString("SerialReferenceEnd"); }
		/// <summary>
		/// Serial references are strings so their width survives. EncodeTag pads SSCC serials back
		/// to the given length, so "0000000009" is followed by "0000000010".
		/// </summary>
		public void SetSerialReferenceNext(string i_sSerialReferenceNext) { Set("SerialReferenceNext", i_sSerialReferenceNext); }
		public string GetSerialReferenceNext() { return GetString("SerialReferenceNext"); }
		public void SetSerialReferenceStart(string i_sSerialReferenceStart) { Set("SerialReferenceStart", i_sSerialReferenceStart); }
		public string GetSerialReferenceStart() { return GetString("SerialReferenceStart"); }
	}
}
