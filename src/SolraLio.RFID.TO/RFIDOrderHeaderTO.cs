/*
 * Carries one order header row as named values through BaseTO's Set and typed getters. Its long Id
 * is what an RFIDOrderLineTO points to through its long OrderID. Every getter uses a typed reader
 * except GetOrderDate, which reads the raw value and casts it.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the RFIDORDERHEADER table.
	/// </summary>
	public class RFIDOrderHeaderTO : BaseTO
	{
		public void SetId(long i_lId) { Set("Id", i_lId); }
		public long GetId() { return GetLong("Id"); }
		public void SetBackendInstanceId(long i_lBackendInstanceId) { Set("BackendInstanceId", i_lBackendInstanceId); }
		public long GetBackendInstanceId() { return GetLong("BackendInstanceId"); }
		public void SetCommissionEaches(bool i_bCommissionEaches) { Set("CommissionEaches", i_bCommissionEaches); }
		public bool GetCommissionEaches() { return GetBool("CommissionEaches"); }
		public void SetDC(string i_sDC) { Set("DC", i_sDC); }
		public string GetDC() { return GetString("DC"); }
		public void SetExternalOrderKey(string i_sExternalOrderKey) { Set("ExternalOrderKey", i_sExternalOrderKey); }
		public string GetExternalOrderKey() { return GetString("ExternalOrderKey"); }
		public void SetFromBackend(bool i_bFromBackend) { Set("FromBackend", i_bFromBackend); }
		public bool GetFromBackend() { return GetBool("FromBackend"); }
		public void SetOrderDate(System.DateTime i_oOrderDate) { Set("OrderDate", i_oOrderDate); }
		/// <summary>
		/// The unboxing cast throws if Get yields something other than a boxed DateTime:
		/// NullReferenceException for null, InvalidCastException for any other type.
		/// </summary>
		public System.DateTime GetOrderDate() { return (System.DateTime)Get("OrderDate"); }
		public void SetOrderNumber(string i_sOrderNumber) { Set("OrderNumber", i_sOrderNumber); }
		public string GetOrderNumber() { return GetString("OrderNumber"); }
		/// <summary>
		/// OrderStatus is an int, so an RFIDStatus value (Download 5 up to Close 20) must be cast
		/// to int before it is passed.
		/// </summary>
		public void SetOrderStatus(int i_iOrderStatus) { Set("OrderStatus", i_iOrderStatus); }
		public int GetOrderStatus() { return GetInt("OrderStatus"); }
		public void SetRfidOrder(bool i_bRfidOrder) { Set("RfidOrder", i_bRfidOrder); }
		public bool GetRfidOrder() { return GetBool("RfidOrder"); }
		public void SetSegmentID(string i_sSegmentID) { Set("SegmentID", i_sSegmentID); }
		public string GetSegmentID() { return GetString("SegmentID"); }
		public void SetSyncWithHost(bool i_bSyncWithHost) { Set("SyncWithHost", i_bSyncWithHost); }
		public bool GetSyncWithHost() { return GetBool("SyncWithHost"); }
		public void SetWarehouseID(string i_sWarehouseID) { Set("WarehouseID", i_sWarehouseID); }
		public string GetWarehouseID() { return GetString("WarehouseID"); }
	}
}
