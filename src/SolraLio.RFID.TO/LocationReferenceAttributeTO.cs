/*
 * Holds one key/value attribute of a location reference, linked by LocRefId, in BaseTO's field
 * table. Unset strings read back null.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the LOCATIONREFERENCEATTRIBUTE table: the key/value attributes of a location reference.
	/// </summary>
	public class LocationReferenceAttributeTO : BaseTO
	{
		public void SetLocRefAttrId(long i_lLocRefAttrId) { Set("LocRefAttrId", i_lLocRefAttrId); }
		public long GetLocRefAttrId() { return GetLong("LocRefAttrId"); }
		/// <summary>
		/// An int while LocationReferenceTO's Id is a long, and each column is typed from the value
		/// stored.
		/// </summary>
		public void SetLocRefId(int i_iLocRefId) { Set("LocRefId", i_iLocRefId); }
		public int GetLocRefId() { return GetInt("LocRefId"); }
		public void SetAttributeKey(string i_sAttributeKey) { Set("AttributeKey", i_sAttributeKey); }
		public string GetAttributeKey() { return GetString("AttributeKey"); }
		public void SetAttributeValue(string i_sAttributeValue) { Set("AttributeValue", i_sAttributeValue); }
		public string GetAttributeValue() { return GetString("AttributeValue"); }
	}
}
