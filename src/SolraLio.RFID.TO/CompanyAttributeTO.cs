/*
 * Holds one key/value attribute of a company, tied to it by CompanyId, in BaseTO's field table.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the COMPANYATTRIBUTE table: the key/value attributes of a company.
	/// </summary>
	public class CompanyAttributeTO : BaseTO
	{
		public void SetCompAttrId(long i_lCompAttrId) { Set("CompAttrId", i_lCompAttrId); }
		public long GetCompAttrId() { return GetLong("CompAttrId"); }
		/// <summary>
		/// An int here although CompanyTO's Id is a long, so the two columns are written with
		/// different types.
		/// </summary>
		public void SetCompanyId(int i_iCompanyId) { Set("CompanyId", i_iCompanyId); }
		public int GetCompanyId() { return GetInt("CompanyId"); }
		public void SetAttributeKey(string i_sAttributeKey) { Set("AttributeKey", i_sAttributeKey); }
		public string GetAttributeKey() { return GetString("AttributeKey"); }
		public void SetAttributeValue(string i_sAttributeValue) { Set("AttributeValue", i_sAttributeValue); }
		public string GetAttributeValue() { return GetString("AttributeValue"); }
	}
}
