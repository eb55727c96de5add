namespace com.solralio.scm.rfid.common
{
	/// <summary>
	/// A select request: "Class.Field,..." selection, filter XML (&lt;l&gt;/&lt;c&gt;),
	/// order by, page count and join type.
	/// </summary>
	public class ListRequest
	{
		public string m_sSelection = null;
		public string m_sFilterXml = null;
		public string m_sOrderBy = null;
		public string m_sPageCount = null;
		public string m_sJoinType = null;

		/// <summary>
		/// Returns the field as is, so it gives null until m_sSelection is set.
		/// </summary>
		public string GetSelection()
		{
			return m_sSelection;
		}
	}
}
