/*
 * Runs one pass against the data-access plug-in: copies every appSettings entry into a Hashtable
 * for InitializeConnection, synchronizes a company, a product and a one-line order holding two
 * pallet containers, then reads back the stored ids, encodes two consecutive SSCC-96 tags, assigns
 * them and closes them, and prints the stored containers and the order status. Records are linked
 * by value rather than by id: the product and the line name the company by its name, and the line
 * names the product by its code.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using com.solralio.scm.rfid.common;
using DORVODOREncode;
using Plugin = com.solralio.scm.rfid.data.CustomEpcDataAcessLayer.CustomEpcDataAcessLayer;

// Does the host's part (GlobeRanger's EPC Expansion Pack) with the plug-in: hands it a company, a product
// and an order of two pallets from the back end, assigns the pallets encoded SSCC-96 tags and reports them scanned.
class Program
{
	static void Main()
	{
		Hashtable oSettings = new Hashtable();
		foreach (string sKey in ConfigurationManager.AppSettings)
			oSettings[sKey] = ConfigurationManager.AppSettings[sKey];
		Plugin oPlugin = new Plugin();
		oPlugin.InitializeConnection(oSettings);
		// A time stamp down to the second, appended to the company name, order key, container ids
		// and sync keys, so the records of each run differ from those of earlier runs.
		string sRun = DateTime.Now.ToString("yyyyMMddHHmmss");

		Company oCompany = new Company();
		oCompany.m_lAction = 10;
		oCompany.m_sCompanyName = "Host Company " + sRun;
		oCompany.m_sCompanyPrefix = "0614141";
		CompanyFields oCompanyFields = new CompanyFields();
		oCompanyFields.m_bCompanyName = oCompanyFields.m_bCompanyPrefix = true;
		Console.WriteLine("companies: " + oPlugin.SynchronizeCompanies(oCompanyFields, new Company[] { oCompany })[0]);

		Product oProduct = new Product();
		oProduct.m_lAction = 10;
		oProduct.m_sCompanyReferenceKey = oCompany.m_sCompanyName;
		oProduct.m_sCode = "HP-1";
		oProduct.m_sName = "Host Product";
		ProductFields oProductFields = new ProductFields();
		oProductFields.m_bCompanyReferenceKey = oProductFields.m_bCode = oProductFields.m_bName = true;
		Console.WriteLine("products: " + oPlugin.SynchronizeProducts(oProductFields, new Product[] { oProduct })[0]);

		OrderLine oLine = new OrderLine();
		oLine.m_lAction = 10;
		oLine.m_sNumber = oLine.m_sExternalKey = "1";
		oLine.m_sCompanyCode = oCompany.m_sCompanyName;
		oLine.m_sProductCode = oProduct.m_sCode;
		// The line quantity of 20 equals the two pallets of 10 each set below.
		oLine.m_dQuan = 20;
		oLine.m_oContainer = new ContainerDetail[2];
		for (int i = 0; i < 2; i++)
		{
			oLine.m_oContainer[i] = new ContainerDetail();
			oLine.m_oContainer[i].m_lAction = 10;
			oLine.m_oContainer[i].m_lContainerID = "PALLET-" + sRun + "-" + i;
			oLine.m_oContainer[i].m_sSyncKey = "SYNC-" + sRun + "-" + i;
			oLine.m_oContainer[i].m_sParentID = "-1";
			oLine.m_oContainer[i].m_lType = 5;
			oLine.m_oContainer[i].m_dQuan = 10;
		}
		OrderHeader oOrder = new OrderHeader();
		oOrder.m_lAction = 10;
		oOrder.m_sExternalOrderKey = oOrder.m_sOrderNumber = "HOST-" + sRun;
		oOrder.m_lInstanceID = 1;
		oOrder.m_oOrderDate = DateTime.Now;
		oOrder.m_oLines = new OrderLine[] { oLine };
		Console.WriteLine("orders: " + oPlugin.SynchronizeOrders(new OrderHeader[] { oOrder })[0]);

		// Rows[0] throws when no line of the order was found, so the order sync above has to have
		// stored the order for the rest of the run to go on.
		DataRow oRow = oPlugin.GetDataBySql("select l.OrderID, l.Id, l.ProductId, l.CompanyId from RFIDOrderLine l join RFIDOrderHeader h on h.Id = l.OrderID " +
			"where h.ExternalOrderKey = '" + oOrder.m_sExternalOrderKey + "'").Tables[0].Rows[0];
		Encode oEncode = new Encode();
		// Dropping the four year digits leaves ten digits, MMddHHmmss, as the serial reference.
		// The seven-digit prefix gives partition 5 and 24 prefix bits, which leaves 34 serial
		// bits. The largest value, 1231235959, fits in them. The two tags get serials N and N+1,
		// each zero-padded back to ten digits, with filter 2 and 24 hex digits per tag.
		oEncode.EncodeTag("SSCC96", 2, oCompany.m_sCompanyPrefix, 0, "", sRun.Substring(4), 5);
		oPlugin.UpdateEPCContainerId(new string[] { "5", oRow["ProductId"].ToString(), oRow["CompanyId"].ToString(), oRow["OrderID"].ToString(), "Line", oRow["Id"].ToString() },
			oEncode.HexaDecimalTags, oEncode.HumanReadableTags);
		// Runs after the tags are assigned and passes the same hex tag array.
		oPlugin.UpdateContainerStatus(oEncode.HexaDecimalTags, (int)RFIDStatus.Close);

		foreach (DataRow oContainer in oPlugin.GetDataBySql("select ContainerID, EpcContainerId, HumanReadableTag, Status from ContainerDetail where OrderID = " + oRow["OrderID"] + " order by Id").Tables[0].Rows)
			Console.WriteLine(oContainer["ContainerID"] + " " + oContainer["EpcContainerId"] + " " + oContainer["HumanReadableTag"] + " status " + oContainer["Status"]);
		Console.WriteLine("order status " + oPlugin.GetDataBySql("select OrderStatus from RFIDOrderHeader where Id = " + oRow["OrderID"]).Tables[0].Rows[0][0]);
	}
}
