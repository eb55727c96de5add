using System.Collections;

namespace com.solralio.scm.rfid.persistence.rdbmspersistence
{
	/// <summary>
	/// Fields of a TO that live in another table, joined on select.
	/// Key "XTO.Field", value "YTO.Column.KeyOnX.KeyOnY".
	/// </summary>
	public class TableMapping
	{
		public static Hashtable oMapping = new Hashtable();

		static TableMapping()
		{
			// Example: RFIDOrderLineTO.ProductName is read from ProductTO.ProductName, joined
			// where RFIDOrderLineTO.ProductId equals ProductTO.Id.
			oMapping.Add("RFIDOrderLineTO.ProductName", "ProductTO.ProductName.ProductId.Id");
			oMapping.Add("BackendInstanceTO.ParamName", "BackendInstParamTO.ParamName.Id.InstanceId");
			oMapping.Add("ContainerDetailTO.OrderNumber", "RFIDOrderHeaderTO.OrderNumber.OrderID.Id");
		}
	}
}
