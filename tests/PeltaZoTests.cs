/*
 * Runs Explode, Commission, Validate and DataAccess against the live database. Each test inserts
 * its own company, product, order header and order line through Db, then works on ContainerDetail
 * rows. Explode splits a line's quantity into pallets (type 5), cases (10) and eaches (15).
 * Commission gives them EPC tags and advances the product's serials or the company's serial
 * references. Validate checks a pallet and writes its tag file, and DataAccess reads, saves and
 * updates the rows. A ParentId or OrderLineID of -1 means no parent or no line, and status 10
 * marks a commissioned container.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using com.solralio.scm.rfid.common;
using PeltaZo;
using Xunit;

namespace BackEnd.Tests
{
	public class PeltaZoTests
	{
		// An order (CommissionEaches as given) with one line of a product of a company; answers the order id.
		private static long NewOrder(bool i_bCommissionEaches, double i_dQuantity, int i_iEachesPerPallet, int i_iEachesPerCase, out long o_lLineId, out long o_lProductId, out long o_lCompanyId)
		{
			// SSCC serial references start at '000000100' and are kept as nine-digit text; the
			// Commission tests read this back to see it advance.
			o_lCompanyId = Db.Insert("insert into Company (CompanyName, CompanyPrefix, CompanyPrefixIndex, ExtensionDigit, SerialReferenceNext, SerialReferenceEnd) values ('Acme', '0614141', 3, 0, '000000100', '000099999')");
			// SGTIN serials start at 500, and the five-digit ItemReferenceNum96 is what the
			// refusal test shortens to four digits.
			o_lProductId = Db.Insert("insert into Product (CompanyId, ProductName, ProductCode, ItemReferenceNum96, ItemReferenceNum64, PalletIndDigit, CaseIndDigit, EachIndDigit, SerialNumberNext, SerialNumberEnd) values (" +
				o_lCompanyId + ", 'Widget', 'W1', '12345', '12345', 1, 2, 3, 500, 99999)");
			// CommissionEaches is stored as 1 or 0, and every order starts at status 5.
			long lOrderId = Db.Insert("insert into RFIDOrderHeader (OrderNumber, OrderStatus, CommissionEaches) values ('ORD', 5, " + (i_bCommissionEaches ? 1 : 0) + ")");
			o_lLineId = NewLine(lOrderId, o_lProductId, o_lCompanyId, i_dQuantity, i_iEachesPerPallet, i_iEachesPerCase);
			return lOrderId;
		}

		private static long NewLine(long i_lOrderId, long i_lProductId, long i_lCompanyId, double i_dQuantity, int i_iEachesPerPallet, int i_iEachesPerCase)
		{
			// PalletCount and CaseCount take the eaches per pallet and per case; with 25, 10 and
			// 5, Explode builds two pallets of 20 and cases of 5.
			return Db.Insert("insert into RFIDOrderLine (OrderID, OrderLineNumber, ProductId, CompanyId, Quantity, PalletCount, CaseCount, LineStatus) values (" +
				i_lOrderId + ", '1', " + i_lProductId + ", " + i_lCompanyId + ", " + i_dQuantity + ", " + i_iEachesPerPallet + ", " + i_iEachesPerCase + ", 5)");
		}

		private static string Counts(long i_lOrderId)
		{
			// Answers the pallet/case/each counts as text, such as "2/4/20"; a filtered count
			// gives 0, never null, so an empty type still shows.
			return Db.Text("select count(*) filter (where ContainerType = 5) || '/' || count(*) filter (where ContainerType = 10) || '/' || count(*) filter (where ContainerType = 15) from ContainerDetail where OrderID = " + i_lOrderId);
		}

		// Containers, quantities and top-level containers by type; each child sits in a parent of the level above
		// that has children, on the same line.
		[Theory]
		[InlineData(RFIDConstants.EXPLODE_PALLETS_CASES_EACHES, "2/0/0 20/0/0 2")]
		[InlineData(RFIDConstants.EXPLODE_PALLETS_CASES, "2/5/0 20/25/0 3")]
		[InlineData(RFIDConstants.EXPLODE_PALLETS_EACHES, "2/4/0 20/20/0 2")]
		[InlineData(RFIDConstants.EXPLODE_CASES_EACHES, "0/5/0 0/25/0 5")]
		[InlineData(RFIDConstants.EXPLODE_EACHES, "0/0/25 0/0/25 25")]
		[InlineData(RFIDConstants.EXPLODE_CASES, "0/5/25 0/25/25 5")]
		[InlineData(RFIDConstants.EXPLODE_PALLETS, "2/4/20 20/20/20 2")]
		[InlineData(RFIDConstants.EXPLODE_PALLETS_CASE, "2/5/25 20/25/25 3")]
		public void ExplodeContents_BuildsTheContainersOfEachExplosionType(int i_iExplosionType, string i_sExpected)
		{
			long lLineId, lProductId, lCompanyId;
			// With 25 eaches, 10 per pallet and 5 per case, EXPLODE_PALLETS_CASES expects 2
			// pallets and 5 cases, quantities 20 and 25, and 3 top-level rows: the 2 pallets and
			// the fifth case, holding the 5 left over.
			long lOrderId = NewOrder(false, 25, 10, 5, out lLineId, out lProductId, out lCompanyId);
			// A null answer means the explosion succeeded; -1 names no single line.
			Assert.Null(new Explode().ExplodeContents(lOrderId, -1, false, i_iExplosionType));
			// Each sum is wrapped in coalesce because sum over no rows is null, and one null would
			// make the whole concatenated string null.
			Assert.Equal(i_sExpected, Counts(lOrderId) + " " + Db.Text("select coalesce(sum(Quantity) filter (where ContainerType = 5), 0) || '/' || coalesce(sum(Quantity) filter (where ContainerType = 10), 0) || '/' || " +
				"coalesce(sum(Quantity) filter (where ContainerType = 15), 0) || ' ' || count(*) filter (where ParentId = -1) from ContainerDetail where OrderID = " + lOrderId));
			// The left join finds any child whose parent is missing, sits on another line, is not
			// exactly one level up (type minus 5), or lacks HasChildren = 1. Zero such rows means
			// the hierarchy holds.
			Assert.Equal(0, Db.Long("select count(*) from ContainerDetail c left join ContainerDetail p on p.Id = c.ParentId and p.OrderLineID = c.OrderLineID " +
				"and p.ContainerType = c.ContainerType - 5 and p.HasChildren = 1 where c.OrderID = " + lOrderId + " and c.ParentId <> -1 and p.Id is null"));
		}

		[Fact]
		public void ExplodeContents_ExplodesOnlyTheGivenLineAndOnlyOnce()
		{
			long lLineId, lProductId, lCompanyId;
			long lOrderId = NewOrder(false, 25, 10, 5, out lLineId, out lProductId, out lCompanyId);
			// A second line of 5 eaches on the same order must stay untouched.
			long lOtherLineId = NewLine(lOrderId, lProductId, lCompanyId, 5, 10, 5);
			Assert.Null(new Explode().ExplodeContents(lOrderId, lLineId, true, RFIDConstants.EXPLODE_PALLETS));
			// Exploding the same line again adds nothing: the counts stay at one explosion's
			// 2/4/20.
			Assert.Null(new Explode().ExplodeContents(lOrderId, lLineId, true, RFIDConstants.EXPLODE_PALLETS));
			Assert.Equal("2/4/20", Counts(lOrderId));
			Assert.Equal(0, Db.Long("select count(*) from ContainerDetail where OrderLineID = " + lOtherLineId));
		}

		[Fact]
		public void ExplodeContents_AnswersLblForALineWithoutPalletOrCaseCount()
		{
			long lLineId, lProductId, lCompanyId;
			// A PalletCount of 0 makes ExplodeContents answer "lbl" and write no containers.
			long lOrderId = NewOrder(false, 25, 0, 5, out lLineId, out lProductId, out lCompanyId);
			Assert.Equal("lbl", new Explode().ExplodeContents(lOrderId, -1, false, RFIDConstants.EXPLODE_PALLETS));
			Assert.Equal("0/0/0", Counts(lOrderId));
		}

		[Theory]
		[InlineData("order", "SGTIN96")]
		[InlineData("line", "SSCC96")]
		[InlineData("container", "SGTIN64")]
		[InlineData("order", "SSCC64")]
		public void Commission_WithGlobeRangerInstalled_EncodesAndTagsTheContainers(string i_sScope, string i_sEncodeType)
		{
			long lLineId, lProductId, lCompanyId;
			long lOrderId = NewOrder(true, 25, 10, 5, out lLineId, out lProductId, out lCompanyId);
			new Explode().ExplodeContents(lOrderId, -1, false, RFIDConstants.EXPLODE_PALLETS);
			long lPalletId = Db.Long("select min(Id) from ContainerDetail where ContainerType = 5 and OrderID = " + lOrderId);
			// A static field shared by every Commission, so each test sets it itself before
			// encoding.
			Commission.iGlobeRangerExists = 1;

			// The scope picks the arguments: order passes -1 for both line and container, line
			// passes the line id, and container passes only the first pallet.
			string sResult = new Commission(null, null).Encode(lOrderId, i_sScope == "order" ? -1 : lLineId, i_sScope == "container" ? lPalletId : -1, i_sEncodeType);

			Assert.Equal("", sResult);
			bool bSgtin = i_sEncodeType.StartsWith("SGTIN");
			// Order and line scope tag all 26 rows (2 pallets, 4 cases and 20 eaches, with
			// CommissionEaches at 1); container scope tags the pallet alone.
			long lTagged = i_sScope == "container" ? 1 : 26;
			// Equal distinct counts mean each commissioned row got its own EPC and its own
			// readable tag.
			Assert.Equal(lTagged + "|" + lTagged, Db.Text("select count(distinct EpcContainerId) || '|' || count(distinct HumanReadableTag) from ContainerDetail where Status = 10 and OrderID = " + lOrderId));
			// SGTIN draws on the product's serials, 500 to 526 for 26 tags. SSCC leaves them alone
			// and draws on the company's references instead, 100 to 126, written as "000000126".
			Assert.Equal(bSgtin ? 500 + lTagged : 500, Db.Long("select SerialNumberNext from Product where Id = " + lProductId));
			Assert.Equal(bSgtin ? "000000100" : (100 + lTagged).ToString("000000000"), Db.Text("select SerialReferenceNext from Company where Id = " + lCompanyId));
			// Header and line both reach status 10, even when only one pallet was encoded.
			Assert.Equal("10|10", Db.Text("select h.OrderStatus || '|' || l.LineStatus from RFIDOrderHeader h join RFIDOrderLine l on l.OrderID = h.Id where l.Id = " + lLineId));
			// The expected prefix puts a hyphen before the bit count: "SGTIN96" becomes "sgtin-96"
			// and "SSCC64" becomes "sscc-64".
			Assert.StartsWith("urn:epc:tag:" + i_sEncodeType.ToLower().Insert(bSgtin ? 5 : 4, "-") + ":", Db.Text("select HumanReadableTag from ContainerDetail where Id = " + lPalletId));
		}

		[Fact]
		public void Commission_RefusesMixedPalletsExcessQuantitiesEachesAndBadItemReferences()
		{
			long lLineId, lProductId, lCompanyId;
			long lOrderId = NewOrder(false, 25, 10, 5, out lLineId, out lProductId, out lCompanyId);
			new Explode().ExplodeContents(lOrderId, -1, false, RFIDConstants.EXPLODE_PALLETS);
			Commission.iGlobeRangerExists = 1;
			Commission oCommission = new Commission(null, null);
			long lEachId = Db.Long("select min(Id) from ContainerDetail where ContainerType = 15 and OrderID = " + lOrderId);
			// An each container is refused, here on an order whose CommissionEaches is 0.
			Assert.Equal("lblCannotCommissionEaches", oCommission.Encode(lOrderId, lLineId, lEachId, "SGTIN96"));

			// a mixed pallet of the order holding cases of two products of two companies
			long lOtherCompanyId, lOtherProductId, lOtherLineId;
			// A second order serves only to obtain another company and product; its own line is
			// never exploded.
			NewOrder(false, 1, 1, 1, out lOtherLineId, out lOtherProductId, out lOtherCompanyId);
			long lOtherLine = NewLine(lOrderId, lOtherProductId, lOtherCompanyId, 25, 10, 5);
			// The mixed pallet belongs to no line and has HasChildren 1; each of its two cases
			// sits on a line of a different product and company.
			long lMixedId = Db.Insert("insert into ContainerDetail (OrderID, OrderLineID, ContainerID, ParentId, ContainerType, Status, HasChildren, IsParent, Quantity) values (" + lOrderId + ", -1, 'M', -1, 5, 5, 1, 0, 0)");
			foreach (long lLine in new long[] { lLineId, lOtherLine })
				Db.Insert("insert into ContainerDetail (OrderID, OrderLineID, ContainerID, ParentId, ContainerType, Status, Quantity) values (" + lOrderId + ", " + lLine + ", 'MC', " + lMixedId + ", 10, 5, 0)");
			// With the mixed pallet in the order, SGTIN at order scope is refused, and SSCC for
			// that pallet alone is refused too.
			Assert.Equal("lblSGTINNotPossible", oCommission.Encode(lOrderId, -1, -1, "SGTIN96"));
			Assert.Equal("lblSSCCNotPossible", oCommission.Encode(lOrderId, -1, lMixedId, "SSCC96"));

			// The later calls name the line or its pallet; a four-digit ItemReferenceNum96 is
			// refused for a pallet of that product.
			Db.Scalar("update Product set ItemReferenceNum96 = '1234' where Id = " + lProductId);
			long lPalletId = Db.Long("select min(Id) from ContainerDetail where ContainerType = 5 and OrderLineID = " + lLineId);
			Assert.Equal("lblItemReference", oCommission.Encode(lOrderId, lLineId, lPalletId, "SGTIN96"));

			// A line quantity of 5, below the 20 already in its pallets, is refused for the whole
			// line.
			Db.Scalar("update RFIDOrderLine set Quantity = 5 where Id = " + lLineId);
			Assert.Equal("lblQuantityNotProper", oCommission.Encode(lOrderId, lLineId, -1, "SGTIN96"));
		}

		[Fact]
		public void Commission_CountsAnOrderLevelCaseOnceUnderItsOwnType()
		{
			long lLineId, lProductId, lCompanyId;
			long lOrderId = NewOrder(false, 1, 10, 5, out lLineId, out lProductId, out lCompanyId);
			// a case of no line, in a pallet (its parent type), holding an each of the line
			long lCaseId = Db.Insert("insert into ContainerDetail (OrderID, OrderLineID, ContainerID, ParentId, ContainerType, ParentType, IsParent, HasChildren, Status, Quantity, FromBackend) values (" + lOrderId + ", -1, 'C', -1, 10, 5, 0, 1, 5, 1, 0)");
			// The each belongs to the line and sits in the case, which has no line, no parent row,
			// and ParentType 5.
			Db.Insert("insert into ContainerDetail (OrderID, OrderLineID, ContainerID, ParentId, ContainerType, Status, Quantity, FromBackend) values (" + lOrderId + ", " + lLineId + ", 'E', " + lCaseId + ", 15, 5, 1, 0)");
			Commission.iGlobeRangerExists = 1;
			Assert.Equal("", new Commission(null, null).Encode(lOrderId, -1, -1, "SGTIN96"));
			// The serial moved from 500 to 501, one tag, and the case reached status 10, so it was
			// counted once as a case.
			Assert.Equal("501|10", Db.Text("select p.SerialNumberNext || '|' || c.Status from Product p, ContainerDetail c where p.Id = " + lProductId + " and c.Id = " + lCaseId));
		}

		[Fact]
		public void Validate_ChecksChildrenAndWritesTheTagsOfAPallet()
		{
			long lLineId, lProductId, lCompanyId;
			// 10 eaches at 10 per pallet and 5 per case explode into 1 pallet, 2 cases and 10
			// eaches.
			long lOrderId = NewOrder(false, 10, 10, 5, out lLineId, out lProductId, out lCompanyId);
			new Explode().ExplodeContents(lOrderId, -1, false, RFIDConstants.EXPLODE_PALLETS);
			long lPalletId = Db.Long("select min(Id) from ContainerDetail where ContainerType = 5 and OrderID = " + lOrderId);
			// The folder is named after the order id, so each run writes to its own place.
			string sFolder = Path.Combine(Path.GetTempPath(), "validation-" + lOrderId);
			Validate oValidate = new Validate(sFolder);
			Assert.False(oValidate.AllChildrenCommissioned(lPalletId));

			// Pallets and cases (types below 15) become status 10 with EPC ids of 'E' followed by
			// their row id; the eaches stay at 5.
			Db.Scalar("update ContainerDetail set Status = 10, EpcContainerId = 'E' || Id where ContainerType < 15 and OrderID = " + lOrderId);
			// an each straight on the pallet counts only when the order commissions eaches
			Db.Insert("insert into ContainerDetail (OrderID, ParentId, ContainerType, Status) values (" + lOrderId + ", " + lPalletId + ", 15, 5)");
			// Uncommissioned eaches, under cases or straight on the pallet, still pass while
			// CommissionEaches is 0.
			Assert.True(oValidate.AllChildrenCommissioned(lPalletId));
			Db.Scalar("update RFIDOrderHeader set CommissionEaches = 1 where Id = " + lOrderId);
			Assert.False(oValidate.AllChildrenCommissioned(lPalletId));

			oValidate.DelAndCreateFolder();
			// Without eaches, the file lists 3 tags with E ids: the pallet and its 2 cases.
			oValidate.GenerateValidationFile(lPalletId, false);
			string sFile = Path.Combine(sFolder, "Container_" + lPalletId + ".xml");
			Assert.Equal(3, File.ReadAllText(sFile).Split(new string[] { "<TagID>E" }, StringSplitOptions.None).Length - 1);
			oValidate.GenerateValidationFile(lPalletId, true);
			// With eaches it lists 14 tags: those 3, the 10 eaches of the cases, and the each
			// added on the pallet; the file of the same name is written again.
			Assert.Equal(14, File.ReadAllText(sFile).Split(new string[] { "<TagID>" }, StringSplitOptions.None).Length - 1);
			// Clearing removes the file written above and leaves the folder in place.
			oValidate.DelAndCreateFolder();
			Assert.Empty(Directory.GetFiles(sFolder));
		}

		[Fact]
		public void DataAccess_CreatesAndUpdatesContainersAndAggregates()
		{
			long lLineId, lProductId, lCompanyId;
			long lOrderId = NewOrder(false, 10, 10, 5, out lLineId, out lProductId, out lCompanyId);
			DataAccess oDataAccess = new DataAccess();
			Assert.False(oDataAccess.ContainerDetailsExist(lOrderId, lLineId));
			oDataAccess.CreateContainer(lOrderId, -1, "P1", -1, 4, 5, true);
			oDataAccess.CreateContainer(lOrderId, -1, "P2", -1, 6, 5, false);
			long lId = Db.Long("select Id from ContainerDetail where ContainerID = 'P1' and OrderID = " + lOrderId);
			oDataAccess.UpdateContainerQuantity(lId, 3, false);
			// lId + 1 relies on P2 getting the next id after P1; the row comes out with quantity
			// 2, HasChildren 1 and the line, as checked below.
			oDataAccess.UpdateContainer(lId + 1, 2, true, lLineId);
			Assert.True(oDataAccess.ContainerDetailsExist(lOrderId, lLineId));

			string sFilter = "<c><n>ContainerDetailTO.OrderID</n><op>eq</op><v>" + lOrderId + "</v></c>";
			ListRequest oCount = new ListRequest();
			// Each selection names an aggregate, then the field it reads.
			oCount.m_sSelection = "count(ContainerDetailTO.Id),ContainerDetailTO.Id";
			oCount.m_sFilterXml = sFilter + "";
			ListRequest oSum = new ListRequest();
			oSum.m_sSelection = "sum(ContainerDetailTO.Quantity),ContainerDetailTO.Quantity";
			oSum.m_sFilterXml = sFilter;
			Assert.Equal(2, oDataAccess.GetCount(oCount));
			// The sum is P1's 3 plus P2's 2.
			Assert.Equal(5.0, oDataAccess.GetQuantity(oSum));
			// Each ? is bound in order to the comma-separated field names and values: OrderID to
			// the order id and ContainerID to P2.
			DataTable oTable = oDataAccess.GetDataBySQL("select * from ContainerDetail where OrderID = ? and ContainerID = ?", "ContainerDetailTO.OrderID,ContainerDetailTO.ContainerID", lOrderId + ",P2").Tables[0];
			Assert.Equal("2|1|" + lLineId + "|5|0", oTable.Rows[0]["Quantity"] + "|" + oTable.Rows[0]["HasChildren"] + "|" + oTable.Rows[0]["OrderLineID"] + "|" + oTable.Rows[0]["Status"] + "|" + oTable.Rows[0]["FromBackend"]);
			// Without parameters, the SQL runs as written.
			Assert.Equal(2, oDataAccess.GetDataBySQL("select * from ContainerDetail where OrderID = " + lOrderId).Tables[0].Rows.Count);
		}

		[Fact]
		public void DataAccess_SavesAndDeletesChildRows()
		{
			long lLineId, lProductId, lCompanyId;
			long lOrderId = NewOrder(false, 10, 10, 5, out lLineId, out lProductId, out lCompanyId);
			new Explode().ExplodeContents(lOrderId, -1, false, RFIDConstants.EXPLODE_PALLETS);
			string sSql = "select * from ContainerDetail where ContainerType = 5 and OrderID = " + lOrderId;
			DataSet oDataSet = new DataAccess().GetDataBySQL(sSql);
			// With 10 eaches there is one pallet row; it is edited in the DataSet and written back
			// by Save through the same select.
			oDataSet.Tables[0].Rows[0]["Quantity"] = 7;
			new DataAccess().Save(oDataSet, sSql);
			Assert.Equal(7, Db.Long("select Quantity from ContainerDetail where ContainerType = 5 and OrderID = " + lOrderId));

			long lPalletId = Convert.ToInt64(oDataSet.Tables[0].Rows[0]["Id"]);
			oDataSet = new DataAccess().GetDataBySQL(sSql);
			oDataSet.Tables[0].Rows[0]["HasChildren"] = 0;
			// The first two strings begin deletes of the rows two levels and one level below the
			// given ids, and the third is the select to save through. Afterwards only the pallet
			// is left, with HasChildren 0.
			new DataAccess().DeleteChildRowsAndUpdate(oDataSet, new long[] { lPalletId }, new string[] { "delete from ContainerDetail where ParentId in (select Id from ContainerDetail where ParentId = ", "delete from ContainerDetail where ParentId in (", sSql });
			Assert.Equal("1/0/0|0", Counts(lOrderId) + "|" + Db.Long("select HasChildren from ContainerDetail where Id = " + lPalletId));
		}

		[Fact]
		public void DataAccess_UpdateContainerStatusClosesLinesAndTheOrder()
		{
			long lLineId, lProductId, lCompanyId;
			long lOrderId = NewOrder(false, 20, 10, 5, out lLineId, out lProductId, out lCompanyId);
			// Only the two lowest container ids of the order are updated below, one per call.
			new Explode().ExplodeContents(lOrderId, -1, false, RFIDConstants.EXPLODE_PALLETS_CASES_EACHES);
			long lFirst = Db.Long("select min(Id) from ContainerDetail where OrderID = " + lOrderId);
			Hashtable oSynced = new Hashtable();
			// Each entry maps a container id to its sync key and its new ContainerID.
			oSynced[lFirst] = new string[] { "SYNC-1", "HOST-1" };
			DataAccess oDataAccess = new DataAccess();
			oDataAccess.UpdateContainerStatus(oSynced, 25);
			// The row takes the sync key, the new ContainerID, status 25 and FromBackend 1.
			Assert.Equal("SYNC-1|HOST-1|25|1", Db.Text("select SyncKey || '|' || ContainerID || '|' || Status || '|' || FromBackend from ContainerDetail where Id = " + lFirst));
			// With one container done, order and line stay at 5.
			Assert.Equal("5|5", Db.Text("select h.OrderStatus || '|' || l.LineStatus from RFIDOrderHeader h join RFIDOrderLine l on l.OrderID = h.Id where l.Id = " + lLineId));

			oSynced.Clear();
			// With null values, the row keeps the ContainerID "2" that Explode gave it.
			oSynced[lFirst + 1] = new string[] { null, null };
			oDataAccess.UpdateContainerStatus(oSynced, 25);
			// Once the second container is at 25, the line moves to 15 and the order to 20.
			Assert.Equal("20|15", Db.Text("select h.OrderStatus || '|' || l.LineStatus from RFIDOrderHeader h join RFIDOrderLine l on l.OrderID = h.Id where l.Id = " + lLineId));
			Assert.Equal("2", Db.Text("select ContainerID from ContainerDetail where Id = " + (lFirst + 1)));
		}
	}
}
