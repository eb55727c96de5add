namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the BACKENDPARAM table: the parameter names of a back end.
	/// </summary>
	public class BackendParamTO : BaseTO
	{
		/// <summary>
		/// Returns 0 while BackendId is unset, since Convert.ToInt32 maps null to 0.
		/// </summary>
		public int GetBackendId() { return GetInt("BackendId"); }
	}
}
