/*
 * Holds one key/value attribute of a container, linked by ContainerId, as named fields in BaseTO's
 * table.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the CONTAINERATTRIBUTE table: the key/value attributes of a container.
	/// </summary>
	public class ContainerAttributeTO : BaseTO
	{
		public void SetContAttrId(long i_lContAttrId) { Set("ContAttrId", i_lContAttrId); }
		public long GetContAttrId() { return GetLong("ContAttrId"); }
		/// <summary>
		/// ContainerId is an int while ContainerTO's Id is a long, and each column takes the type
		/// of the value set.
		/// </summary>
		public void SetContainerId(int i_iContainerId) { Set("ContainerId", i_iContainerId); }
		public int GetContainerId() { return GetInt("ContainerId"); }
		public void SetAttributeKey(string i_sAttributeKey) { Set("AttributeKey", i_sAttributeKey); }
		public string GetAttributeKey() { return GetString("AttributeKey"); }
		public void SetAttributeValue(string i_sAttributeValue) { Set("AttributeValue", i_sAttributeValue); }
		public string GetAttributeValue() { return GetString("AttributeValue"); }
	}
}
