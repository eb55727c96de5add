/*
 * Holds one key/value attribute of an asset, tied to the asset by AssetId, in BaseTO's field table
 * under the column names used here.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the ASSETATTRIBUTE table: the key/value attributes of an asset.
	/// </summary>
	public class AssetAttributeTO : BaseTO
	{
		public void SetAssetAttrId(long i_lAssetAttrId) { Set("AssetAttrId", i_lAssetAttrId); }
		public long GetAssetAttrId() { return GetLong("AssetAttrId"); }
		/// <summary>
		/// Stored as an int, so the column is typed Int32, and GetAssetId returns 0 when it was
		/// never set.
		/// </summary>
		public void SetAssetId(int i_iAssetId) { Set("AssetId", i_iAssetId); }
		public int GetAssetId() { return GetInt("AssetId"); }
		public void SetAttributeKey(string i_sAttributeKey) { Set("AttributeKey", i_sAttributeKey); }
		public string GetAttributeKey() { return GetString("AttributeKey"); }
		public void SetAttributeValue(string i_sAttributeValue) { Set("AttributeValue", i_sAttributeValue); }
		public string GetAttributeValue() { return GetString("AttributeValue"); }
	}
}
