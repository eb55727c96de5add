/*
 * Holds one key/value attribute of an asset type, linked by AssetTypeId. The key and value read
 * back null until they are set.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the ASSETTYPEATTRIBUTE table: the key/value attributes of an asset type.
	/// </summary>
	public class AssetTypeAttributeTO : BaseTO
	{
		/// <summary>
		/// Id is a long while AssetTypeId is an int, and each column is typed from the value
		/// stored.
		/// </summary>
		public void SetAssetTypeAttrId(long i_lAssetTypeAttrId) { Set("AssetTypeAttrId", i_lAssetTypeAttrId); }
		public long GetAssetTypeAttrId() { return GetLong("AssetTypeAttrId"); }
		public void SetAssetTypeId(int i_iAssetTypeId) { Set("AssetTypeId", i_iAssetTypeId); }
		public int GetAssetTypeId() { return GetInt("AssetTypeId"); }
		public void SetAttributeKey(string i_sAttributeKey) { Set("AttributeKey", i_sAttributeKey); }
		public string GetAttributeKey() { return GetString("AttributeKey"); }
		public void SetAttributeValue(string i_sAttributeValue) { Set("AttributeValue", i_sAttributeValue); }
		public string GetAttributeValue() { return GetString("AttributeValue"); }
	}
}
