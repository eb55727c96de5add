using System;
using System.Collections;
using System.Configuration;
using System.Data;
using com.solralio.scm.rfid.common;
using PeltaZo;

// Runs the pallet builder on one order: explodes its lines into containers, commissions
// (EPC-encodes) them and writes the validation file of each commissioned pallet.
// Usage: PeltaZo.Example.exe <order id> [explosion type 1-8] [SGTIN96|SGTIN64|SSCC96|SSCC64]
class Program
{
	static void Main(string[] args)
	{
		Hashtable oSettings = new Hashtable();
		foreach (string sKey in ConfigurationManager.AppSettings)
			oSettings[sKey] = ConfigurationManager.AppSettings[sKey];
		DataAccess oDataAccess = new DataAccess();
		oDataAccess.InitializeConnection(oSettings);

		long lOrderId = Convert.ToInt64(args[0]);
		int iExplosionType = args.Length > 1 ? Convert.ToInt32(args[1]) : RFIDConstants.EXPLODE_PALLETS;
		string sEncodeType = args.Length > 2 ? args[2] : "SGTIN96";

		Console.WriteLine("explode: " + (new Explode().ExplodeContents(lOrderId, -1, false, iExplosionType) ?? "done"));
		Commission oCommission = new Commission((string)oSettings["encoding service"], (string)oSettings["commissioning service"]);
		string sResult = oCommission.Encode(lOrderId, -1, -1, sEncodeType);
		Console.WriteLine("commission " + sEncodeType + ": " + (sResult == "" ? "done" : sResult));

		Validate oValidate = new Validate((string)oSettings["validation folder"]);
		oValidate.DelAndCreateFolder();
		DataSet oContainers = oDataAccess.GetDataBySQL("select Id, ContainerType, Status, EpcContainerId, HumanReadableTag from ContainerDetail where OrderID = ? order by Id",
			"ContainerDetailTO.OrderID", lOrderId.ToString());
		foreach (DataRow oRow in oContainers.Tables[0].Rows)
		{
			Console.WriteLine("container " + oRow["Id"] + " type " + oRow["ContainerType"] + " status " + oRow["Status"] + " " + oRow["HumanReadableTag"]);
			long lId = Convert.ToInt64(oRow["Id"]);
			if (Convert.ToInt32(oRow["ContainerType"]) == 5 && oValidate.AllChildrenCommissioned(lId))
			{
				oValidate.GenerateValidationFile(lId, false);
				Console.WriteLine("validation file of pallet " + lId + " written");
			}
		}
	}
}
