/*
 * Carries a LOCATIONREFERENCE row as named fields in BaseTO's table: its name, company, type, the
 * 64 and 96 reference numbers and an effective date.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the LOCATIONREFERENCE table.
	/// </summary>
	public class LocationReferenceTO : BaseTO
	{
		public void SetId(long i_lId) { Set("Id", i_lId); }
		public long GetId() { return GetLong("Id"); }
		public void SetCompanyId(int i_iCompanyId) { Set("CompanyId", i_iCompanyId); }
		public int GetCompanyId() { return GetInt("CompanyId"); }
		public void SetLocationReferenceName(string i_sLocationReferenceName) { Set("LocationReferenceName", i_sLocationReferenceName); }
		public string GetLocationReferenceName() { return GetString("LocationReferenceName"); }
		/// <summary>
		/// The 64 and 96 numbers are separate longs, and GetLong gives 0 for one that was not set.
		/// </summary>
		public void SetLocationReferenceNum64(long i_lLocationReferenceNum64) { Set("LocationReferenceNum64", i_lLocationReferenceNum64); }
		public long GetLocationReferenceNum64() { return GetLong("LocationReferenceNum64"); }
		public void SetLocationReferenceNum96(long i_lLocationReferenceNum96) { Set("LocationReferenceNum96", i_lLocationReferenceNum96); }
		public long GetLocationReferenceNum96() { return GetLong("LocationReferenceNum96"); }
		public void SetLocationReferenceTypeId(int i_iLocationReferenceTypeId) { Set("LocationReferenceTypeId", i_iLocationReferenceTypeId); }
		public int GetLocationReferenceTypeId() { return GetInt("LocationReferenceTypeId"); }
		/// <summary>
		/// EffectiveDate has a setter but no typed getter here. BaseTO's Get("EffectiveDate") reads
		/// it back as an object of type DateTime.
		/// </summary>
		public void SetEffectiveDate(System.DateTime i_oEffectiveDate) { Set("EffectiveDate", i_oEffectiveDate); }
	}
}
