/*
 * Tests the plug-in's synchronization entry points against a live database. Companies, products
 * and orders arrive as message objects carrying an action code. Each test checks the bool array
 * the plug-in returns, one entry per message, and then reads the resulting rows back through Db.
 * The message builders fill every field a sync needs, so each test varies only the action codes
 * and keys. The order tests first call SynchronizeCompanyAndProduct, because their lines refer to
 * a company name and a product code. A second group inserts orders directly with NewOrder, drives
 * the tag, status and print calls, and reads container, line and order statuses back as one string
 * through Statuses.
 */
using System;
using System.Data;
using com.solralio.scm.rfid.common;
using Xunit;

namespace BackEnd.Tests
{
	// The plug-in as GlobeRanger's host uses it for the back end's data and the readers' tags.
	public partial class CustomEpcDataAcessLayerTests
	{
		/// <summary>
		/// The prefix, partition and serial range are fixed.
		/// SynchronizeCompanies_AddsUpdatesAndDeletes therefore expects CompanyPrefix 0614141,
		/// PartitionValue 5 and a SerialReferenceNext equal to the start value 000000001 after an
		/// add.
		/// </summary>
		private static Company NewCompanyMessage(int i_iAction, string i_sName, string i_sCity)
		{
			Company oCompany = new Company();
			oCompany.m_lAction = i_iAction;
			oCompany.m_sCompanyName = i_sName;
			oCompany.m_sPrimaryCity = i_sCity;
			oCompany.m_sCompanyPrefix = "0614141";
			oCompany.m_lPartionValue = 5;
			oCompany.m_sSerialReferenceStart = "000000001";
			oCompany.m_sSerialReferenceEnd = "000099999";
			return oCompany;
		}

		/// <summary>
		/// Six field flags are set to true. m_bCompanyPrefixIndex keeps its default, and the
		/// duplicate-index test sets it on the returned object itself.
		/// </summary>
		private static CompanyFields AllCompanyFields()
		{
			CompanyFields oFields = new CompanyFields();
			// This is a chained assignment: every flag named here receives the same true.
			oFields.m_bCompanyName = oFields.m_bPrimaryCity = oFields.m_bCompanyPrefix = oFields.m_bPartionValue = oFields.m_bSerialReferenceStart = oFields.m_bSerialReferenceEnd = true;
			return oFields;
		}

		/// <summary>
		/// The product points to its company by name through m_sCompanyReferenceKey; a name that
		/// was never synchronized makes that product's reply false. RefNum96 12345 and the serial
		/// range 1 to 999 are read back as ItemReferenceNum96, SerialNumberStart and
		/// SerialNumberEnd.
		/// </summary>
		private static Product NewProductMessage(int i_iAction, string i_sCompany, string i_sCode, string i_sName)
		{
			Product oProduct = new Product();
			oProduct.m_lAction = i_iAction;
			oProduct.m_sCompanyReferenceKey = i_sCompany;
			oProduct.m_sCode = i_sCode;
			oProduct.m_sName = i_sName;
			oProduct.m_sRefNum96 = "12345";
			oProduct.m_sSerialNumberStart = "1";
			oProduct.m_sSerialNumberEnd = "999";
			return oProduct;
		}

		private static ProductFields AllProductFields()
		{
			ProductFields oFields = new ProductFields();
			oFields.m_bCompanyReferenceKey = oFields.m_bName = oFields.m_bCode = oFields.m_bRefNum96 = oFields.m_bSerialNumberStart = oFields.m_bSerialNumberEnd = true;
			return oFields;
		}

		// A company with a product, as the back end sends them; answers the company name.
		private string SynchronizeCompanyAndProduct(out string o_sProductCode)
		{
			string sCompany = Unique("Co");
			o_sProductCode = Unique("P");
			// The company is sent before the product because the product message refers to it by
			// name. The replies of both calls are not checked here.
			m_oPlugin.SynchronizeCompanies(AllCompanyFields(), new Company[] { NewCompanyMessage(10, sCompany, "Dallas") });
			m_oPlugin.SynchronizeProducts(AllProductFields(), new Product[] { NewProductMessage(10, sCompany, o_sProductCode, "Widget") });
			return sCompany;
		}

		/// <summary>
		/// A parent of "-1" marks a top-level container. Any other parent value is the sync key of
		/// another container in the same order, and the add test sees the plug-in resolve it into
		/// ParentId. i_sHostId is read back as ContainerID.
		/// </summary>
		private static ContainerDetail NewContainerMessage(int i_iAction, string i_sSyncKey, string i_sParent, int i_iType, string i_sHostId)
		{
			ContainerDetail oContainer = new ContainerDetail();
			oContainer.m_lAction = i_iAction;
			oContainer.m_sSyncKey = i_sSyncKey;
			oContainer.m_sParentID = i_sParent;
			oContainer.m_lType = i_iType;
			oContainer.m_lContainerID = i_sHostId;
			oContainer.m_dQuan = 4;
			// Only top-level containers claim to have children.
			oContainer.m_bHasChildren = i_sParent == "-1";
			return oContainer;
		}

		/// <summary>
		/// The line number and external key are both i_sKey. The quantity of 8 is what the add test
		/// reads back. With no containers passed, the line carries an empty array.
		/// </summary>
		private static OrderLine NewLineMessage(int i_iAction, string i_sKey, string i_sCompany, string i_sProductCode, params ContainerDetail[] i_aContainers)
		{
			OrderLine oLine = new OrderLine();
			oLine.m_lAction = i_iAction;
			oLine.m_sNumber = i_sKey;
			oLine.m_sExternalKey = i_sKey;
			oLine.m_sCompanyCode = i_sCompany;
			oLine.m_sProductCode = i_sProductCode;
			oLine.m_dQuan = 8;
			oLine.m_lPalletCount = 8;
			oLine.m_lCaseCount = 4;
			oLine.m_oContainer = i_aContainers;
			return oLine;
		}

		/// <summary>
		/// The key serves as both external key and order number. i_lInstanceId is read back as
		/// BackendInstanceId, and the add test reads SyncWithHost as 1.
		/// </summary>
		private static OrderHeader NewOrderMessage(int i_iAction, string i_sKey, long i_lInstanceId, params OrderLine[] i_aLines)
		{
			OrderHeader oOrder = new OrderHeader();
			oOrder.m_lAction = i_iAction;
			oOrder.m_sExternalOrderKey = i_sKey;
			oOrder.m_sOrderNumber = i_sKey;
			oOrder.m_lInstanceID = i_lInstanceId;
			oOrder.m_oOrderDate = new DateTime(2024, 3, 1);
			oOrder.m_bRFIDOrder = true;
			oOrder.m_bSync = true;
			oOrder.m_oLines = i_aLines;
			return oOrder;
		}

		[Fact]
		public void SynchronizeCompanies_AddsUpdatesAndDeletes()
		{
			string sNew = Unique("Co"), sOld = Unique("Co"), sGone = Unique("Co");
			// sOld and sGone are seeded first so that the second batch has something to update and
			// delete.
			m_oPlugin.SynchronizeCompanies(AllCompanyFields(), new Company[] { NewCompanyMessage(10, sOld, "Austin"), NewCompanyMessage(10, sGone, "Austin") });
			// The asserts below show action 10 adding, 20 updating and 30 deleting. The reply
			// holds one true per message, in message order.
			bool[] abReply = m_oPlugin.SynchronizeCompanies(AllCompanyFields(), new Company[] { NewCompanyMessage(10, sNew, "Dallas"), NewCompanyMessage(20, sOld, "Houston"), NewCompanyMessage(30, sGone, null) });
			Assert.Equal(new bool[] { true, true, true }, abReply);
			// A newly added company starts its SerialReferenceNext at the message's serial
			// reference start.
			Assert.Equal("Dallas|0614141|000000001|5", Db.Text("select PrimaryCity || '|' || CompanyPrefix || '|' || SerialReferenceNext || '|' || PartitionValue from Company where CompanyName = '" + sNew + "'"));
			Assert.Equal("Houston", Db.Text("select PrimaryCity from Company where CompanyName = '" + sOld + "'"));
			Assert.Equal(0, Db.Long("select count(*) from Company where CompanyName = '" + sGone + "'"));
		}

		[Fact]
		public void SynchronizeCompanies_RefusesADuplicatePrefixIndexAndADeleteThatFails()
		{
			// Random.Next(999) returns 0 to 998, so the index lies between 6000 and 6998.
			string sIndex = (6000 + new Random().Next(999)).ToString();
			string sFirst = Unique("Co"), sSecond = Unique("Co"), sOther = Unique("Co");
			CompanyFields oFields = AllCompanyFields();
			oFields.m_bCompanyPrefixIndex = true;
			Company oFirst = NewCompanyMessage(10, sFirst, "Austin"), oSecond = NewCompanyMessage(10, sSecond, "Austin");
			oFirst.m_sCompanyPrefixIndex = oSecond.m_sCompanyPrefixIndex = sIndex;
			// The second company reuses the first one's index and is refused. The third message is
			// still added, so one failure does not stop the batch.
			Assert.Equal(new bool[] { true, false, true }, m_oPlugin.SynchronizeCompanies(oFields, new Company[] { oFirst, oSecond, NewCompanyMessage(10, sOther, "Austin") }));
			Company oUpdate = NewCompanyMessage(20, sOther, "Houston");
			oUpdate.m_sCompanyPrefixIndex = sIndex;
			// Updating another company to an index already held is refused as well.
			Assert.Equal(new bool[] { false }, m_oPlugin.SynchronizeCompanies(oFields, new Company[] { oUpdate }));
			// Exactly one row holds the index, sSecond was never stored, and sOther keeps Austin
			// because the refused update wrote nothing.
			Assert.Equal("1|0|Austin", Db.Text("select count(*) filter (where CompanyPrefixIndex = " + sIndex + ") || '|' || count(*) filter (where CompanyName = '" + sSecond + "') || '|' || max(PrimaryCity) filter (where CompanyName = '" + sOther + "') from Company"));

			// a company that still has products is not deleted, and the rest of the batch goes on
			string sCode;
			string sCompany = SynchronizeCompanyAndProduct(out sCode);
			Assert.Equal(new bool[] { false, true }, m_oPlugin.SynchronizeCompanies(AllCompanyFields(), new Company[] { NewCompanyMessage(30, sCompany, null), NewCompanyMessage(10, Unique("Co"), "Dallas") }));
			// The refused delete leaves the company row in place.
			Assert.Equal(1, Db.Long("select count(*) from Company where CompanyName = '" + sCompany + "'"));
		}

		[Fact]
		public void SynchronizeProducts_AddsUpdatesDeletesAndRefusesUnknownCompanies()
		{
			string sCode;
			string sCompany = SynchronizeCompanyAndProduct(out sCode);
			string sOther = Unique("P");
			// The first message updates the existing code to Gadget, the second adds sOther, and
			// the third names a company never synchronized, giving false.
			bool[] abReply = m_oPlugin.SynchronizeProducts(AllProductFields(), new Product[] {
				NewProductMessage(20, sCompany, sCode, "Gadget"), NewProductMessage(10, sCompany, sOther, "Other"), NewProductMessage(10, Unique("NoSuchCo"), sOther, "Lost") });
			Assert.Equal(new bool[] { true, true, false }, abReply);
			long lCompanyId = Db.Long("select Id from Company where CompanyName = '" + sCompany + "'");
			Assert.Equal("Gadget|12345|1|999", Db.Text("select ProductName || '|' || ItemReferenceNum96 || '|' || SerialNumberStart || '|' || SerialNumberEnd from Product where ProductCode = '" + sCode + "'"));
			// Action 30 deletes sOther, so only the product from SynchronizeCompanyAndProduct
			// remains under the company.
			Assert.Equal(new bool[] { true }, m_oPlugin.SynchronizeProducts(AllProductFields(), new Product[] { NewProductMessage(30, sCompany, sOther, null) }));
			Assert.Equal(1, Db.Long("select count(*) from Product where CompanyId = " + lCompanyId));
		}

		[Fact]
		public void SynchronizeOrders_AddsOrdersLinesAndContainersLinkedBySyncKey()
		{
			string sProductCode;
			string sCompany = SynchronizeCompanyAndProduct(out sProductCode);
			string sKey = Unique("ORD");
			// One order holds one line with two containers: a top-level pallet with sync key "-P"
			// and type 5, and a type-10 child that names "-P" as its parent.
			bool[] abReply = m_oPlugin.SynchronizeOrders(new OrderHeader[] { NewOrderMessage(10, sKey, 7,
				NewLineMessage(10, "L1", sCompany, sProductCode, NewContainerMessage(10, sKey + "-P", "-1", 5, "HP1"), NewContainerMessage(10, sKey + "-C", sKey + "-P", 10, "HC1"))) });

			Assert.Equal(new bool[] { true }, abReply);
			long lOrderId = Db.Long("select Id from RFIDOrderHeader where ExternalOrderKey = '" + sKey + "'");
			// The expected values trace as order number equal to the key, status 5, instance 7,
			// SyncWithHost 1, CommissionEaches 0 and FromBackend 1.
			Assert.Equal(sKey + "|5|7|1|0|1", Db.Text("select OrderNumber || '|' || OrderStatus || '|' || BackendInstanceId || '|' || SyncWithHost || '|' || CommissionEaches || '|' || FromBackend from RFIDOrderHeader where Id = " + lOrderId));
			// Joining on both ProductId and CompanyId proves that the line was stored with the ids
			// resolved from the product code and the company name.
			Assert.Equal("L1|5|8", Db.Text("select l.OrderLineNumber || '|' || l.LineStatus || '|' || l.Quantity from RFIDOrderLine l join Product p on p.Id = l.ProductId and p.CompanyId = l.CompanyId where p.ProductCode = '" + sProductCode + "' and l.OrderID = " + lOrderId));
			// The child is found through its parent's SyncKey, so the parent link was resolved;
			// the child is stored with status 5 and FromBackend 1.
			Assert.Equal("HC1|10|5|1", Db.Text("select c.ContainerID || '|' || c.ContainerType || '|' || c.Status || '|' || c.FromBackend from ContainerDetail c join ContainerDetail p on p.Id = c.ParentId where p.SyncKey = '" + sKey + "-P'"));
		}

		[Fact]
		public void SynchronizeOrders_UpdatesDeletesAndReopensAClosedOrderWhenLinesAreAdded()
		{
			string sProductCode;
			string sCompany = SynchronizeCompanyAndProduct(out sProductCode);
			string sKey = Unique("ORD");
			m_oPlugin.SynchronizeOrders(new OrderHeader[] { NewOrderMessage(10, sKey, 7, NewLineMessage(10, "L1", sCompany, sProductCode,
				NewContainerMessage(10, sKey + "-P", "-1", 5, "HP1"), NewContainerMessage(10, sKey + "-Q", "-1", 5, "HP2"))) });
			long lOrderId = Db.Long("select Id from RFIDOrderHeader where ExternalOrderKey = '" + sKey + "'");
			// Setting status 20 directly gives the next sync an order in that state.
			Db.Scalar("update RFIDOrderHeader set OrderStatus = 20 where Id = " + lOrderId);

			// In one line message, L1 is updated to quantity 12, container P is updated and
			// container Q is deleted (action 30).
			OrderLine oLine = NewLineMessage(20, "L1", sCompany, sProductCode, NewContainerMessage(20, sKey + "-P", "-1", 5, "HP1"), NewContainerMessage(30, sKey + "-Q", "-1", 5, "HP2"));
			oLine.m_dQuan = 12;
			// With header action 0 the header is neither added nor deleted, yet its lines are
			// processed. L2 is added with no containers.
			OrderHeader oOrder = NewOrderMessage(0, sKey, 7, oLine, NewLineMessage(10, "L2", sCompany, sProductCode));
			oOrder.m_sWarehouseID = "WH2";
			Assert.Equal(new bool[] { true }, m_oPlugin.SynchronizeOrders(new OrderHeader[] { oOrder }));
			// The warehouse given on an action-0 header is not written. The status drops from 20
			// to 10 because a line was added.
			Assert.Equal("10|", Db.Text("select OrderStatus || '|' || coalesce(WarehouseID, '') from RFIDOrderHeader where Id = " + lOrderId));
			// L1 carries the updated 12; L2 keeps the builder's 8.
			Assert.Equal("L1:12,L2:8", Db.Text("select string_agg(OrderLineNumber || ':' || Quantity, ',' order by OrderLineNumber) from RFIDOrderLine where OrderID = " + lOrderId));
			// Only HP1 is left after Q's delete.
			Assert.Equal("HP1", Db.Text("select string_agg(ContainerID, ',') from ContainerDetail where OrderID = " + lOrderId));

			// A header update (action 20) with no lines still reports true.
			Assert.Equal(new bool[] { true }, m_oPlugin.SynchronizeOrders(new OrderHeader[] { NewOrderMessage(20, sKey, 7) }));
			// A line with action 30 under an action-0 header removes that line.
			m_oPlugin.SynchronizeOrders(new OrderHeader[] { NewOrderMessage(0, sKey, 7, NewLineMessage(30, "L2", sCompany, sProductCode)) });
			Assert.Equal("L1", Db.Text("select string_agg(OrderLineNumber, ',') from RFIDOrderLine where OrderID = " + lOrderId));
			Db.Scalar("update RFIDOrderHeader set OrderStatus = 20 where Id = " + lOrderId);
			string sNewKey = Unique("ORD");
			// An action-0 header with no lines leaves status 20, while a new order in the same
			// batch starts at 5, so only added lines reopen an order.
			m_oPlugin.SynchronizeOrders(new OrderHeader[] { NewOrderMessage(0, sKey, 7), NewOrderMessage(10, sNewKey, 7, NewLineMessage(10, "L1", sCompany, sProductCode)) });
			// Ordering by Id puts the older order's status first, giving "20,5".
			Assert.Equal("20,5", Db.Text("select string_agg(OrderStatus::text, ',' order by Id) from RFIDOrderHeader where ExternalOrderKey in ('" + sKey + "', '" + sNewKey + "')"));
			Assert.Equal(new bool[] { true }, m_oPlugin.SynchronizeOrders(new OrderHeader[] { NewOrderMessage(30, sKey, 7) }));
			// A header delete removes its lines and containers too, so the three counts sum to 0.
			Assert.Equal(0, Db.Long("select count(*) from RFIDOrderHeader where Id = " + lOrderId) + Db.Long("select count(*) from RFIDOrderLine where OrderID = " + lOrderId) + Db.Long("select count(*) from ContainerDetail where OrderID = " + lOrderId));
		}

		[Fact]
		public void SynchronizeOrders_ReopensEachValidatedLineAndFailsTheOrderOfALineThatFails()
		{
			string sProductCode;
			string sCompany = SynchronizeCompanyAndProduct(out sProductCode);
			string sKey = Unique("ORD");
			m_oPlugin.SynchronizeOrders(new OrderHeader[] { NewOrderMessage(10, sKey, 7, NewLineMessage(10, "L1", sCompany, sProductCode), NewLineMessage(10, "L2", sCompany, sProductCode)) });
			long lOrderId = Db.Long("select Id from RFIDOrderHeader where ExternalOrderKey = '" + sKey + "'");
			// Forcing both lines to status 15 sets up the reopen check.
			Db.Scalar("update RFIDOrderLine set LineStatus = 15 where OrderID = " + lOrderId);
			// Updating each line (action 20) brings it back to status 10, as the next assert
			// shows.
			Assert.Equal(new bool[] { true }, m_oPlugin.SynchronizeOrders(new OrderHeader[] { NewOrderMessage(0, sKey, 7, NewLineMessage(20, "L1", sCompany, sProductCode), NewLineMessage(20, "L2", sCompany, sProductCode)) }));
			Assert.Equal("10,10", Db.Text("select string_agg(LineStatus::text, ',' order by OrderLineNumber) from RFIDOrderLine where OrderID = " + lOrderId));

			// a line without a company cannot be saved: its order is not reported as synchronized
			Assert.Equal(new bool[] { false }, m_oPlugin.SynchronizeOrders(new OrderHeader[] { NewOrderMessage(0, sKey, 7, NewLineMessage(10, "L3", null, sProductCode)) }));
			// nor is it when a container of a line cannot be saved
			Assert.Equal(new bool[] { false }, m_oPlugin.SynchronizeOrders(new OrderHeader[] { NewOrderMessage(0, sKey, 7, NewLineMessage(20, "L1", sCompany, sProductCode, NewContainerMessage(10, sKey + "-P", null, 5, "HP1"))) }));
		}

		// An order of one line with containers given as type/status pairs; EPC tags "T<id>".
		private static long NewOrder(bool i_bSyncWithHost, bool i_bCommissionEaches, out long o_lLineId, out long o_lProductId, out long o_lCompanyId, params int[] i_aiTypeAndStatus)
		{
			// Every call adds its own company, product, order and line, so several orders in one
			// test never share ids.
			o_lCompanyId = Db.Insert("insert into Company (CompanyName) values ('Tags')");
			o_lProductId = Db.Insert("insert into Product (CompanyId, ProductCode) values (" + o_lCompanyId + ", 'T')");
			// The order starts at status 5, and SyncWithHost and CommissionEaches are stored as 1
			// or 0.
			long lOrderId = Db.Insert("insert into RFIDOrderHeader (OrderNumber, OrderStatus, SyncWithHost, CommissionEaches) values ('T', 5, " + (i_bSyncWithHost ? 1 : 0) + ", " + (i_bCommissionEaches ? 1 : 0) + ")");
			o_lLineId = Db.Insert("insert into RFIDOrderLine (OrderID, ProductId, CompanyId, LineStatus) values (" + lOrderId + ", " + o_lProductId + ", " + o_lCompanyId + ", 5)");
			// The arguments are read in (type, status) pairs. For example, 5, 5, 10, 5 makes a
			// type-5 container in status 5 and a type-10 container in status 5. Every container
			// gets ContainerID "H" plus the order id.
			for (int i = 0; i < i_aiTypeAndStatus.Length; i += 2)
				Db.Insert("insert into ContainerDetail (OrderID, OrderLineID, ContainerID, ContainerType, Status, FromBackend, IsParent) values (" +
					lOrderId + ", " + o_lLineId + ", 'H" + lOrderId + "', " + i_aiTypeAndStatus[i] + ", " + i_aiTypeAndStatus[i + 1] + ", 0, 0)");
			// Only types below 15 are tagged, as "T" plus their Id (Id 42 becomes T42). A type-15
			// container stays untagged.
			Db.Scalar("update ContainerDetail set EpcContainerId = 'T' || Id where ContainerType < 15 and OrderID = " + lOrderId);
			return lOrderId;
		}

		private static string[] Tags(long i_lOrderId, string i_sWhere)
		{
			// string_agg skips null tags, so untagged containers are left out. The tags come in Id
			// order.
			return Db.Text("select string_agg(EpcContainerId, ',' order by Id) from ContainerDetail where " + i_sWhere + " and OrderID = " + i_lOrderId).Split(',');
		}

		private static string Statuses(long i_lOrderId)
		{
			// The result reads as container statuses by Id, then "|", the line status, "|" and the
			// order status, for example "10,10,5|10|10". The line subquery expects a single line
			// per order.
			return Db.Text("select (select string_agg(Status::text, ',' order by Id) from ContainerDetail where OrderID = h.Id) || '|' || " +
				"(select LineStatus from RFIDOrderLine where OrderID = h.Id) || '|' || h.OrderStatus from RFIDOrderHeader h where h.Id = " + i_lOrderId);
		}

		[Fact]
		public void UpdateEPCContainerId_TagsTheLinesContainersAndBackendPalletsOfTheSameHostContainer()
		{
			long lLineId, lProductId, lCompanyId;
			// The order gets two type-5 containers and one type-10 container, all in status 5.
			long lOrderId = NewOrder(false, false, out lLineId, out lProductId, out lCompanyId, 5, 5, 5, 5, 10, 5);
			// Marking them as from the back end and clearing their tags leaves them waiting for
			// new tags.
			Db.Scalar("update ContainerDetail set FromBackend = 1, EpcContainerId = null where OrderID = " + lOrderId);
			long lOtherLineId, lOtherProductId, lOtherCompanyId;
			long lOtherOrderId = NewOrder(false, false, out lOtherLineId, out lOtherProductId, out lOtherCompanyId, 5, 5);
			// The other order's pallet is given the same ContainerID as this order's containers.
			Db.Scalar("update ContainerDetail set FromBackend = 1, ContainerID = 'H" + lOrderId + "' where OrderID = " + lOtherOrderId);

			// The first array gives the type "5", product, company and order, followed by "Line"
			// and the line id. Two EPCs with their URNs follow.
			m_oPlugin.UpdateEPCContainerId(new string[] { "5", lProductId.ToString(), lCompanyId.ToString(), lOrderId.ToString(), "Line", lLineId.ToString() },
				new string[] { "E1", "E2" }, new string[] { "urn:1", "urn:2" });

			Assert.Equal("E1,E2", Db.Text("select string_agg(EpcContainerId, ',' order by EpcContainerId) from ContainerDetail where ContainerType = 5 and OrderID = " + lOrderId));
			// Both pallets move to 10, the type-10 container stays at 5, and the line and order
			// move to 10.
			Assert.Equal("10,10,5|10|10", Statuses(lOrderId));
			// the other order's pallet of the same host container takes the tag of the first pallet tagged
			Assert.Equal("E1", Tags(lOtherOrderId, "ContainerType = 5")[0]);
			// The other order's pallet, line and order all reach 10.
			Assert.Equal("10|10|10", Statuses(lOtherOrderId));

			// more containers waiting than tags read: as many are tagged as there are tags
			long lThirdOrderId = NewOrder(false, false, out lLineId, out lProductId, out lCompanyId, 10, 5, 10, 5);
			// With no fifth element, containers are chosen by type, product, company and order
			// alone.
			m_oPlugin.UpdateEPCContainerId(new string[] { "10", lProductId.ToString(), lCompanyId.ToString(), lThirdOrderId.ToString() }, new string[] { "E3" }, new string[] { "urn:3" });
			// One container holds E3 at status 10 and the other is still at 5.
			Assert.Equal("1|1", Db.Text("select count(*) filter (where EpcContainerId = 'E3' and Status = 10) || '|' || count(*) filter (where Status = 5) from ContainerDetail where OrderID = " + lThirdOrderId));
			// The line and order still move to 10 although one container remains untagged.
			Assert.EndsWith("|10|10", Statuses(lThirdOrderId));
		}

		[Fact]
		public void UpdateEPCContainerId_ByContainerRetagsOneCommissionedContainer()
		{
			long lLineId, lProductId, lCompanyId;
			// The order gets two type-10 containers, the first at status 10 and the second at 5;
			// both are tagged "T" plus their Id.
			long lOrderId = NewOrder(false, false, out lLineId, out lProductId, out lCompanyId, 10, 10, 10, 5);
			long lCaseId = Db.Long("select min(Id) from ContainerDetail where OrderID = " + lOrderId);
			// The "Container" selector names the first container's id.
			m_oPlugin.UpdateEPCContainerId(new string[] { "10", lProductId.ToString(), lCompanyId.ToString(), lOrderId.ToString(), "Container", lCaseId.ToString() },
				new string[] { "NEW" }, new string[] { "urn:new" });
			// Only that container is retagged. The second keeps T followed by lCaseId + 1, because
			// both were inserted one after another.
			Assert.Equal("NEW,T" + (lCaseId + 1), string.Join(",", Tags(lOrderId, "true")));
			// Container and line statuses are unchanged, while the order moves from 5 to 10.
			Assert.Equal("10,5|5|10", Statuses(lOrderId));
		}

		[Fact]
		public void UpdateContainerStatus_ClosesTheScannedContainersOfAToteOrderNotSyncedWithTheHost()
		{
			long lLineId, lProductId, lCompanyId;
			// The order gets a type-5 and a type-10 container at status 10 and an untagged type-15
			// container at status 5.
			long lOrderId = NewOrder(false, false, out lLineId, out lProductId, out lCompanyId, 5, 10, 10, 10, 15, 5);
			long lOtherLineId, lOtherProductId, lOtherCompanyId;
			long lOtherOrderId = NewOrder(false, false, out lOtherLineId, out lOtherProductId, out lOtherCompanyId, 5, 10);

			// Only the tagged containers of the first order are passed.
			m_oPlugin.UpdateContainerStatus(Tags(lOrderId, "ContainerType < 15"), 20);

			// All three containers become 25, including the untagged type-15 one, while the line
			// becomes 15 and the order 20.
			Assert.Equal("25,25,25|15|20", Statuses(lOrderId));
			Assert.Equal("10|5|5", Statuses(lOtherOrderId));

			// tags of no known container change nothing
			m_oPlugin.UpdateContainerStatus(new string[] { Unique("NONE") }, 20);
			Assert.Equal("10|5|5", Statuses(lOtherOrderId));

			// the second order's pallet has no line (-1): both orders' lines are completed
			long lThirdLineId, lThirdProductId, lThirdCompanyId;
			long lThirdOrderId = NewOrder(false, false, out lThirdLineId, out lThirdProductId, out lThirdCompanyId, 5, 10, 10, 10);
			// The third order's pallet is detached from its line (-1).
			Db.Scalar("update ContainerDetail set OrderLineID = -1 where ContainerType = 5 and OrderID = " + lThirdOrderId);
			// The batch passes the other order's pallet tag and both of the third order's tags.
			m_oPlugin.UpdateContainerStatus(new string[] { Tags(lOtherOrderId, "true")[0], Tags(lThirdOrderId, "true")[0], Tags(lThirdOrderId, "true")[1] }, 20);
			Assert.Equal("25|15|20", Statuses(lOtherOrderId));
			Assert.Equal("25,25|15|20", Statuses(lThirdOrderId));
		}

		[Fact]
		public void UpdateContainerStatus_GivesThePackOrderOfTheHostTheStatusAndCountsMoreThan100Tags()
		{
			long lLineId, lProductId, lCompanyId;
			// The order gets 150 type-10 containers at status 10, so a single call passes more
			// than 100 tags.
			int[] aiContainers = new int[2 * 150];
			for (int i = 0; i < aiContainers.Length; i += 2) { aiContainers[i] = 10; aiContainers[i + 1] = 10; }
			// SyncWithHost and CommissionEaches are both on for this order.
			long lOrderId = NewOrder(true, true, out lLineId, out lProductId, out lCompanyId, aiContainers);

			m_oPlugin.UpdateContainerStatus(Tags(lOrderId, "ContainerType < 15"), 20);

			// All 150 containers land on 20 rather than the 25 seen for orders with SyncWithHost
			// 0.
			Assert.Equal("20:150", Db.Text("select string_agg(Status || ':' || n, ',' order by Status desc) from (select Status, count(*) n from ContainerDetail where OrderID = " + lOrderId + " group by Status) s"));
			// The line stays at 5 and the order moves to 15.
			Assert.Equal("5|15", Db.Text("select l.LineStatus || '|' || h.OrderStatus from RFIDOrderLine l join RFIDOrderHeader h on h.Id = l.OrderID where l.Id = " + lLineId));
		}

		[Fact]
		public void UpdateContainerStatusEx_ClosesContainersEachesLineAndOrderNotSyncedWithTheHost()
		{
			long lLineId, lProductId, lCompanyId;
			long lOrderId = NewOrder(false, false, out lLineId, out lProductId, out lCompanyId, 5, 10, 10, 10, 15, 5);
			// RFIDStatus.Close gives the same result as status 20 passed to UpdateContainerStatus.
			m_oPlugin.UpdateContainerStatusEx(Tags(lOrderId, "ContainerType < 15"), (int)RFIDStatus.Close);
			Assert.Equal("25,25,25|15|20", Statuses(lOrderId));

			// an order not synced with the host closed together with one that is: each keeps its own flags
			long lSyncedLineId, lSyncedProductId, lSyncedCompanyId;
			// lOrderId and lLineId are reused for a new order.
			lOrderId = NewOrder(false, false, out lLineId, out lProductId, out lCompanyId, 5, 10, 15, 5);
			long lSyncedOrderId = NewOrder(true, false, out lSyncedLineId, out lSyncedProductId, out lSyncedCompanyId, 5, 10);
			// The call passes one tag from each order.
			m_oPlugin.UpdateContainerStatusEx(new string[] { Tags(lOrderId, "true")[0], Tags(lSyncedOrderId, "true")[0] }, (int)RFIDStatus.Close);
			Assert.Equal("25,25|15|20", Statuses(lOrderId));
			// The synced order's pallet becomes 20, its line stays 5 and its order moves to 15.
			Assert.Equal("20|5|15", Statuses(lSyncedOrderId));
		}

		[Fact]
		public void UpdateContainerStatusEx_ValidatesTheOrderOfTheHostAndOnlyMovesContainersBelowClose()
		{
			long lLineId, lProductId, lCompanyId;
			long lOrderId = NewOrder(true, true, out lLineId, out lProductId, out lCompanyId, 5, 10, 10, 10);
			// Validate moves the pallet from 10 to 15; the case and the line and order stay as
			// they were.
			m_oPlugin.UpdateContainerStatusEx(Tags(lOrderId, "ContainerType = 5"), (int)RFIDStatus.Validate);
			Assert.Equal("15,10|5|5", Statuses(lOrderId));
			// Close brings both containers to 20, the pallet from 15 and the case from 10, and the
			// order moves to 15.
			m_oPlugin.UpdateContainerStatusEx(Tags(lOrderId, "true"), (int)RFIDStatus.Close);
			Assert.Equal("20,20|5|15", Statuses(lOrderId));
		}

		[Fact]
		public void PrintData_AndContainersMarkedPrinted()
		{
			long lLineId, lProductId, lCompanyId;
			long lOrderId = NewOrder(false, false, out lLineId, out lProductId, out lCompanyId, 5, 10, 10, 5);
			// The label id comes from the order id, so each run uses its own label rows; order 37,
			// for example, gives 2037.
			int iTemplate = (int)(lOrderId + 2000);
			// The value "@EpcContainerId" names a ContainerDetail column to fill the Tag variable
			// from.
			Db.Insert("insert into LabelVariable (LabelId, Name, Val) values (" + iTemplate + ", 'Tag', '@EpcContainerId')");
			string[] asData = m_oPlugin.GetPrinterData(iTemplate, "select * from ContainerDetail where orderid=? and orderlineid=? and id=? order by Id",
				new string[] { "OrderId", "OrderLineId" }, new string[] { lOrderId.ToString(), lLineId.ToString() });
			// The call returns one data string per container of the line.
			Assert.Equal(2, asData.Length);
			// The first string ends with the first container's tag inside a variable element.
			Assert.EndsWith(">" + Tags(lOrderId, "true")[0] + "</variable>", asData[0]);
			// The call reports 1: only the container at status 10 moves to 15, and the other
			// container, the line and the order are unchanged.
			Assert.Equal(1, m_oPlugin.UpdateContainerStatusToPrint(10, lOrderId.ToString(), null, null));
			Assert.Equal("15,5|5|5", Statuses(lOrderId));
		}
	}
}
