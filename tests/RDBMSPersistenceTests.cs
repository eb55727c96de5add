/*
 * Integration tests of the persistence object returned by Db.Persistence(), run over Npgsql
 * against PostgreSQL tables such as Company, Product, RFIDOrderHeader, RFIDOrderLine and
 * ContainerDetail. Each test seeds rows with raw SQL through the Db helpers, calls one persistence
 * method, and reads the tables back to check what it wrote. List filters are written as XML: a <c>
 * element holds a field name, an operator and a value, and an <l> element joins its children with
 * and or or. Fields are named as TO class dot field. Most reads are narrowed to the ids just
 * inserted, so rows left by other tests do not change the counts.
 */
using System;
using System.Collections;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using Npgsql;
using com.solralio.scm.rfid.common;
using com.solralio.scm.rfid.to;
using Xunit;

namespace BackEnd.Tests
{
	public class RDBMSPersistenceTests
	{
		// An order with one line of a product of a company, and the line's containers as (type, status, quantity).
		private static long NewOrder(out long o_lLineId, out long o_lProductId, out long o_lCompanyId, params object[] i_aContainers)
		{
			// Every call inserts a new company, product, order (status 5) and line (status 5) with
			// the same fixed names. Db.Insert returns the new row's id, and callers tell the rows
			// apart by those ids alone.
			o_lCompanyId = Db.Insert("insert into Company (CompanyName, CompanyPrefix) values ('Acme', '0614141')");
			o_lProductId = Db.Insert("insert into Product (CompanyId, ProductName, ProductCode) values (" + o_lCompanyId + ", 'Widget', 'W1')");
			long lOrderId = Db.Insert("insert into RFIDOrderHeader (OrderNumber, OrderStatus, SyncWithHost, OrderDate) values ('ORD', 5, 1, '2024-03-01 10:00:00')");
			o_lLineId = Db.Insert("insert into RFIDOrderLine (OrderID, OrderLineNumber, ProductId, CompanyId, LineStatus) values (" + lOrderId + ", '1', " + o_lProductId + ", " + o_lCompanyId + ", 5)");
			// Containers come as flat triples of type, status and quantity, so i steps by 3.
			// NewOrder(5, 5, 1, 10, 10, 2) inserts a type 5 container of status 5 and quantity 1,
			// and a type 10 one of status 10 and quantity 2, with ContainerIDs 'C0' and 'C3'. A
			// count not divisible by 3 reads past the array's end.
			for (int i = 0; i < i_aContainers.Length; i += 3)
				Db.Insert("insert into ContainerDetail (OrderID, OrderLineID, ContainerID, ContainerType, Status, Quantity, FromBackend, IsParent) values (" +
					lOrderId + ", " + o_lLineId + ", 'C" + i + "', " + i_aContainers[i] + ", " + i_aContainers[i + 1] + ", " + i_aContainers[i + 2] + ", 0, 0)");
			return lOrderId;
		}

		/// <summary>
		/// Shorthand for tests that need only the order id; the line, product and company ids are
		/// dropped.
		/// </summary>
		private static long NewOrder(params object[] i_aContainers)
		{
			long lLineId, lProductId, lCompanyId;
			return NewOrder(out lLineId, out lProductId, out lCompanyId, i_aContainers);
		}

		/// <summary>
		/// Fills a ListRequest and returns the first table of the DataSet that GetList answers.
		/// Order and page count stay null unless given.
		/// </summary>
		private static DataTable List(string i_sSelection, string i_sFilterXml, string i_sOrderBy = null, string i_sPageCount = null)
		{
			ListRequest oRequest = new ListRequest();
			oRequest.m_sSelection = i_sSelection;
			oRequest.m_sFilterXml = i_sFilterXml;
			oRequest.m_sOrderBy = i_sOrderBy;
			oRequest.m_sPageCount = i_sPageCount;
			return Db.Persistence().GetList(oRequest).Tables[0];
		}

		/// <summary>
		/// The value is concatenated as text with no escaping, so callers pass plain numbers, dates
		/// or words.
		/// </summary>
		private static string Eq(string i_sName, object i_oValue) { return "<c><n>" + i_sName + "</n><op>eq</op><v>" + i_oValue + "</v></c>"; }

		[Fact]
		public void GetList_JoinsMappedFieldFiltersOrdersAndPages()
		{
			long lOrderId = NewOrder();
			Db.Insert("insert into RFIDOrderLine (OrderID, OrderLineNumber, ProductId) select OrderID, '2', ProductId from RFIDOrderLine where OrderID = " + lOrderId);
			// The OrderLineNumber = '1' condition is needed because the order now has two lines;
			// without it both would be copied and two lines '3' would appear.
			Db.Insert("insert into RFIDOrderLine (OrderID, OrderLineNumber, ProductId) select OrderID, '3', ProductId from RFIDOrderLine where OrderID = " + lOrderId + " and OrderLineNumber = '1'");

			DataTable oTable = List("RFIDOrderLineTO.OrderLineNumber,RFIDOrderLineTO.ProductName",
				"<l><op>and</op>" + Eq("RFIDOrderLineTO.OrderID", lOrderId) + "<c><n>RFIDOrderLineTO.OrderLineNumber</n><op>ne</op><v>2</v></c></l>",
				"RFIDOrderLineTO.OrderLineNumber desc", "1");

			Assert.Equal(1, oTable.Rows.Count);
			Assert.Equal("3", oTable.Rows[0]["OrderLineNumber"]);
			Assert.Equal("Widget", oTable.Rows[0]["ProductName"]);
		}

		[Fact]
		public void GetList_OrFilterAndNestedLogical()
		{
			// Statuses 5, 10 and 20 with quantities 1, 2 and 3. The or block keeps statuses 5 and
			// 20, and ordering by quantity gives 1 then 3.
			long lOrderId = NewOrder(5, 5, 1, 10, 10, 2, 15, 20, 3);
			DataTable oTable = List("ContainerDetailTO.Quantity",
				"<l><op>and</op>" + Eq("ContainerDetailTO.OrderID", lOrderId) + "<l><op>or</op>" + Eq("ContainerDetailTO.Status", 5) + Eq("ContainerDetailTO.Status", 20) + "</l></l>",
				"ContainerDetailTO.Quantity");
			// The expected values are doubles, so Quantity comes back as a double rather than an
			// integer type.
			Assert.Equal(new object[] { 1.0, 3.0 }, new object[] { oTable.Rows[0][0], oTable.Rows[1][0] });
		}

		[Theory]
		[InlineData("eq", "10")]
		[InlineData("ne", "5,15")]
		[InlineData("lt", "5")]
		[InlineData("gt", "15")]
		[InlineData("le", "5,10")]
		[InlineData("ge", "10,15")]
		public void GetList_EachComparisonOperator(string i_sOperator, string i_sStatuses)
		{
			// Three containers of statuses 5, 10 and 15, each compared against 10. For example, le
			// keeps 5 and 10, which gives "5,10" once the rows, ordered by status, are joined.
			long lOrderId = NewOrder(5, 5, 1, 10, 10, 1, 15, 15, 1);
			DataTable oTable = List("ContainerDetailTO.Status", "<l><op>and</op>" + Eq("ContainerDetailTO.OrderID", lOrderId) +
				"<c><n>ContainerDetailTO.Status</n><op>" + i_sOperator + "</op><v>10</v></c></l>", "ContainerDetailTO.Status");
			string sStatuses = "";
			foreach (DataRow oRow in oTable.Rows)
				sStatuses += (sStatuses == "" ? "" : ",") + oRow[0];
			Assert.Equal(i_sStatuses, sStatuses);
		}

		[Fact]
		public void GetList_ConvertsDateTimeAndBooleanFilterValues()
		{
			long lOrderId = NewOrder();
			string sOrder = Eq("RFIDOrderHeaderTO.Id", lOrderId);
			// The ISO date with a T must match the stored '2024-03-01 10:00:00', and the text
			// "true" must match SyncWithHost stored as 1. The filter strings therefore have to be
			// turned into a date and a boolean before comparing.
			Assert.Equal(1, List("RFIDOrderHeaderTO.Id", "<l><op>and</op>" + sOrder + Eq("RFIDOrderHeaderTO.OrderDate", "2024-03-01T10:00:00") + Eq("RFIDOrderHeaderTO.SyncWithHost", "true") + "</l>").Rows.Count);
			// "false" must not match the stored 1, so no row comes back.
			Assert.Equal(0, List("RFIDOrderHeaderTO.Id", "<l><op>and</op>" + sOrder + Eq("RFIDOrderHeaderTO.SyncWithHost", "false") + "</l>").Rows.Count);
		}

		[Fact]
		public void GetCountAndGetQuantity_AggregateTheFilteredRows()
		{
			// Quantities 1.5 and 2 have status 5 and 4 has status 10, so the status 5 filter gives
			// a count of 2 and a sum of 3.5.
			long lOrderId = NewOrder(5, 5, 1.5, 10, 5, 2, 15, 10, 4);
			string sFilter = "<l><op>and</op>" + Eq("ContainerDetailTO.OrderID", lOrderId) + Eq("ContainerDetailTO.Status", 5) + "</l>";
			ListRequest oCount = new ListRequest();
			// The selection names the aggregate first and the plain field after it, the form
			// GetCount and GetQuantity are given here.
			oCount.m_sSelection = "count(ContainerDetailTO.Id),ContainerDetailTO.Id";
			oCount.m_sFilterXml = sFilter;
			ListRequest oSum = new ListRequest();
			oSum.m_sSelection = "sum(ContainerDetailTO.Quantity),ContainerDetailTO.Quantity";
			oSum.m_sFilterXml = sFilter;
			Assert.Equal(2, Db.Persistence().GetCount(oCount));
			Assert.Equal(3.5, Db.Persistence().GetQuantity(oSum));
		}

		[Fact]
		public void CreateUpdateDelete_WriteTheSetFields()
		{
			CompanyTO oCompany = new CompanyTO();
			oCompany.SetCompanyName("Create-" + Guid.NewGuid());
			// PartitionValue 5 is set here and never again, so the later read shows whether the
			// partial update kept it.
			oCompany.SetPartitionValue(5);
			oCompany.SetDescription(null);
			oCompany.SetAddDate(DateTime.Now);
			Db.Persistence().Create(oCompany);
			// The Guid in the name makes this lookup find the one row just created.
			long lId = Db.Long("select Id from Company where CompanyName = '" + oCompany.GetCompanyName() + "'");

			CompanyTO oUpdate = new CompanyTO();
			// Only Id and CompanyPrefix are set on this object. Update returns 1 for the one row
			// written, and the read after it shows PartitionValue still 5, so fields not set are
			// left out of the statement.
			oUpdate.SetId(lId);
			oUpdate.SetCompanyPrefix("0614141");
			Assert.Equal(1, Db.Persistence().Update(oUpdate));
			Assert.Equal("0614141|5", Db.Text("select CompanyPrefix || '|' || PartitionValue from Company where Id = " + lId));

			Hashtable oKey = new Hashtable();
			// Keys are given as a Hashtable from "TO.Field" names to values, one Hashtable per row
			// in the ArrayList.
			oKey["CompanyTO.Id"] = lId;
			Db.Persistence().Delete("CompanyTO", new ArrayList(new object[] { oKey }));
			Assert.Equal(0, Db.Long("select count(*) from Company where Id = " + lId));
		}

		[Fact]
		public void DeleteByFilter_RemovesMatchingRows()
		{
			long lOrderId = NewOrder(5, 5, 1, 10, 10, 1);
			Db.Persistence().Delete("ContainerDetailTO", "<l><op>and</op>" + Eq("ContainerDetailTO.OrderID", lOrderId) + Eq("ContainerDetailTO.ContainerType", 5) + "</l>");
			// Of the type 5 and type 10 containers only the type 10 one is left, so Db.Long reads
			// a single value.
			Assert.Equal(10, Db.Long("select ContainerType from ContainerDetail where OrderID = " + lOrderId));
		}

		[Fact]
		public void Delete_RaisesDeleteExceptionWhenARowIsStillReferenced()
		{
			long lLineId, lProductId, lCompanyId;
			// The company is still referenced by the product and the order line that NewOrder
			// inserted, so deleting it fails with DeleteException and the row stays.
			NewOrder(out lLineId, out lProductId, out lCompanyId);
			Hashtable oKey = new Hashtable();
			oKey["CompanyTO.Id"] = lCompanyId;
			Assert.Throws<DeleteException>(() => Db.Persistence().Delete("CompanyTO", new ArrayList(new object[] { oKey })));
			Assert.Equal(1, Db.Long("select count(*) from Company where Id = " + lCompanyId));
		}

		[Fact]
		public void GetDataSetFromQuery_AllThreeForms()
		{
			long lOrderId = NewOrder(5, 5, 1, 10, 10, 1);
			// The ? placeholders are filled in order from the field names and values given with
			// the query.
			string sSql = "select ContainerType from ContainerDetail where OrderID = ? and Status = ?";
			// First form: plain SQL, returning both containers of the order.
			Assert.Equal(2, Db.Persistence().GetDataSetFromQuery("select * from ContainerDetail where OrderID = " + lOrderId).Tables[0].Rows.Count);
			ArrayList oParameters = new ArrayList();
			// Second form: an ArrayList of [field name, value] pairs, where status 10 selects the
			// type 10 container.
			oParameters.Add(new ArrayList(new object[] { "ContainerDetailTO.OrderID", lOrderId }));
			oParameters.Add(new ArrayList(new object[] { "ContainerDetailTO.Status", 10 }));
			Assert.Equal(10, Db.Persistence().GetDataSetFromQuery(sSql, oParameters).Tables[0].Rows[0][0]);
			// Third form: names and values as comma-separated strings, where status 5 gives type
			// 5.
			Assert.Equal(5, Db.Persistence().GetDataSetFromQuery(sSql, "ContainerDetailTO.OrderID, ContainerDetailTO.Status", lOrderId + ", 5").Tables[0].Rows[0][0]);
			// One name but two values: the mismatch makes the call answer null rather than a
			// DataSet.
			Assert.Null(Db.Persistence().GetDataSetFromQuery(sSql, "ContainerDetailTO.OrderID", lOrderId + ",5"));
		}

		[Fact]
		public void UpdateDataSet_SavesChangedRowsByKey()
		{
			long lOrderId = NewOrder(5, 5, 1, 10, 5, 1);
			// Ordering by Id keeps the row positions stable across both reads, so Rows[0] and
			// Rows[1] are the same containers each time.
			string sSql = "select * from ContainerDetail where OrderID = " + lOrderId + " order by Id";
			DataSet oDataSet = Db.Persistence().GetDataSetFromQuery(sSql);
			oDataSet.Tables[0].Rows[0]["Status"] = 10;
			// The single DataSet form saves row 0. The data is read again before the next change,
			// and the second save uses the form that takes lists of DataSets and queries.
			Db.Persistence().UpdateDataSet(oDataSet, sSql);
			oDataSet = Db.Persistence().GetDataSetFromQuery(sSql);
			oDataSet.Tables[0].Rows[1]["Status"] = 15;
			Db.Persistence().UpdateDataSet(new ArrayList(new object[] { oDataSet }), new ArrayList(new object[] { sSql }));
			Assert.Equal("10,15", Db.Text("select string_agg(Status::text, ',' order by Id) from ContainerDetail where OrderID = " + lOrderId));
		}

		[Fact]
		public void DeleteChildRowsAndUpdate_DeletesChildrenThenSavesInOneTransaction()
		{
			// One pallet of type 5 and quantity 4; the row inserted next is its child through
			// ParentId.
			long lOrderId = NewOrder(5, 5, 4);
			long lPalletId = Db.Long("select Id from ContainerDetail where OrderID = " + lOrderId);
			Db.Insert("insert into ContainerDetail (OrderID, ParentId, ContainerType, Status) values (" + lOrderId + ", " + lPalletId + ", 10, 5)");
			string sSql = "select * from ContainerDetail where Id = " + lPalletId;
			DataSet oDataSet = Db.Persistence().GetDataSetFromQuery(sSql);
			oDataSet.Tables[0].Rows[0]["Quantity"] = 8.0;
			// The first string starts a delete of rows whose ParentId is among the given ids, and
			// the second is the query the DataSet is saved against. The result "1|8" shows the
			// child gone and the pallet's Quantity saved as 8.
			Db.Persistence().DeleteChildRowsAndUpdate(oDataSet, new long[] { lPalletId }, new string[] { "delete from ContainerDetail where ParentId in (", sSql });
			Assert.Equal("1|8", Db.Text("select count(*) || '|' || max(Quantity) from ContainerDetail where OrderID = " + lOrderId));

			// a row changed by another user since it was read: the conflict is raised and nothing is deleted or saved
			Db.Insert("insert into ContainerDetail (OrderID, ParentId, ContainerType, Status) values (" + lOrderId + ", " + lPalletId + ", 10, 5)");
			oDataSet = Db.Persistence().GetDataSetFromQuery(sSql);
			oDataSet.Tables[0].Rows[0]["Quantity"] = 9.0;
			// This update changes the pallet behind the DataSet's back, so the Quantity 8 the
			// DataSet read no longer matches the row when it saves.
			Db.Scalar("update ContainerDetail set Quantity = 7 where Id = " + lPalletId);
			Assert.Throws<DBConcurrencyException>(() => Db.Persistence().DeleteChildRowsAndUpdate(oDataSet, new long[] { lPalletId }, new string[] { "delete from ContainerDetail where ParentId in (", sSql }));
			// Two rows remain, the pallet and the child inserted again above, and Quantity is
			// still 7: the child delete was undone together with the failed save.
			Assert.Equal("2|7", Db.Text("select count(*) || '|' || max(Quantity) from ContainerDetail where OrderID = " + lOrderId));
		}

		[Fact]
		public void GetPrinterData_FillsTheTemplateVariablesOfEachContainer()
		{
			long lOrderId = NewOrder(5, 10, 1, 10, 10, 1);
			// Gives each container an EpcContainerId built from its type: 'EPC-5' for the pallet
			// and 'EPC-10' for the case.
			Db.Scalar("update ContainerDetail set EpcContainerId = 'EPC-' || ContainerType where OrderID = " + lOrderId);
			// The template id is derived from the new order id, so each run asks for a template
			// whose variables come only from this test.
			int iTemplate = (int)(lOrderId + 1000);
			// One variable named Tag, whose value '@EpcContainerId' names a container column.
			Db.Insert("insert into LabelVariable (LabelId, Name, Val) values (" + iTemplate + ", 'Tag', '@EpcContainerId')");
			string sSql = "select * from ContainerDetail where orderid=? and orderlineid=? and id=? order by ContainerType";
			// Keyed by OrderId, one string comes back per container in ContainerType order. The
			// value attribute holds the column name without the '@', and the element text holds
			// that container's value.
			string[] asData = Db.Persistence().GetPrinterData(iTemplate, sSql, new string[] { "OrderId" }, new string[] { lOrderId.ToString() });
			Assert.Equal(new string[] { "<variable name=\"Tag\" value=\"EpcContainerId\">EPC-5</variable>", "<variable name=\"Tag\" value=\"EpcContainerId\">EPC-10</variable>" }, asData);

			// the template's variables are read once and then taken from the cache
			Db.Scalar("delete from LabelVariable where LabelId = " + iTemplate);
			// The variables were deleted above, yet two strings still come back, so this call took
			// the variables from the cache.
			Assert.Equal(2, Db.Persistence().GetPrinterData(iTemplate, sSql, new string[] { "OrderId" }, new string[] { lOrderId.ToString() }).Length);

			// one container by its id alone
			long lCaseId = Db.Long("select Id from ContainerDetail where ContainerType = 10 and OrderID = " + lOrderId);
			// Keyed by ContainerId alone, only the case matches, giving the same string as the
			// second result above.
			Assert.Equal(new string[] { asData[1] }, Db.Persistence().GetPrinterData(iTemplate, sSql, new string[] { "ContainerId" }, new string[] { lCaseId.ToString() }));
		}

		[Fact]
		public void UpdateContainerStatusToPrint_MarksCommissionedContainersPrinted()
		{
			long lLineId, lProductId, lCompanyId;
			// A pallet at status 10, a case at status 5 and an each at status 10.
			long lOrderId = NewOrder(out lLineId, out lProductId, out lCompanyId, 5, 10, 1, 10, 5, 1, 15, 10, 1);
			long lEachId = Db.Long("select Id from ContainerDetail where ContainerType = 15 and OrderID = " + lOrderId);
			// By container id alone, only the each is counted.
			Assert.Equal(1, Db.Persistence().UpdateContainerStatusToPrint(30, null, null, lEachId.ToString()));
			Assert.Equal(2, Db.Persistence().UpdateContainerStatusToPrint(20, lOrderId.ToString(), lLineId.ToString(), null));
			// Both containers that were at status 10 end at 15, while the case at status 5 is
			// untouched.
			Assert.Equal("15,5,15", Db.Text("select string_agg(Status::text, ',' order by Id) from ContainerDetail where OrderID = " + lOrderId));
		}

		private static long NewCompany(string i_sPrefix, string i_sNext, string i_sEnd)
		{
			// The index 3 comes back through iIndex after an allocation. A null prefix is written
			// as SQL null rather than a quoted string.
			return Db.Insert("insert into Company (CompanyName, CompanyPrefix, CompanyPrefixIndex, ExtensionDigit, SerialReferenceNext, SerialReferenceEnd) values ('Serial', " +
				(i_sPrefix == null ? "null" : "'" + i_sPrefix + "'") + ", 3, 0, '" + i_sNext + "', '" + i_sEnd + "')");
		}

		[Fact]
		public void AutoIncrementCompany_AllocatesSerialReferences()
		{
			long lCompanyId = NewCompany("0614141", "000000100", "000000200");
			int iIndex = 0, iExtension = 0;
			string sPrefix = null, sValue = null, sError = null;
			// Asks for 10 serial references in a range of 100 to 200. The first of them,
			// "000000100", is returned, and the stored next value moves to "000000110" with the
			// nine-digit zero padding kept.
			Assert.True(Db.Persistence().AutoIncrementCompany(lCompanyId, 10, "SSCC96", ref iIndex, ref sPrefix, ref iExtension, ref sValue, ref sError));
			Assert.Equal("3|0614141|000000100", iIndex + "|" + sPrefix + "|" + sValue);
			Assert.Equal("000000110", Db.Text("select SerialReferenceNext from Company where Id = " + lCompanyId));
		}

		[Fact]
		public void AutoIncrementCompany_RetriesFromTheValueThatAConcurrentUpdateSaved()
		{
			long lCompanyId = NewCompany("0614141", "000000100", "000000200");
			Task<string> oAllocation;
			using (NpgsqlConnection oOther = Db.Connection())
			{
				// This open transaction on the other connection holds the Company row's lock until
				// the commit below.
				NpgsqlTransaction oTransaction = oOther.BeginTransaction();
				new NpgsqlCommand("update Company set SerialReferenceNext = '000000150' where Id = " + lCompanyId, oOther, oTransaction).ExecuteNonQuery();
				// Runs the allocation on another thread because it blocks on that lock, and the
				// test must still reach the commit.
				oAllocation = Task.Run(() =>
				{
					int iIndex = 0, iExtension = 0;
					string sPrefix = null, sValue = null, sError = null;
					return Db.Persistence().AutoIncrementCompany(lCompanyId, 10, "SSCC96", ref iIndex, ref sPrefix, ref iExtension, ref sValue, ref sError) + "|" + sValue;
				});
				// the allocation has read the row and waits for the other user's lock
				for (int i = 0; i < 100 && Db.Long("select count(*) from pg_stat_activity where wait_event_type = 'Lock'") == 0; i++)
					Thread.Sleep(50);
				// Committing frees the row with next at 150, so after its wait the allocation must
				// start from 150 rather than the 100 it read first.
				oTransaction.Commit();
			}
			// Result blocks until the task ends; 150 plus 10 leaves 160 stored.
			Assert.Equal("True|000000150", oAllocation.Result);
			Assert.Equal("000000160", Db.Text("select SerialReferenceNext from Company where Id = " + lCompanyId));
		}

		[Fact]
		public void AutoIncrementCompany_RefusesPastTheRangeAndWithoutPrefix()
		{
			int iIndex = 0, iExtension = 0;
			string sPrefix = null, sValue = null, sError = null;
			long lCompanyId = NewCompany("0614141", "000195", "000200");
			// 195 plus 10 passes the end of 200, so nothing is allocated, the error key is set,
			// and the stored next value stays at 195.
			Assert.False(Db.Persistence().AutoIncrementCompany(lCompanyId, 10, "SSCC96", ref iIndex, ref sPrefix, ref iExtension, ref sValue, ref sError));
			Assert.Equal("lblCompSerialExceed", sError);
			Assert.Equal("000195", Db.Text("select SerialReferenceNext from Company where Id = " + lCompanyId));
			// A company with a null prefix is refused with its own error key, even for a quantity
			// of 1 within a range of 1 to 9.
			Assert.False(Db.Persistence().AutoIncrementCompany(NewCompany(null, "1", "9"), 1, "SSCC96", ref iIndex, ref sPrefix, ref iExtension, ref sValue, ref sError));
			Assert.Equal("lblNoCompPrefix", sError);
		}

		private static long NewProduct(long i_lNext, long i_lEnd, string i_sItemRef96)
		{
			// Each product gets its own company with prefix '0614141'. Indicator digits 1, 2 and 3
			// are stored for pallet, case and each.
			long lCompanyId = NewCompany("0614141", "1", "9");
			return Db.Insert("insert into Product (CompanyId, ItemReferenceNum96, ItemReferenceNum64, PalletIndDigit, CaseIndDigit, EachIndDigit, SerialNumberNext, SerialNumberEnd) values (" +
				lCompanyId + ", '" + i_sItemRef96 + "', '12345', 1, 2, 3, " + i_lNext + ", " + i_lEnd + ")");
		}

		[Fact]
		public void AutoIncrementProduct_AllocatesSerialNumbers()
		{
			long lProductId = NewProduct(1000, 5000, "12345");
			// From a next of 1000, 25 serial numbers start at 1000 and leave 1025 stored. The
			// indicator digits and the 96-bit item reference come back on the result.
			ProductForCommision oProduct = Db.Persistence().AutoIncrementProduct(lProductId, "0614141", 25, "SGTIN96", true);
			Assert.True(oProduct.bRetValue);
			Assert.Equal("1000|1|2|3|12345", oProduct.o_value + "|" + oProduct.lPalletIndicatorDigit + "|" + oProduct.lCaseIndicatorDigit + "|" + oProduct.lEachIndicatorDigit + "|" + oProduct.sItemRef96);
			Assert.Equal(1025, Db.Long("select SerialNumberNext from Product where Id = " + lProductId));
		}

		[Fact]
		public void AutoIncrementProduct_RefusesPastTheRangeAndWrongItemReference()
		{
			long lProductId = NewProduct(4990, 5000, "12345");
			// 4990 plus 25 passes the end of 5000, so the error is set and the next value stays at
			// 4990.
			Assert.Equal("lblProdSerialExceed", Db.Persistence().AutoIncrementProduct(lProductId, "0614141", 25, "SGTIN96", false).o_error);
			Assert.Equal(4990, Db.Long("select SerialNumberNext from Product where Id = " + lProductId));
			// The four-digit item reference "1234" is refused beside the prefix "0614141" with the
			// lblItemReference key.
			ProductForCommision oProduct = Db.Persistence().AutoIncrementProduct(NewProduct(1, 9, "1234"), "0614141", 1, "SGTIN96", false);
			Assert.Equal("lblItemReference", oProduct.o_error);
			Assert.False(oProduct.bRetValue);
		}

		[Fact]
		public void UpdateEPCContainerId_TagsBackendPalletsSharingTheHostContainerId()
		{
			long lLineId, lProductId, lCompanyId;
			long lOrderId = NewOrder(out lLineId, out lProductId, out lCompanyId);
			long lOtherOrderId = NewOrder();
			// Both orders get a backend container with the same ContainerID, built from the first
			// order's id, so the host id is shared across orders.
			foreach (long lOrder in new long[] { lOrderId, lOtherOrderId })
				Db.Insert("insert into ContainerDetail (OrderID, OrderLineID, ContainerID, ContainerType, Status, FromBackend, IsParent) select OrderID, Id, 'HOST-" + lOrderId + "', 5, 5, 1, 0 from RFIDOrderLine where OrderID = " + lOrder);

			// With a container id of -1 the ContainerID decides: both containers get the EPC,
			// status 10 and the human-readable tag, as the count of 2 shows.
			Db.Persistence().UpdateEPCContainerId(5, lProductId, lCompanyId, lOrderId, lLineId, -1, new string[] { "3074257BF7194E4000001A85" }, new string[] { "urn:epc:tag:sgtin-96:0.0614141.812345.6789" });

			Assert.Equal("3074257BF7194E4000001A85|10|2", Db.Text("select max(EpcContainerId) || '|' || max(Status) || '|' || count(*) from ContainerDetail where ContainerID = 'HOST-" + lOrderId + "' and HumanReadableTag like 'urn:%'"));
			// The other order's line and header also move to status 10, although that order was
			// not the one passed in.
			Assert.Equal("10|10", Db.Text("select l.LineStatus || '|' || h.OrderStatus from RFIDOrderLine l join RFIDOrderHeader h on h.Id = l.OrderID where h.Id = " + lOtherOrderId));

			long lPalletId = Db.Long("select Id from ContainerDetail where OrderID = " + lOrderId);
			// Given a pallet id, the call writes the new EPC to that container.
			Db.Persistence().UpdateEPCContainerId(5, lProductId, lCompanyId, lOrderId, lLineId, lPalletId, new string[] { "3074257BF7194E4000001A86" }, new string[] { "urn:epc:tag:sgtin-96:0.0614141.812345.6790" });
			Assert.Equal("3074257BF7194E4000001A86", Db.Text("select EpcContainerId from ContainerDetail where Id = " + lPalletId));
		}

		[Fact]
		public void UpdateEPCTag_LeavesContainersNotFromTheBackendAlone()
		{
			long lOrderId = NewOrder(5, 5, 1);
			// The container 'C0' from NewOrder has FromBackend 0, so neither call, with either
			// flag set, writes an EpcContainerId.
			Db.Persistence().UpdateEPCTag(0, "TAG", "HUMAN", "C0", 5, false, false);
			Db.Persistence().UpdateEPCTag(0, "TAG", "HUMAN", "C0", 10, true, false);
			Assert.Equal(0, Db.Long("select count(EpcContainerId) from ContainerDetail where OrderID = " + lOrderId));
		}

		[Fact]
		public void StatusUpdates_OfOrderLinesAndEaches()
		{
			long lLineId, lProductId, lCompanyId;
			// One case at status 10 and two eaches at statuses 5 and 20. The line inserted next
			// has no containers and no product.
			long lOrderId = NewOrder(out lLineId, out lProductId, out lCompanyId, 10, 10, 1, 15, 5, 1, 15, 20, 1);
			long lIdleLineId = Db.Insert("insert into RFIDOrderLine (OrderID, LineStatus) values (" + lOrderId + ", 5)");
			Db.Persistence().UpdateOrderStatus(lOrderId, 15);
			Db.Persistence().UpdateOrderLineStatusBasedOnOrderId(lOrderId, 10);
			// Of the two eaches only the one at status 5 changes, so the count is 1 and the each
			// at 20 stays as it was.
			Assert.Equal(1, Db.Persistence().UpdateEachStatus(lLineId, 10));
			// The header took 15 and the line with containers took 10, while the line without
			// containers stayed at 5.
			Assert.Equal("15|10|5", Db.Text("select h.OrderStatus || '|' || l.LineStatus || '|' || i.LineStatus from RFIDOrderHeader h, RFIDOrderLine l, RFIDOrderLine i where h.Id = " + lOrderId + " and l.Id = " + lLineId + " and i.Id = " + lIdleLineId));
			Db.Persistence().UpdateOrderLineStatus(lIdleLineId, 15);
			Assert.Equal("10,10,20", Db.Text("select string_agg(Status::text, ',' order by Id) from ContainerDetail where OrderID = " + lOrderId));
			Assert.Equal(15, Db.Long("select LineStatus from RFIDOrderLine where Id = " + lIdleLineId));
		}
	}
}
