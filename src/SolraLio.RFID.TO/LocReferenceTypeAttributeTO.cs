/*
 * Holds one key/value attribute of a location reference type, linked by LocRefTypeId, in BaseTO's
 * field table. Unset strings read back null.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the LOCREFERENCETYPEATTRIBUTE table: the key/value attributes of a location reference type.
	/// </summary>
	public class LocReferenceTypeAttributeTO : BaseTO
	{
		public void SetLocRefTypeAttrId(long i_lLocRefTypeAttrId) { Set("LocRefTypeAttrId", i_lLocRefTypeAttrId); }
		public long GetLocRefTypeAttrId() { return GetLong("LocRefTypeAttrId"); }
		/// <summary>
		/// An int while LocationReferenceTypeTO's Id is a long, and each column is typed from the
		/// value stored.
		/// </summary>
		public void SetLocRefTypeId(int i_iLocRefTypeId) { Set("LocRefTypeId", i_iLocRefTypeId); }
		public int GetLocRefTypeId() { return GetInt("LocRefTypeId"); }
		public void SetAttributeKey(string i_sAttributeKey) { Set("AttributeKey", i_sAttributeKey); }
		public string GetAttributeKey() { return GetString("AttributeKey"); }
		public void SetAttributeValue(string i_sAttributeValue) { Set("AttributeValue", i_sAttributeValue); }
		public string GetAttributeValue() { return GetString("AttributeValue"); }
	}
}
