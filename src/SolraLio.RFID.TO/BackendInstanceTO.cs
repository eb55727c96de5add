namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the BACKENDINSTANCE table: an instance of a back end the orders come from.
	/// </summary>
	public class BackendInstanceTO : BaseTO
	{
		/// <summary>
		/// TableMapping joins on this Id. BackendInstanceTO.ParamName is read from the
		/// BackendInstParamTO rows whose InstanceId equals it.
		/// </summary>
		public void SetId(long i_lId) { Set("Id", i_lId); }
		public long GetId() { return GetLong("Id"); }
		public void SetBackendId(int i_iBackendId) { Set("BackendId", i_iBackendId); }
		public int GetBackendId() { return GetInt("BackendId"); }
		public void SetHostType(int i_iHostType) { Set("HostType", i_iHostType); }
		public int GetHostType() { return GetInt("HostType"); }
		public void SetInstanceName(string i_sInstanceName) { Set("InstanceName", i_sInstanceName); }
		public string GetInstanceName() { return GetString("InstanceName"); }
		public void SetOrderType(int i_iOrderType) { Set("OrderType", i_iOrderType); }
		public int GetOrderType() { return GetInt("OrderType"); }
	}
}
