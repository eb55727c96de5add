/*
 * Carries a CONTAINERDETAIL row as named fields in BaseTO's table: the container's own and EPC
 * ids, its tag text, the order and line it belongs to, its parent link, quantity and status. For
 * unset fields, the bool getters give false, the numeric getters 0 and the string getters null.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the CONTAINERDETAIL table: the pallets, cases and eaches of an order.
	/// </summary>
	public class ContainerDetailTO : BaseTO
	{
		public void SetId(long i_lId) { Set("Id", i_lId); }
		public long GetId() { return GetLong("Id"); }
		public void SetContainerID(string i_sContainerID) { Set("ContainerID", i_sContainerID); }
		public string GetContainerID() { return GetString("ContainerID"); }
		public void SetContainerType(long i_lContainerType) { Set("ContainerType", i_lContainerType); }
		public long GetContainerType() { return GetLong("ContainerType"); }
		public void SetEpcContainerId(string i_sEpcContainerId) { Set("EpcContainerId", i_sEpcContainerId); }
		public string GetEpcContainerId() { return GetString("EpcContainerId"); }
		public void SetFromBackend(bool i_bFromBackend) { Set("FromBackend", i_bFromBackend); }
		public bool GetFromBackend() { return GetBool("FromBackend"); }
		public void SetHasChildren(bool i_bHasChildren) { Set("HasChildren", i_bHasChildren); }
		public bool GetHasChildren() { return GetBool("HasChildren"); }
		public void SetHumanReadableTag(string i_sHumanReadableTag) { Set("HumanReadableTag", i_sHumanReadableTag); }
		public string GetHumanReadableTag() { return GetString("HumanReadableTag"); }
		public void SetIsParent(bool i_bIsParent) { Set("IsParent", i_bIsParent); }
		public bool GetIsParent() { return GetBool("IsParent"); }
		/// <summary>
		/// TableMapping joins on this field to RFIDOrderHeaderTO.Id and fills OrderNumber from that
		/// table on select.
		/// </summary>
		public void SetOrderID(long i_lOrderID) { Set("OrderID", i_lOrderID); }
		public long GetOrderID() { return GetLong("OrderID"); }
		public void SetOrderLineID(long i_lOrderLineID) { Set("OrderLineID", i_lOrderLineID); }
		public long GetOrderLineID() { return GetLong("OrderLineID"); }
		public void SetParentId(long i_lParentId) { Set("ParentId", i_lParentId); }
		public long GetParentId() { return GetLong("ParentId"); }
		public void SetParentType(long i_lParentType) { Set("ParentType", i_lParentType); }
		public long GetParentType() { return GetLong("ParentType"); }
		/// <summary>
		/// A double, so fractional quantities are kept, and GetDouble returns 0 when it is unset.
		/// </summary>
		public void SetQuantity(double i_dQuantity) { Set("Quantity", i_dQuantity); }
		public double GetQuantity() { return GetDouble("Quantity"); }
		public void SetStatus(int i_iStatus) { Set("Status", i_iStatus); }
		public int GetStatus() { return GetInt("Status"); }
		/// <summary>
		/// Stores under the SyncKey column, which is the one GetSyncKey reads.
		/// </summary>
		public void SetSyncId(string i_sSyncKey) { Set("SyncKey", i_sSyncKey); }
		public string GetSyncKey() { return GetString("SyncKey"); }
	}
}
