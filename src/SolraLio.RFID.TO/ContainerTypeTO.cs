/*
 * Carries a CONTAINERTYPE row, owned by a company through CompanyId, as named fields in BaseTO's
 * table. Updates key on BaseTO's default Id.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the CONTAINERTYPE table.
	/// </summary>
	public class ContainerTypeTO : BaseTO
	{
		public void SetId(long i_lId) { Set("Id", i_lId); }
		public long GetId() { return GetLong("Id"); }
		public void SetCompanyId(int i_iCompanyId) { Set("CompanyId", i_iCompanyId); }
		public int GetCompanyId() { return GetInt("CompanyId"); }
		public void SetContainerTypeDesc(string i_sContainerTypeDesc) { Set("ContainerTypeDesc", i_sContainerTypeDesc); }
		public string GetContainerTypeDesc() { return GetString("ContainerTypeDesc"); }
		/// <summary>
		/// The name and the description are separate strings, and GetString returns null for either
		/// one if it was never set.
		/// </summary>
		public void SetContainerTypeName(string i_sContainerTypeName) { Set("ContainerTypeName", i_sContainerTypeName); }
		public string GetContainerTypeName() { return GetString("ContainerTypeName"); }
	}
}
