/*
 * Carries a LOCATIONREFERENCETYPE row, owned by a company through CompanyId, as named fields in
 * BaseTO's table.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the LOCATIONREFERENCETYPE table.
	/// </summary>
	public class LocationReferenceTypeTO : BaseTO
	{
		public void SetId(long i_lId) { Set("Id", i_lId); }
		public long GetId() { return GetLong("Id"); }
		public void SetCompanyId(int i_iCompanyId) { Set("CompanyId", i_iCompanyId); }
		public int GetCompanyId() { return GetInt("CompanyId"); }
		public void SetLocationReferenceDesc(string i_sLocationReferenceDesc) { Set("LocationReferenceDesc", i_sLocationReferenceDesc); }
		public string GetLocationReferenceDesc() { return GetString("LocationReferenceDesc"); }
		/// <summary>
		/// The name and the description are separate strings, and each reads back null until it is
		/// set.
		/// </summary>
		public void SetLocationReferenceName(string i_sLocationReferenceName) { Set("LocationReferenceName", i_sLocationReferenceName); }
		public string GetLocationReferenceName() { return GetString("LocationReferenceName"); }
	}
}
