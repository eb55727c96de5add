/*
 * Carries a CONTAINER master-data row as named fields in BaseTO's table. The numeric getters
 * return 0 for fields never set, and GetContainerName returns null.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the CONTAINER table (master data containers).
	/// </summary>
	public class ContainerTO : BaseTO
	{
		public void SetId(long i_lId) { Set("Id", i_lId); }
		public long GetId() { return GetLong("Id"); }
		public void SetCompanyId(int i_iCompanyId) { Set("CompanyId", i_iCompanyId); }
		public int GetCompanyId() { return GetInt("CompanyId"); }
		public void SetContainerName(string i_sContainerName) { Set("ContainerName", i_sContainerName); }
		public string GetContainerName() { return GetString("ContainerName"); }
		/// <summary>
		/// ContainerNum64 and ContainerNum96 are separate longs, and each is written only if its
		/// own setter ran.
		/// </summary>
		public void SetContainerNum64(long i_lContainerNum64) { Set("ContainerNum64", i_lContainerNum64); }
		public long GetContainerNum64() { return GetLong("ContainerNum64"); }
		public void SetContainerNum96(long i_lContainerNum96) { Set("ContainerNum96", i_lContainerNum96); }
		public long GetContainerNum96() { return GetLong("ContainerNum96"); }
		public void SetContainerTypeId(int i_iContainerTypeId) { Set("ContainerTypeId", i_iContainerTypeId); }
		public int GetContainerTypeId() { return GetInt("ContainerTypeId"); }
	}
}
