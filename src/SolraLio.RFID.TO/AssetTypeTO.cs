/*
 * Carries an ASSETTYPE row as named fields in BaseTO's table. Updates key on BaseTO's default Id,
 * which is set here as a long.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the ASSETTYPE table.
	/// </summary>
	public class AssetTypeTO : BaseTO
	{
		public void SetId(long i_lId) { Set("Id", i_lId); }
		public long GetId() { return GetLong("Id"); }
		/// <summary>
		/// AssetType64 and AssetType96 are independent longs, and setting one leaves the other
		/// unset.
		/// </summary>
		public void SetAssetType64(long i_lAssetType64) { Set("AssetType64", i_lAssetType64); }
		public long GetAssetType64() { return GetLong("AssetType64"); }
		public void SetAssetType96(long i_lAssetType96) { Set("AssetType96", i_lAssetType96); }
		public long GetAssetType96() { return GetLong("AssetType96"); }
		public void SetAssetTypeName(string i_sAssetTypeName) { Set("AssetTypeName", i_sAssetTypeName); }
		public string GetAssetTypeName() { return GetString("AssetTypeName"); }
		public void SetCompanyId(int i_iCompanyId) { Set("CompanyId", i_iCompanyId); }
		public int GetCompanyId() { return GetInt("CompanyId"); }
	}
}
