/*
 * Master-data tests for the plug-in. Each test creates rows through the plug-in's Add methods
 * using names from Unique, finds the new row's id with Id, then updates, fetches and deletes
 * through the plug-in and checks the tables with Db queries. This is the same partial class as the
 * synchronization tests, so m_oPlugin, Unique and the constructor serve both files. Attributes of
 * each kind go through CheckAttributes, which runs one add, fetch, update and delete sequence
 * against a parent row.
 */
using System;
using System.Data;
using com.solralio.scm.rfid.common;
using Xunit;
using Plugin = com.solralio.scm.rfid.data.CustomEpcDataAcessLayer.CustomEpcDataAcessLayer;

namespace BackEnd.Tests
{
	// The plug-in as GlobeRanger's host uses it: master data maintenance.
	public partial class CustomEpcDataAcessLayerTests
	{
		/// <summary>
		/// xUnit builds a new class instance for each test, so each test gets its own plug-in.
		/// </summary>
		private readonly Plugin m_oPlugin = new Plugin();

		public CustomEpcDataAcessLayerTests()
		{
			// This must run before any plug-in call; the connection settings come from Db.
			m_oPlugin.InitializeConnection(Db.Settings);
		}

		/// <summary>
		/// The result is the name, a dash and the first eight hex digits of a new Guid, for example
		/// "Co-" followed by eight digits, so runs against a shared database do not collide.
		/// </summary>
		private static string Unique(string i_sName) { return i_sName + "-" + Guid.NewGuid().ToString("N").Substring(0, 8); }
		/// <summary>
		/// max(Id) picks the newest row should a value repeat, and the result is narrowed to int.
		/// </summary>
		private static int Id(string i_sTable, string i_sColumn, string i_sValue) { return (int)Db.Long("select max(Id) from " + i_sTable + " where " + i_sColumn + " = '" + i_sValue + "'"); }

		private int NewCompany(string i_sPrefix = "0614141")
		{
			string sName = Unique("Company");
			// Null for the first two arguments adds the company without a prefix index; the
			// partition is 5.
			m_oPlugin.AddCompany(null, null, sName, "1 Main St", "Dallas", "TX", "75001", "US", 5, i_sPrefix);
			return Id("Company", "CompanyName", sName);
		}

		// Attributes as "id:key=value,..." in id order.
		private static string Attributes(DataSet i_oAttributes)
		{
			// Rows are taken in the order the fetch returns them, and column 0 is the attribute
			// id. An empty table gives "", for example, while two rows give
			// "1:color=red,2:size=L".
			string sAttributes = "";
			foreach (DataRow oRow in i_oAttributes.Tables[0].Rows)
				sAttributes += (sAttributes == "" ? "" : ",") + oRow[0] + ":" + oRow["AttributeKey"] + "=" + oRow["AttributeValue"];
			return sAttributes;
		}

		// Every kind of attribute is added, read, replaced and deleted the same way.
		private static void CheckAttributes(int i_iParentId, Action<int, string[][]> i_oAdd, Func<int, DataSet> i_oFetch, Action<int, string[][]> i_oUpdate, Action<int[]> i_oDelete)
		{
			// Two adds on a fresh parent yield ids 1, 2 and then 3, so the expected ids are
			// counted within the parent.
			i_oAdd(i_iParentId, new string[][] { new string[] { "color", "red" }, new string[] { "size", "L" } });
			i_oAdd(i_iParentId, new string[][] { new string[] { "weight", "2" } });
			Assert.Equal("1:color=red,2:size=L,3:weight=2", Attributes(i_oFetch(i_iParentId)));
			// Updating with two pairs leaves only those two, so "weight" disappears: the update
			// replaces the whole set.
			i_oUpdate(i_iParentId, new string[][] { new string[] { "color", "blue" }, new string[] { "size", "M" } });
			Assert.Equal("1:color=blue,2:size=M", Attributes(i_oFetch(i_iParentId)));
			// the attribute ids come first, the parent's id last
			i_oDelete(new int[] { 1, i_iParentId });
			Assert.Equal("2:size=M", Attributes(i_oFetch(i_iParentId)));
			// No parent has an id this high, so the fetch is empty.
			Assert.Equal("", Attributes(i_oFetch(i_iParentId + 100000)));
		}

		[Fact]
		public void SetUp_QueriesThroughTheInitializedConnection()
		{
			int iCompanyId = NewCompany();
			ListRequest oRequest = new ListRequest();
			// Columns are named as CompanyTO followed by the field.
			oRequest.m_sSelection = "CompanyTO.Id,CompanyTO.CompanyPrefix";
			// The filter XML matches CompanyTO.Id equal to the new id.
			oRequest.m_sFilterXml = "<c><n>CompanyTO.Id</n><op>eq</op><v>" + iCompanyId + "</v></c>";
			Assert.Equal("0614141", m_oPlugin.GetData(oRequest).Tables[0].Rows[0]["CompanyPrefix"]);
			Assert.Equal("US", m_oPlugin.GetDataBySql("select CountryName from Company where Id = " + iCompanyId).Tables[0].Rows[0][0]);
			oRequest.m_sSelection = "count(CompanyTO.Id),CompanyTO.Id";
			// With the count expression selected, GetCount reports the one matching company.
			Assert.Equal(1, m_oPlugin.GetCount(oRequest));
		}

		[Fact]
		public void Companies_AddUpdateFetchLookUpAndDelete()
		{
			string sName = Unique("Company");
			// Success messages start with " :" and errors with "ERROR:". The index is "0" followed
			// by a number from 9000 to 9998.
			Assert.Equal(" :Company is successfully added.", m_oPlugin.AddCompany("CompanyPrefixIndex", "0" + (9000 + new Random().Next(999)), sName, "1 Main St", "Dallas", "TX", "75001", "US", 5, "0614141"));
			int iId = Id("Company", "CompanyName", sName);
			Assert.Equal(" :Records have been updated successfully.", m_oPlugin.UpdateCompany(iId, null, null, sName, "2 Elm St", "Austin", "TX", "73301", "US", 6, "0614142"));
			string[] asCompany = m_oPlugin.FetchCompany(iId);
			// Fetch positions 2, 3, 4, 6, 7, 8 and 9 hold name, address, city, zip, partition,
			// prefix and country.
			Assert.Equal(sName + "|2 Elm St|Austin|73301|6|0614142|US", string.Join("|", asCompany[2], asCompany[3], asCompany[4], asCompany[6], asCompany[7], asCompany[8], asCompany[9]));
			Assert.Equal(iId, m_oPlugin.GetCompanyId(sName));
			Assert.Equal("0614142", m_oPlugin.GetCompanyPrefix(sName));
			Assert.Equal(6, m_oPlugin.FetchCompanyPartitionValue(iId));
			Assert.Contains(m_oPlugin.FetchComboCompany(), c => c[0] == iId.ToString() && c[1] == sName);

			// The attribute is added so that the delete must remove it as well, which the count
			// below confirms.
			m_oPlugin.AddCompanyAttributes(iId, new string[][] { new string[] { "duns", "1" } });
			m_oPlugin.DeleteCompany(iId);
			Assert.Equal(0, Db.Long("select count(*) from Company where Id = " + iId) + Db.Long("select count(*) from CompanyAttribute where CompanyId = " + iId));
			int iOther = NewCompany();
			// The array overload deletes the same way.
			m_oPlugin.DeleteCompany(new int[] { iOther });
			// An unknown name gives an id of 0.
			Assert.Equal(0, m_oPlugin.GetCompanyId(Unique("none")));
			Assert.Equal(0, Db.Long("select count(*) from Company where Id = " + iOther));
		}

		[Fact]
		public void Companies_KeepThePrefixIndexUniqueAndReportFailures()
		{
			// The index lies between 7000 and 7998.
			string sIndex = (7000 + new Random().Next(999)).ToString();
			Assert.Equal(" :Company is successfully added.", m_oPlugin.AddCompany("CompanyPrefixIndex", sIndex, Unique("A"), "", "", "", "", "", 5, "1"));
			Assert.Equal("ERROR:Company Prefix Index already present, give unique value.", m_oPlugin.AddCompany("CompanyPrefixIndex", sIndex, Unique("B"), "", "", "", "", "", 5, "1"));
			int iId = NewCompany();
			// Moving another company onto a used index is refused with its own message.
			Assert.Equal("ERROR:Company Prefix Index already present, It must be unique.", m_oPlugin.UpdateCompany(iId, "CompanyPrefixIndex", sIndex, "C", "", "", "", "", "", 5, "1"));
			int iOwner = (int)Db.Long("select Id from Company where CompanyPrefixIndex = " + sIndex);
			// The company that already holds the index may keep it.
			Assert.Equal(" :Records have been updated successfully.", m_oPlugin.UpdateCompany(iOwner, "CompanyPrefixIndex", sIndex, "D", "", "", "", "", "", 5, "1"));
			// An update with a null name is reported as not updated.
			Assert.Equal("ERROR:Records have not been updated successfully", m_oPlugin.UpdateCompany(iId, null, null, null, "", "", "", "", "", 5, "1"));
		}

		[Fact]
		public void CompanyAttributes_AddFetchUpdateDelete()
		{
			CheckAttributes(NewCompany(), m_oPlugin.AddCompanyAttributes, m_oPlugin.FetchCompanyAttributes, m_oPlugin.UpdateCompanyAttributes, m_oPlugin.DeleteCompanyAttributes);
		}

		[Fact]
		public void Products_AddUpdateFetchAndDelete()
		{
			int iCompanyId = NewCompany();
			string sCompany = Db.Text("select CompanyName from Company where Id = " + iCompanyId);
			string sCode = Unique("P");
			// The last two arguments are what GetItemReferenceNum returns for 96 and for 64 bits:
			// 64 gives 54321 here, and 96 gives 22222 after the update.
			m_oPlugin.AddProduct(iCompanyId, "Widget", sCode, "12345", "54321");
			int iId = Id("Product", "ProductCode", sCode);
			Assert.Equal("54321", m_oPlugin.GetItemReferenceNum(sCompany, sCode, 64));
			m_oPlugin.UpdateProduct(iId, iCompanyId, "Gadget", sCode, "22222", "33333");
			string[] asProduct = m_oPlugin.FetchProduct(iId);
			// Fetch positions 1 to 5 hold company id, code, name and the 96 and 64 references.
			Assert.Equal(iCompanyId + "|" + sCode + "|Gadget|22222|33333", string.Join("|", asProduct[1], asProduct[2], asProduct[3], asProduct[4], asProduct[5]));
			Assert.Equal("22222", m_oPlugin.GetItemReferenceNum(sCompany, sCode, 96));

			m_oPlugin.AddProductAttributes(iId, new string[][] { new string[] { "k", "v" } });
			// The product is deleted by id, and below a second one by company and code.
			m_oPlugin.DeleteProduct(new int[] { iId });
			m_oPlugin.AddProduct(iCompanyId, "Widget", sCode + "2", "1", "1");
			m_oPlugin.DeleteProduct(iCompanyId, sCode + "2");
			Assert.Equal(0, Db.Long("select count(*) from Product where CompanyId = " + iCompanyId) + Db.Long("select count(*) from ProductAttribute where ProductId = " + iId));
		}

		[Fact]
		public void ProductAttributes_AddFetchUpdateDelete()
		{
			int iCompanyId = NewCompany();
			string sCode = Unique("P");
			m_oPlugin.AddProduct(iCompanyId, "Widget", sCode, "1", "1");
			CheckAttributes(Id("Product", "ProductCode", sCode), m_oPlugin.AddProductAttributes, m_oPlugin.FetchProductAttributes, m_oPlugin.UpdateProductAttributes, m_oPlugin.DeleteProductAttributes);
		}

		private int NewAssetType(int i_iCompanyId)
		{
			string sName = Unique("Type");
			m_oPlugin.AddAssetType(i_iCompanyId, sName, "96", "64");
			return Id("AssetType", "AssetTypeName", sName);
		}

		[Fact]
		public void AssetTypes_AddUpdateFetchAndDeleteWithTheirAttributes()
		{
			int iCompanyId = NewCompany();
			int iId = NewAssetType(iCompanyId);
			m_oPlugin.UpdateAssetType(iId, iCompanyId, "Pallet jack", "196", "164");
			// Fetch order is id, company, name and then the two strings passed last.
			Assert.Equal(new string[] { iId.ToString(), iCompanyId.ToString(), "Pallet jack", "196", "164" }, m_oPlugin.FetchAssetType(iId));
			m_oPlugin.DeleteAssetType(new int[] { iId });
			Assert.Equal(0, Db.Long("select count(*) from AssetType where Id = " + iId));
		}

		[Fact]
		public void AssetTypeAttributes_AddFetchUpdateDelete()
		{
			CheckAttributes(NewAssetType(NewCompany()), m_oPlugin.AddAssetTypeAttributes, m_oPlugin.FetchAssetTypeAttributes, m_oPlugin.UpdateAssetTypeAttributes, m_oPlugin.DeleteAssetTypeAttributes);
		}

		private int NewAsset(out int o_iCompanyId, out int o_iTypeId)
		{
			o_iCompanyId = NewCompany();
			o_iTypeId = NewAssetType(o_iCompanyId);
			string sName = Unique("Asset");
			m_oPlugin.AddAsset(o_iCompanyId, o_iTypeId, sName, 96, 64);
			return Id("Asset", "AssetName", sName);
		}

		[Fact]
		public void Assets_AddUpdateFetchAndDeleteWithTheirAttributes()
		{
			int iCompanyId, iTypeId;
			int iId = NewAsset(out iCompanyId, out iTypeId);
			m_oPlugin.UpdateAsset(iId, iCompanyId, iTypeId, "Forklift", 196, 164);
			Assert.Equal(new string[] { iId.ToString(), iCompanyId.ToString(), iTypeId.ToString(), "Forklift", "196", "164" }, m_oPlugin.FetchAsset(iId));
			m_oPlugin.DeleteAsset(new int[] { iId });
			Assert.Equal(0, Db.Long("select count(*) from Asset where Id = " + iId));
		}

		[Fact]
		public void AssetAttributes_AddFetchUpdateDelete()
		{
			int iCompanyId, iTypeId;
			CheckAttributes(NewAsset(out iCompanyId, out iTypeId), m_oPlugin.AddAssetAttributes, m_oPlugin.FetchAssetAttributes, m_oPlugin.UpdateAssetAttributes, m_oPlugin.DeleteAssetAttributes);
		}

		private int NewLocationReferenceType(int i_iCompanyId)
		{
			string sName = Unique("Dock");
			m_oPlugin.AddLocationReferenceType(i_iCompanyId, sName, "Dock doors");
			return Id("LocationReferenceType", "LocationReferenceName", sName);
		}

		[Fact]
		public void LocationReferenceTypes_AddUpdateFetchAndDelete()
		{
			int iCompanyId = NewCompany();
			int iId = NewLocationReferenceType(iCompanyId);
			m_oPlugin.UpdateLocationReferenceType(iId, iCompanyId, "Gate", "Yard gates");
			Assert.Equal(new string[] { iId.ToString(), iCompanyId.ToString(), "Gate", "Yard gates" }, m_oPlugin.FetchLocationReferenceType(iId));
			m_oPlugin.DeleteLocationReferenceType(new int[] { iId });
			Assert.Equal(0, Db.Long("select count(*) from LocationReferenceType where Id = " + iId));
		}

		[Fact]
		public void LocationReferenceTypeAttributes_AddFetchUpdateDelete()
		{
			int iId = NewLocationReferenceType(NewCompany());
			CheckAttributes(iId, m_oPlugin.AddLocationReferenceTypeAttributes, m_oPlugin.FetchLocationReferenceTypeAttributes, m_oPlugin.UpdateLocationReferenceTypeAttributes, m_oPlugin.DeleteLocationReferenceTypeAttributes);
			Assert.Equal(0, Db.Long("select count(*) from AssetTypeAttribute where AssetTypeId = " + iId));
		}

		private int NewLocationReference(out int o_iCompanyId, out int o_iTypeId)
		{
			o_iCompanyId = NewCompany();
			o_iTypeId = NewLocationReferenceType(o_iCompanyId);
			string sName = Unique("Door");
			m_oPlugin.AddLocationReference(o_iCompanyId, o_iTypeId, sName, "2024-04-01", "96", "64");
			return Id("LocationReference", "LocationReferenceName", sName);
		}

		[Fact]
		public void LocationReferences_AddUpdateFetchAndDelete()
		{
			int iCompanyId, iTypeId;
			int iId = NewLocationReference(out iCompanyId, out iTypeId);
			// Position 4 holds the date as DateTime.ToString gives it, so the expected text
			// follows the current culture.
			Assert.Equal(new DateTime(2024, 4, 1).ToString(), m_oPlugin.FetchLocationReference(iId)[4]);
			m_oPlugin.UpdateLocationReference(iId, iCompanyId, iTypeId, "Door 7", "2024-05-01", "196", "164");
			// Unlike the asset fetch, the company id comes before the location's own id.
			Assert.Equal(new string[] { iCompanyId.ToString(), iId.ToString(), iTypeId.ToString(), "Door 7", new DateTime(2024, 5, 1).ToString(), "196", "164" }, m_oPlugin.FetchLocationReference(iId));
			m_oPlugin.DeleteLocationReference(new int[] { iId });
			Assert.Equal(0, Db.Long("select count(*) from LocationReference where Id = " + iId));
		}

		[Fact]
		public void LocationReferenceAttributes_AddFetchUpdateDelete()
		{
			int iCompanyId, iTypeId;
			int iId = NewLocationReference(out iCompanyId, out iTypeId);
			CheckAttributes(iId, m_oPlugin.AddLocationReferenceAttributes, m_oPlugin.FetchLocationReferenceAttributes, m_oPlugin.UpdateLocationReferenceAttributes, m_oPlugin.DeleteLocationReferenceAttributes);
			Assert.Equal(0, Db.Long("select count(*) from AssetTypeAttribute where AssetTypeId = " + iId));
		}

		private int NewContainerType(int i_iCompanyId)
		{
			string sName = Unique("Tote");
			m_oPlugin.AddContainerType(i_iCompanyId, sName, "Blue tote");
			return Id("ContainerType", "ContainerTypeName", sName);
		}

		[Fact]
		public void ContainerTypes_AddUpdateFetchAndDeleteWithTheirAttributes()
		{
			int iCompanyId = NewCompany();
			int iId = NewContainerType(iCompanyId);
			m_oPlugin.UpdateContainerType(iId, iCompanyId, "Crate", "Wooden crate");
			Assert.Equal(new string[] { iId.ToString(), iCompanyId.ToString(), "Crate", "Wooden crate" }, m_oPlugin.FetchContainerType(iId));
			m_oPlugin.AddContainerTypeAttributes(iId, new string[][] { new string[] { "k", "v" } });
			m_oPlugin.DeleteContainerType(new int[] { iId });
			Assert.Equal(0, Db.Long("select count(*) from ContainerType where Id = " + iId) + Db.Long("select count(*) from ContainerTypeAttribute where ContainerTypeId = " + iId));
		}

		[Fact]
		public void ContainerTypeAttributes_AddFetchUpdateDelete()
		{
			CheckAttributes(NewContainerType(NewCompany()), m_oPlugin.AddContainerTypeAttributes, m_oPlugin.FetchContainerTypeAttributes, m_oPlugin.UpdateContainerTypeAttributes, m_oPlugin.DeleteContainerTypeAttributes);
		}

		private int NewContainer(out int o_iCompanyId, out int o_iTypeId)
		{
			o_iCompanyId = NewCompany();
			o_iTypeId = NewContainerType(o_iCompanyId);
			string sName = Unique("Bin");
			m_oPlugin.AddContainer(o_iCompanyId, o_iTypeId, sName, "96", "64");
			return Id("Container", "ContainerName", sName);
		}

		[Fact]
		public void Containers_AddUpdateFetchAndDeleteWithTheirAttributes()
		{
			int iCompanyId, iTypeId;
			int iId = NewContainer(out iCompanyId, out iTypeId);
			m_oPlugin.UpdateContainer(iId, iCompanyId, iTypeId, "Bin 9", "196", "164");
			Assert.Equal(new string[] { iCompanyId.ToString(), iId.ToString(), iTypeId.ToString(), "Bin 9", "196", "164" }, m_oPlugin.FetchContainer(iId));
			// Empty strings for the two number fields still let the name change.
			m_oPlugin.UpdateContainer(iId, iCompanyId, iTypeId, "Bin 10", "", "");
			Assert.Equal("Bin 10", m_oPlugin.FetchContainer(iId)[3]);
			m_oPlugin.AddContainerAttributes(iId, new string[][] { new string[] { "k", "v" } });
			m_oPlugin.DeleteContainer(new int[] { iId });
			Assert.Equal(0, Db.Long("select count(*) from Container where Id = " + iId) + Db.Long("select count(*) from ContainerAttribute where ContainerId = " + iId));
		}

		[Fact]
		public void ContainerAttributes_AddFetchUpdateDelete()
		{
			int iCompanyId, iTypeId;
			CheckAttributes(NewContainer(out iCompanyId, out iTypeId), m_oPlugin.AddContainerAttributes, m_oPlugin.FetchContainerAttributes, m_oPlugin.UpdateContainerAttributes, m_oPlugin.DeleteContainerAttributes);
		}

		[Fact]
		public void Printers_AddUpdateAndDelete()
		{
			string sName = Unique("Zebra");
			m_oPlugin.AddPrinter(sName, "Label printer", @"\\host\zebra");
			int iId = Id("Printer", "PrinterName", sName);
			m_oPlugin.UpdatePrinter(iId, sName, "Dock printer", @"\\host\zebra2");
			// The verbatim string keeps single backslashes, which the escaped C# literal here
			// matches.
			Assert.Equal("Dock printer|\\\\host\\zebra2", Db.Text("select Description || '|' || ShareLocation from Printer where Id = " + iId));
			m_oPlugin.DeletePrinter(new int[] { iId });
			Assert.Equal(0, Db.Long("select count(*) from Printer where Id = " + iId));
		}

		[Fact]
		public void RFIDReaders_AddUpdateFetchAndDelete()
		{
			string sName = Unique("Reader");
			m_oPlugin.AddRFIDReader(sName, "Dock door", false, "Shipping", "Door 1", 3);
			int iId = Id("RFIDReader", "ReaderName", sName);
			m_oPlugin.UpdateRFIDReader(iId, sName, "Dock door 2", true, "Receiving", "Door 2", 4);
			// The reader's bool is read back as "1".
			Assert.Equal(new string[] { iId.ToString(), sName, "Dock door 2", "1", "Receiving", "Door 2", "4" }, m_oPlugin.FetchRFIDReader(iId));
			m_oPlugin.DeleteRFIDReader(new int[] { iId });
			Assert.Equal(0, Db.Long("select count(*) from RFIDReader where Id = " + iId));
		}

		[Fact]
		public void RFIDRead_LogsTheTagReadAndLeavesEmptyFieldsNull()
		{
			string sTag = Unique("3074");
			// The empty fourth argument is stored as null, which the trailing "true" for
			// SSCCFirstDigit checks.
			m_oPlugin.AddRFIDRead(sTag, "Ship", "1", "", 1, "0614141", "5", "6789", "48", "3", "812345", "Reader 1", "urn:epc:tag:sgtin-96:3.0614141.812345.6789");
			Assert.Equal("Ship|1|0614141|5|6789|48|3|812345|Reader 1|urn:epc:tag:sgtin-96:3.0614141.812345.6789|true",
				Db.Text("select ActivityType || '|' || IndicatorDigit || '|' || EPCManagerNumber || '|' || PartitionNumber || '|' || SerialNumber || '|' || HeaderNumber || '|' || FilterValue || '|' || " +
					"ItemReference || '|' || ReaderName || '|' || HumanReadableTag || '|' || (SSCCFirstDigit is null) from RFIDRead where EPCTag = '" + sTag + "'"));
		}

		[Fact]
		public void BackendInstances_AddWithTheBackendsParametersUpdateAndDelete()
		{
			int iBackendId = 1000 + new Random().Next(100000);
			// Backend iBackendId gets the parameters host and user, and backend iBackendId + 1
			// gets queue.
			Db.Scalar("insert into BackendParam (BackendId, ParamName) values (" + iBackendId + ", 'host'), (" + iBackendId + ", 'user'), (" + (iBackendId + 1) + ", 'queue')");
			string sName = Unique("ERP");
			// Adding the instance copies its backend's parameter names with empty values.
			m_oPlugin.AddBackendInstance(iBackendId, sName, 1, 30);
			int iId = Id("BackendInstance", "InstanceName", sName);
			m_oPlugin.UpdateBackendInstParam(iId, "host", "erp.local");
			// Only host has a value, so user reads as empty through coalesce.
			Assert.Equal("host=erp.local,user=", Db.Text("select string_agg(ParamName || '=' || coalesce(ParamValue, ''), ',' order by ParamName) from BackendInstParam where InstanceId = " + iId));

			// Switching to the other backend replaces the parameter set with queue alone, and host
			// type and order type become 2 and 40.
			m_oPlugin.UpdateBackendInstance(iId, iBackendId + 1, 2, 40, true);
			Assert.Equal("queue=|2|40", Db.Text("select string_agg(p.ParamName || '=' || coalesce(p.ParamValue, ''), ',') || '|' || max(i.HostType) || '|' || max(i.OrderType) from BackendInstance i join BackendInstParam p on p.InstanceId = i.Id where i.Id = " + iId));
			m_oPlugin.DeleteBackendInstance(new int[] { iId });
			// Deleting the instance removes its parameters too.
			Assert.Equal(0, Db.Long("select count(*) from BackendInstance where Id = " + iId) + Db.Long("select count(*) from BackendInstParam where InstanceId = " + iId));
		}

		[Fact]
		public void SerialCounters_OfProductsAndCompanies()
		{
			int iCompanyId = NewCompany();
			string sCode = Unique("P");
			m_oPlugin.AddProduct(iCompanyId, "Widget", sCode, "1", "1");
			int iProductId = Id("Product", "ProductCode", sCode);
			// The product's next serial number and the company's next serial reference are set
			// directly and read back together through the join.
			m_oPlugin.UpdateProductSerialNumber(iProductId, 4711);
			m_oPlugin.UpdateCompanySerialReference(iCompanyId, "000000815");
			Assert.Equal("4711|000000815", Db.Text("select p.SerialNumberNext || '|' || c.SerialReferenceNext from Product p join Company c on c.Id = p.CompanyId where p.Id = " + iProductId));
		}
	}
}
