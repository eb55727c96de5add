/*
 * Tests of the PeltaZo jobs Commission, Print, SyncBack and ImportOrders, each built with service
 * URLs read from Db.Settings. Orders are seeded with SQL and exploded into containers by Explode,
 * and then a job is run. The SOAP requests it sent are fetched with Db.Requests by service name
 * and by a text fragment that only this test's requests carry, such as an order number, an order
 * id or a Guid printer name. Database effects, such as serial numbers used and container statuses,
 * are then read back with SQL.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using com.solralio.scm.rfid.common;
using PeltaZo;
using Xunit;

namespace BackEnd.Tests
{
	// The PeltaZo jobs that call the SOAP services, against the stand-in services that start.sh starts.
	public class ServicesTests
	{
		/// <summary>
		/// Casts the Db.Settings entry for the key to a string.
		/// </summary>
		private static string Setting(string i_sKey) { return (string)Db.Settings[i_sKey]; }

		// An order of one line (25 eaches, 10 to a pallet, 5 to a case) exploded into pallets of cases of eaches.
		private static long NewExplodedOrder(string i_sOrderNumber, out long o_lLineId, out long o_lProductId)
		{
			// The company's reference range is wide, and the product's serial numbers start at
			// 500, with indicator digits 1, 2 and 3 for pallet, case and each.
			long lCompanyId = Db.Insert("insert into Company (CompanyName, CompanyPrefix, CompanyPrefixIndex, ExtensionDigit, SerialReferenceNext, SerialReferenceEnd) values ('Acme', '0614141', 3, 0, '000000100', '000099999')");
			o_lProductId = Db.Insert("insert into Product (CompanyId, ProductName, ProductCode, ItemReferenceNum96, ItemReferenceNum64, PalletIndDigit, CaseIndDigit, EachIndDigit, SerialNumberNext, SerialNumberEnd) values (" +
				lCompanyId + ", 'Widget', 'W-1', '12345', '12345', 1, 2, 3, 500, 99999)");
			long lOrderId = Db.Insert("insert into RFIDOrderHeader (OrderNumber, SegmentID, OrderStatus, CommissionEaches) values ('" + i_sOrderNumber + "', 'SEG', 5, 1)");
			// Quantity 25 with pallet count 10 and case count 5: the encoding test below finds 2
			// pallets, 4 cases and 20 eaches.
			o_lLineId = Db.Insert("insert into RFIDOrderLine (OrderID, OrderLineNumber, ProductId, CompanyId, Quantity, PalletCount, CaseCount, LineStatus) values (" +
				lOrderId + ", '1', " + o_lProductId + ", " + lCompanyId + ", 25, 10, 5, 5)");
			new Explode().ExplodeContents(lOrderId, -1, false, RFIDConstants.EXPLODE_PALLETS);
			return lOrderId;
		}

		private static long NewBackendInstance(bool i_bWithParameters)
		{
			// OrderType 30 and the Instance text are what the ImportOrders and SyncBack tests
			// later find in the requests.
			long lInstanceId = Db.Insert("insert into BackendInstance (BackendId, InstanceName, Instance, HostType, OrderType) values (1, 'ERP', 'com.example.ErpBackend', 1, 30)");
			if (i_bWithParameters)
				Db.Scalar("insert into BackendInstParam (InstanceId, ParamName, ParamValue) values (" + lInstanceId + ", 'host', 'erp.local'), (" + lInstanceId + ", 'user', 'rfid')");
			return lInstanceId;
		}

		private static XmlDocument Xml(string i_sXml)
		{
			XmlDocument oDoc = new XmlDocument();
			oDoc.LoadXml(i_sXml);
			return oDoc;
		}

		/// <summary>
		/// Joins the InnerText of every node the XPath selects, in document order, with commas.
		/// </summary>
		private static string Values(XmlNode i_oNode, string i_sXPath)
		{
			string sValues = "";
			foreach (XmlNode oNode in i_oNode.SelectNodes(i_sXPath))
				sValues += (sValues == "" ? "" : ",") + oNode.InnerText;
			return sValues;
		}

		[Fact]
		public void Commission_WithoutGlobeRanger_SendsOneEncodingRequestPerContainerType()
		{
			long lLineId, lProductId;
			long lOrderId = NewExplodedOrder("ENC", out lLineId, out lProductId);
			// The static flag makes the encoding take the path without GlobeRanger. Being static,
			// it stays set for later tests in the process.
			Commission.iGlobeRangerExists = 0;
			// An empty string is Encode's answer on success.
			Assert.Equal("", new Commission(Setting("encoding service"), Setting("commissioning service")).Encode(lOrderId, -1, -1, "SGTIN96"));

			// Requests are picked out by the end of their RequestId, which ends in the order id.
			string[] asRequests = Db.Requests("encoding", "_" + lOrderId + "</RequestId>");
			Assert.Equal(3, asRequests.Length);
			string sSent = "";
			foreach (string sRequest in asRequests)
			{
				// local-name() matches the elements whatever namespace prefix the request uses.
				XmlNode oEvent = Xml(sRequest).SelectSingleNode("//*[local-name()='epcEncodingRequestEvent']");
				sSent += Values(oEvent, "*[local-name()='RequestId' or local-name()='EncodingType' or local-name()='Quantity']") + ":" +
					Values(oEvent, ".//*[local-name()='EpcEncodingRequestEventNameValue']/*") + ";";
			}
			// A RequestId is container type, product id, company id and order id joined by
			// underscores, for example "5_" plus the product, company and order ids for pallets.
			string sRequestId = lProductId + "_" + Db.Long("select CompanyId from Product where Id = " + lProductId) + "_" + lOrderId;
			// Each container type gets one request, and the item reference is the indicator digit
			// followed by 12345. Serial numbers run in sequence: 2 pallets take 500 and 501, 4
			// cases 502 to 505, and 20 eaches 506 to 525.
			Assert.Equal("5_" + sRequestId + ",SGTIN96,2:CompanyPrefix,0614141,ItemReference,112345,SerialNumber,500,FilterValue,All Others;" +
				"10_" + sRequestId + ",SGTIN96,4:CompanyPrefix,0614141,ItemReference,212345,SerialNumber,502,FilterValue,Standard Trade Item Grouping;" +
				"15_" + sRequestId + ",SGTIN96,20:CompanyPrefix,0614141,ItemReference,312345,SerialNumber,506,FilterValue,Retail Consumer Trade Item;", sSent);
			// Compares the request text up to and including the first "</serverUri>", which is 12
			// characters long, so the commissioning URL must be the last thing before it.
			Assert.EndsWith(Setting("commissioning service") + "</serverUri>", asRequests[0].Substring(0, asRequests[0].IndexOf("</serverUri>") + 12));
			// 506 plus the 20 eaches leaves 526 as the next serial number.
			Assert.Equal(526, Db.Long("select SerialNumberNext from Product where Id = " + lProductId));

			// two lines of one product and a line of another product of the same company, in SGTIN-64:
			// each line is requested once, and the second product keeps the company's prefix
			long lCompanyId = Db.Long("select CompanyId from Product where Id = " + lProductId);
			// The second product has no 96-bit item reference, only the 64-bit one copied from the
			// first product.
			long lOtherProductId = Db.Insert("insert into Product (CompanyId, ProductName, ProductCode, ItemReferenceNum64, PalletIndDigit, CaseIndDigit, EachIndDigit, SerialNumberNext, SerialNumberEnd) " +
				"select CompanyId, 'Gadget', 'G-1', ItemReferenceNum64, PalletIndDigit, CaseIndDigit, EachIndDigit, 100, 99999 from Product where Id = " + lProductId);
			long lOrder64Id = Db.Insert("insert into RFIDOrderHeader (OrderNumber, OrderStatus, CommissionEaches) values ('ENC64', 5, 0)");
			foreach (long lProduct in new long[] { lProductId, lProductId, lOtherProductId })
				Db.Insert("insert into RFIDOrderLine (OrderID, OrderLineNumber, ProductId, CompanyId, Quantity, PalletCount, CaseCount, LineStatus) values (" +
					lOrder64Id + ", '1', " + lProduct + ", " + lCompanyId + ", 10, 10, 5, 5)");
			new Explode().ExplodeContents(lOrder64Id, -1, false, RFIDConstants.EXPLODE_PALLETS);
			Assert.Equal("", new Commission(Setting("encoding service"), Setting("commissioning service")).Encode(lOrder64Id, -1, -1, "SGTIN64"));
			// Three lines of 10 each hold one pallet and two cases. Six requests, two per line,
			// and three serial numbers used per line fit no each being requested while
			// CommissionEaches is 0.
			Assert.Equal(6, Db.Requests("encoding", "_" + lOrder64Id + "</RequestId>").Length);
			// The first product's two lines take 526 to 531, leaving 532; the other product's line
			// takes 100 to 102, leaving 103.
			Assert.Equal("532|103", Db.Text("select string_agg(SerialNumberNext::text, '|' order by Id) from Product where Id in (" + lProductId + ", " + lOtherProductId + ")"));
		}

		[Fact]
		public void PrintEPCLabels_SendsTheLabelXmlOfAnOrderALineOrAContainer()
		{
			Print oPrint = new Print(Setting("print service"));
			string sPrinter = "Printer-" + Guid.NewGuid();
			// -1 leaves a key out, so these calls print by order, by order and line, and by order,
			// line and container.
			Assert.True(oPrint.PrintEPCLabels(7, -1, -1, sPrinter, "Pallet"));
			Assert.True(oPrint.PrintEPCLabels(7, 8, -1, sPrinter, "Pallet"));
			Assert.True(oPrint.PrintEPCLabels(7, 8, 9, sPrinter, "Case"));
			// Without an order id the call answers false and, as the count of three below shows,
			// sends nothing.
			Assert.False(oPrint.PrintEPCLabels(-1, -1, -1, sPrinter, "Case"));

			string[] asRequests = Db.Requests("print", sPrinter);
			Assert.Equal(3, asRequests.Length);
			// The label XML travels escaped as the text of i_sXML. InnerText gives it back
			// unescaped, with the keys as attributes of Keys.
			Assert.Equal("<Print><PrinterName>" + sPrinter + "</PrinterName><TemplateName>Case</TemplateName><Keys OrderId=\"7\" OrderLineId=\"8\" ContainerId=\"9\"></Keys></Print>",
				Xml(asRequests[2]).SelectSingleNode("//*[local-name()='i_sXML']").InnerText);
			// The first request, by order alone, carries only the OrderId attribute, seen here in
			// its escaped form.
			Assert.Contains("&lt;Keys OrderId=\"7\"&gt;", asRequests[0]);
		}

		[Fact]
		public void Sync_SendsPackedContainersAndClosesWhatTheHostConfirmed()
		{
			long lLineId, lProductId;
			string sOrderNumber = "SYNC-" + Guid.NewGuid();
			long lOrderId = NewExplodedOrder(sOrderNumber, out lLineId, out lProductId);
			// Every container is set to status 20 with a HumanReadableTag, and the line to 15, so
			// the containers count as packed on a validated line.
			Db.Scalar("update ContainerDetail set Status = 20, HumanReadableTag = 'urn:' || Id where OrderID = " + lOrderId);
			Db.Scalar("update RFIDOrderLine set LineStatus = 15 where Id = " + lLineId);
			long lInstanceId = NewBackendInstance(true);

			Assert.Equal("lblOperationSuccess", new SyncBack(Setting("sync service"), "1").Sync(lOrderId, -1, lInstanceId));

			// one request a cycle: a cycle takes one pallet with its cases and eaches
			string[] asRequests = Db.Requests("sync", sOrderNumber);
			// Two pallets give two requests. The first holds 13 containers: a pallet with its 2
			// cases and 10 eaches.
			Assert.Equal(2, asRequests.Length);
			Assert.Equal(13, Xml(asRequests[0]).SelectNodes("//*[local-name()='RFIDContainerID']").Count);
			Assert.Contains(">com.example.ErpBackend<", asRequests[0]);
			long lPalletId = Db.Long("select min(Id) from ContainerDetail where OrderID = " + lOrderId);
			// After confirmation the pallet has SyncKey "SYNC-" plus its id, ContainerID "1",
			// status 25 and FromBackend 1.
			Assert.Equal("SYNC-" + lPalletId + "|1|25|1", Db.Text("select SyncKey || '|' || ContainerID || '|' || Status || '|' || FromBackend from ContainerDetail where Id = " + lPalletId));
			// No container of the order is left at a status other than 25.
			Assert.Equal(0, Db.Long("select count(*) from ContainerDetail where Status <> 25 and OrderID = " + lOrderId));
			// The header moves to 20 while the line keeps 15.
			Assert.Equal("20|15", Db.Text("select h.OrderStatus || '|' || l.LineStatus from RFIDOrderHeader h join RFIDOrderLine l on l.OrderID = h.Id where l.Id = " + lLineId));

			// cycles holding only containers of lines not yet validated do not end the sync
			long lOtherOrderId = NewExplodedOrder(sOrderNumber + "-2", out lLineId, out lProductId);
			// Only top-level containers, those with ParentId -1, reach status 20, and this order's
			// exploded line stays at 5.
			Db.Scalar("update ContainerDetail set Status = 20 where ParentId = -1 and OrderID = " + lOtherOrderId);
			// A second line already at status 15, holding a single type 10 container at status 20,
			// which the sync must still reach past the cycles of the first line.
			long lValidatedLineId = Db.Insert("insert into RFIDOrderLine (OrderID, OrderLineNumber, ProductId, Quantity, LineStatus) values (" + lOtherOrderId + ", '2', " + lProductId + ", 1, 15)");
			Db.Insert("insert into ContainerDetail (OrderID, OrderLineID, ContainerID, ParentId, ContainerType, Status, Quantity) values (" + lOtherOrderId + ", " + lValidatedLineId + ", 'C', -1, 10, 20, 1)");
			Assert.Equal("lblOperationSuccess", new SyncBack(Setting("sync service"), "1").Sync(lOtherOrderId, -1, lInstanceId));
			Assert.Equal(25, Db.Long("select Status from ContainerDetail where OrderLineID = " + lValidatedLineId));
		}

		[Fact]
		public void Sync_AnswersWhenNothingIsPackedOrTheInstanceHasNoParameters()
		{
			long lLineId, lProductId;
			long lOrderId = NewExplodedOrder("SYNC-NONE", out lLineId, out lProductId);
			SyncBack oSyncBack = new SyncBack(Setting("sync service"), "50");
			// With batch size "50" and no container at status 20, the sync answers
			// lblNoCntnrAvlblToSync. The same order against an instance without parameters gives
			// lblBckndInstPrblm.
			Assert.Equal("lblNoCntnrAvlblToSync", oSyncBack.Sync(lOrderId, -1, NewBackendInstance(true)));
			Assert.Equal("lblBckndInstPrblm", oSyncBack.Sync(lOrderId, -1, NewBackendInstance(false)));
		}

		[Fact]
		public void Sync_AnswersNotSuccessfulWhenTheHostConfirmsNothing()
		{
			long lLineId, lProductId;
			long lOrderId = NewExplodedOrder("SYNC-REFUSED", out lLineId, out lProductId);
			Db.Scalar("update ContainerDetail set Status = 20 where OrderID = " + lOrderId);
			Db.Scalar("update RFIDOrderLine set LineStatus = 15 where Id = " + lLineId);
			// a host that confirms no container
			HttpListener oHost = new HttpListener();
			// The listener takes the settings port plus 2, under the path /refusing/.
			string sUrl = "http://127.0.0.1:" + (Convert.ToInt32(Db.Settings["port"]) + 2) + "/refusing/";
			oHost.Prefixes.Add(sUrl);
			oHost.Start();
			// Serves exactly one request with a SOAP answer whose return is an empty Containers
			// element, so the host confirms no container.
			Thread oThread = new Thread(() =>
			{
				HttpListenerContext oContext = oHost.GetContext();
				byte[] abAnswer = Encoding.UTF8.GetBytes("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
					"<tns:processContainerDetailResponse xmlns:tns=\"http://localhost:8080/RFIDBackendWebService/services/RFIDWebServices\">" +
					"<processContainerDetailReturn>&lt;Containers/&gt;</processContainerDetailReturn></tns:processContainerDetailResponse></soap:Body></soap:Envelope>");
				oContext.Response.ContentType = "text/xml";
				oContext.Response.OutputStream.Write(abAnswer, 0, abAnswer.Length);
				oContext.Response.Close();
			});
			oThread.Start();
			try
			{
				// With no container confirmed, the sync answers lblSyncBkNotSuccesful and no
				// container reaches status 25.
				Assert.Equal("lblSyncBkNotSuccesful", new SyncBack(sUrl, "50").Sync(lOrderId, -1, NewBackendInstance(true)));
				Assert.Equal(0, Db.Long("select count(*) from ContainerDetail where Status = 25 and OrderID = " + lOrderId));
			}
			finally
			{
				// Waits at most 5 seconds for the serving thread before closing the listener.
				oThread.Join(5000);
				oHost.Close();
			}
		}

		[Fact]
		public void GetOrdersFromBcknd_AsksTheBackendForItsOrdersWithTheInstanceParameters()
		{
			long lInstanceId = NewBackendInstance(true);
			ImportOrders oImport = new ImportOrders(Setting("catalog service"), Setting("sync service"));
			// GetBackendDtls answers an ArrayList of the instance text, the parameter names, the
			// parameter values and the order type, in that order.
			ArrayList oDetails = oImport.GetBackendDtls(lInstanceId);
			Assert.Equal("com.example.ErpBackend|host,user|erp.local,rfid|30", oDetails[0] + "|" + string.Join(",", (string[])oDetails[1]) + "|" + string.Join(",", (string[])oDetails[2]) + "|" + oDetails[3]);

			// The request is found by the instance id and must name partialSynchronize, the
			// catalog service URL and order type 30.
			Assert.True(oImport.GetOrdersFromBcknd(lInstanceId));
			string[] asRequests = Db.Requests("sync", ">" + lInstanceId + "</backendInstanceId>");
			Assert.Single(asRequests);
			Assert.Contains("partialSynchronize", asRequests[0]);
			Assert.Contains(">" + Setting("catalog service") + "</url>", asRequests[0]);
			Assert.Contains(">30</ordersType>", asRequests[0]);
		}
	}
}
