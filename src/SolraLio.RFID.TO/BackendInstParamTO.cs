using System.Collections;

namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the BACKENDINSTPARAM table: the parameter values of a back-end instance.
	/// </summary>
	public class BackendInstParamTO : BaseTO
	{
		/// <summary>
		/// This table has no Id column. An update matches its row on InstanceId and ParamName, so
		/// both must be set.
		/// </summary>
		public override ArrayList GetPrimaryKeys() { return new ArrayList(new string[] { "InstanceId", "ParamName" }); }

		public void SetInstanceId(long i_lInstanceId) { Set("InstanceId", i_lInstanceId); }
		public long GetInstanceId() { return GetLong("InstanceId"); }
		public void SetParamName(string i_sParamName) { Set("ParamName", i_sParamName); }
		public string GetParamName() { return GetString("ParamName"); }
		public void SetParamValue(string i_sParamValue) { Set("ParamValue", i_sParamValue); }
		public string GetParamValue() { return GetString("ParamValue"); }
	}
}
