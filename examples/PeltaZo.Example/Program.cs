using System;
using System.Collections;
using System.Configuration;
using System.Data;
using com.solralio.scm.rfid.common;
using PeltaZo;

// Runs the pallet builder on one order: imports the back end's orders, explodes the order's lines
// into containers, commissions (EPC-encodes) them, prints their labels, writes the validation file
// of each commissioned pallet, packs the order and syncs its containers back to the back end.
// Usage: PeltaZo.Example.exe <order id> <backend instance id> [explosion type 1-8] [SGTIN96|SGTIN64|SSCC96|SSCC64]
class Program
{
	static void Main(string[] args)
	{
		Hashtable oSettings = new Hashtable();
		foreach (string sKey in ConfigurationManager.AppSettings)
			oSettings[sKey] = ConfigurationManager.AppSettings[sKey];
		DataAccess oDataAccess = new DataAccess();
		oDataAccess.InitializeConnection(oSettings);

		// Order id and backend instance id are required; running without them throws.
		long lOrderId = Convert.ToInt64(args[0]);
		long lInstanceId = Convert.ToInt64(args[1]);
		// Without the optional arguments, this runs pallet explosion and SGTIN-96.
		int iExplosionType = args.Length > 2 ? Convert.ToInt32(args[2]) : RFIDConstants.EXPLODE_PALLETS;
		string sEncodeType = args.Length > 3 ? args[3] : "SGTIN96";

		ImportOrders oImport = new ImportOrders((string)oSettings["catalog service"], (string)oSettings["sync service"]);
		Console.WriteLine("import orders: " + oImport.GetOrdersFromBcknd(lInstanceId));
		// ExplodeContents returns null on success and Encode returns ""; anything else is an
		// error. -1 stands for all lines and containers.
		Console.WriteLine("explode: " + (new Explode().ExplodeContents(lOrderId, -1, false, iExplosionType) ?? "done"));
		Commission oCommission = new Commission((string)oSettings["encoding service"], (string)oSettings["commissioning service"]);
		// With no container named, Encode picks only containers still in Created status, so it
		// runs after the explosion.
		string sResult = oCommission.Encode(lOrderId, -1, -1, sEncodeType);
		Console.WriteLine("commission " + sEncodeType + ": " + (sResult == "" ? "done" : sResult));
		Console.WriteLine("print labels: " + new Print((string)oSettings["print service"]).PrintEPCLabels(lOrderId, -1, -1, "Printer1", "Pallet"));

		Validate oValidate = new Validate((string)oSettings["validation folder"]);
		// Removes files from earlier runs before the new validation files are written.
		oValidate.DelAndCreateFolder();
		DataSet oContainers = oDataAccess.GetDataBySQL("select Id, ContainerType, Status, EpcContainerId, HumanReadableTag from ContainerDetail where OrderID = ? order by Id",
			"ContainerDetailTO.OrderID", lOrderId.ToString());
		Hashtable oPacked = new Hashtable();
		foreach (DataRow oRow in oContainers.Tables[0].Rows)
		{
			Console.WriteLine("container " + oRow["Id"] + " type " + oRow["ContainerType"] + " status " + oRow["Status"] + " " + oRow["HumanReadableTag"]);
			long lId = Convert.ToInt64(oRow["Id"]);
			// Every container of the order goes into the table, so all of them are marked packed,
			// not only the pallets that got a validation file.
			oPacked[lId] = new string[] { null, null };
			// 5 is the pallet container type.
			if (Convert.ToInt32(oRow["ContainerType"]) == 5 && oValidate.AllChildrenCommissioned(lId))
			{
				oValidate.GenerateValidationFile(lId, false);
				Console.WriteLine("validation file of pallet " + lId + " written");
			}
		}

		oDataAccess.UpdateContainerStatus(oPacked, (int)RFIDConstants.RFIDContainerStatus.PACKED);
		oDataAccess.UpdateOrderLineStatusBasedOnOrder(lOrderId, (int)RFIDConstants.RFIDOrderLineStatus.VALIDATED);
		SyncBack oSyncBack = new SyncBack((string)oSettings["sync service"], (string)oSettings["sync cycle count"]);
		Console.WriteLine("sync back: " + oSyncBack.Sync(lOrderId, -1, lInstanceId));
	}
}
