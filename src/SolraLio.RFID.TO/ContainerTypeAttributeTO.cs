/*
 * Holds one key/value attribute of a container type, linked by ContainerTypeId, in BaseTO's field
 * table. The strings read back null until they are set.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the CONTAINERTYPEATTRIBUTE table: the key/value attributes of a container type.
	/// </summary>
	public class ContainerTypeAttributeTO : BaseTO
	{
		public void SetContTypeAttrId(long i_lContTypeAttrId) { Set("ContTypeAttrId", i_lContTypeAttrId); }
		public long GetContTypeAttrId() { return GetLong("ContTypeAttrId"); }
		/// <summary>
		/// An int while ContainerTypeTO's Id is a long, and each column is typed from the value
		/// stored.
		/// </summary>
		public void SetContainerTypeId(int i_iContainerTypeId) { Set("ContainerTypeId", i_iContainerTypeId); }
		public int GetContainerTypeId() { return GetInt("ContainerTypeId"); }
		public void SetAttributeKey(string i_sAttributeKey) { Set("AttributeKey", i_sAttributeKey); }
		public string GetAttributeKey() { return GetString("AttributeKey"); }
		public void SetAttributeValue(string i_sAttributeValue) { Set("AttributeValue", i_sAttributeValue); }
		public string GetAttributeValue() { return GetString("AttributeValue"); }
	}
}
