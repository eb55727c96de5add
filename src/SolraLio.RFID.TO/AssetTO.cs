/*
 * Carries an ASSET row by column name in BaseTO's field table. Only fields whose setter ran exist,
 * and the numeric getters return 0 for the others.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the ASSET table.
	/// </summary>
	public class AssetTO : BaseTO
	{
		public void SetId(long i_lId) { Set("Id", i_lId); }
		public long GetId() { return GetLong("Id"); }
		public void SetAssetName(string i_sAssetName) { Set("AssetName", i_sAssetName); }
		public string GetAssetName() { return GetString("AssetName"); }
		public void SetAssetTypeId(int i_iAssetTypeId) { Set("AssetTypeId", i_iAssetTypeId); }
		public int GetAssetTypeId() { return GetInt("AssetTypeId"); }
		public void SetCompanyId(int i_iCompanyId) { Set("CompanyId", i_iCompanyId); }
		public int GetCompanyId() { return GetInt("CompanyId"); }
		/// <summary>
		/// The 64 and 96 references are separate longs, and each is written only if its own setter
		/// ran.
		/// </summary>
		public void SetIndividualAssetRef64(long i_lIndividualAssetRef64) { Set("IndividualAssetRef64", i_lIndividualAssetRef64); }
		public long GetIndividualAssetRef64() { return GetLong("IndividualAssetRef64"); }
		public void SetIndividualAssetRef96(long i_lIndividualAssetRef96) { Set("IndividualAssetRef96", i_lIndividualAssetRef96); }
		public long GetIndividualAssetRef96() { return GetLong("IndividualAssetRef96"); }
	}
}
