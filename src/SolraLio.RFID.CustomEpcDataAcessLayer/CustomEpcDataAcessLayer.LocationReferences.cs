/*
 * Implements the location-reference, asset-type, container, company and product operations of the
 * data access layer on top of RDBMSPersistence. Reads build a ListRequest whose filter is an XML
 * condition string and whose selection names TO properties. They then copy the first returned row
 * into a string array or a single value, or hand back the DataSet. Writes fill a transfer object
 * with values plus the current user and time and pass it to Create or Update. Deletes collect one
 * Hashtable of column conditions per row for Delete, and attribute updates delete all of an
 * owner's attributes before adding the new set.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using com.solralio.scm.rfid.common;
using com.solralio.scm.rfid.to;
using Globeranger.ExpansionPacks.EPC.Data;
using com.solralio.scm.rfid.persistence;
using com.solralio.scm.rfid.persistence.rdbmspersistence;

namespace com.solralio.scm.rfid.data.CustomEpcDataAcessLayer
{
	/// <summary>
	/// Summary description for CustomEpcDataAcessLayer.
	/// </summary>
	public partial class CustomEpcDataAcessLayer : ICustomEpcDataAccessLayer, IDataAccessLayer, IDisposable, ISerialNumberAccessLayer
	{
		#region "Start IDataAccessLayer Members"

		public DataSet SearchLocationReference(string searchCriteria,string searchValue) 
		{
			return null;
		}
	
		DataSet IDataAccessLayer.SearchLocationReference()
		{
			return null;
		}
	
		public DataSet SearchContainer(string searchCriteria, string searchValue)        
		{
			return null;
		}

		DataSet IDataAccessLayer.SearchContainer()
		{
			return null;
		}

		/// <summary>
		/// Looks up one location reference by id and returns seven strings, or null when no row
		/// matches. The array order differs from the selection: index 0 is CompanyId and index 1 is
		/// Id, followed by the type id, name, effective date and the 96- and 64-bit numbers. DBNull
		/// columns come back as empty strings through ToString.
		/// </summary>
		public string[] FetchLocationReference(int referenceId) 
		{
			DataSet ds = null;
			DataRow dr = null;
			string[] referenceInfo = null;

			try
			{                   
				ListRequest request = new ListRequest();   
				request.m_sOrderBy = null;
				request.m_sPageCount = null;
				// The int id is concatenated into the XML condition, so id 12 yields an eq test on
				// LocationReferenceTO.Id with value 12.
				request.m_sFilterXml = "<c><n>LocationReferenceTO.Id</n><op>eq</op><v>" + referenceId + "</v></c>";
				request.m_sSelection = "LocationReferenceTO.Id," +
					"LocationReferenceTO.CompanyId," +
					"LocationReferenceTO.LocationReferenceTypeId," +
					"LocationReferenceTO.LocationReferenceName, " +
					"LocationReferenceTO.EffectiveDate," +
					"LocationReferenceTO.LocationReferenceNum96," +
					"LocationReferenceTO.LocationReferenceNum64";
				// Each method creates its own RDBMSPersistence, so no persistence instance is
				// shared between method calls here.
				RDBMSPersistence rdbmsPers = new RDBMSPersistence();
				ds = rdbmsPers.GetList(request);
				// Only the first row is read; an empty table leaves dr null, which makes the
				// method return null.
				if(ds.Tables[0].Rows.Count > 0)
					dr = ds.Tables[0].Rows[0];
				if(dr != null)
				{
					referenceInfo = new string[7];   
					referenceInfo[0]= dr["CompanyId"].ToString();
					referenceInfo[1]= dr["Id"].ToString();
					referenceInfo[2]= dr["LocationReferenceTypeId"].ToString();
					referenceInfo[3]= dr["LocationReferenceName"].ToString();
					referenceInfo[4]= dr["EffectiveDate"].ToString();
					referenceInfo[5]= dr["LocationReferenceNum96"].ToString();
					referenceInfo[6]= dr["LocationReferenceNum64"].ToString();
				}
				return referenceInfo;                                              
			}
			catch
			{
				// Rethrows with the original stack trace, so callers receive the persistence
				// layer's exception unchanged; the other catch blocks in this file behave the same
				// way.
				throw;
			}
		}
	
		string[] IDataAccessLayer.FetchLocationReference(string companyName,string locationReferenceNum,int encodingBitLength)
		{
			return null;
		}

		public string[][] FetchComboLocationReferenceType(int companyId) 
		{
			return null;
		}

		string[][] IDataAccessLayer.FetchComboLocationReferenceType()
		{
			return null;
		}
	
		/// <summary>
		/// Builds one single-key Hashtable per id, so ids {3, 8} become two conditions on
		/// LocationReferenceTypeTO.Id passed together to Delete; an empty array sends an empty
		/// list, and a null array throws before the try.
		/// </summary>
		public void DeleteLocationReferenceType(int[] locationReferenceTypeId)
		{
			ArrayList filterXml = new ArrayList();
			for(int i=0;i<locationReferenceTypeId.Length;i++)
			{
				Hashtable ht = new Hashtable(); 
				ht.Add("LocationReferenceTypeTO.Id",locationReferenceTypeId[i]);
				filterXml.Add(ht);
			}
			try
			{
				RDBMSPersistence rdbmsPers = new RDBMSPersistence();  
				rdbmsPers.Delete("LocationReferenceTypeTO",filterXml);   
			}
			catch
			{
				throw;
			}
		}
	
		/// <summary>
		/// Returns the raw DataSet holding the attribute rows of the asset type, ordered by
		/// AssetTypeAttrId, with the id, owner id, key and value columns in table 0.
		/// </summary>
		public DataSet FetchAssetTypeAttributes(int assetTypeId)
		{
			try
			{   
				ListRequest request = new ListRequest();    
				request.m_sOrderBy = "AssetTypeAttributeTO.AssetTypeAttrId";
				request.m_sPageCount = null;
				request.m_sFilterXml = "<c><n>AssetTypeAttributeTO.AssetTypeId</n><op>eq</op><v>" + assetTypeId + "</v></c>";
				request.m_sSelection = "AssetTypeAttributeTO.AssetTypeAttrId," +
					"AssetTypeAttributeTO.AssetTypeId," +
					"AssetTypeAttributeTO.AttributeKey," +
					"AssetTypeAttributeTO.AttributeValue";
				RDBMSPersistence rdbmsPers = new RDBMSPersistence();
				DataSet ds =  rdbmsPers.GetList(request);                           
				return ds;
			}
			catch
			{
				throw;
			}
		}

		string[] IDataAccessLayer.FetchAssetTypeAttributes(string companyName,string assetType,int encodingBitLength)
		{
			return null;
		}

		public string[] FetchAssetTypeAttributesGiai(string companyName, long individualAssetReference,int encodingBitLength)
		{
			return null;
		}

		public string[] FetchAssetTypeAttributesGiai(string companyName, string individualAssetReference, int encodingBitLength)
		{
			return null;
		}

		/// <summary>
		/// Overwrites the asset type row identified by assetTypeId and stamps the edit date and
		/// user. The 96- and 64-bit values arrive as strings and are parsed with Convert.ToInt64:
		/// null parses to 0, while non-numeric text or a value outside the Int64 range throws
		/// before Update is called.
		/// </summary>
		public void UpdateAssetType(int assetTypeId, int companyId, string assetTypeName, string assetType96, string assetType64)
		{
			try
			{
				AssetTypeTO assetTypeTO = new AssetTypeTO();
				assetTypeTO.SetId(assetTypeId);
				assetTypeTO.SetCompanyId(companyId);
				assetTypeTO.SetAssetTypeName(assetTypeName);
				assetTypeTO.SetAssetType64(Convert.ToInt64(assetType64));
				assetTypeTO.SetAssetType96(Convert.ToInt64(assetType96));
				assetTypeTO.SetEditDate(DateTime.Now);
				assetTypeTO.SetEditWho(GetCurrentLoggedOnUser());
				RDBMSPersistence rdbmsPers = new RDBMSPersistence(); 
				rdbmsPers.Update(assetTypeTO);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Returns the CompanyPrefix of the first company whose name matches, or an empty string
		/// when none does.
		/// </summary>
		public string GetCompanyPrefix(string companyName)
		{
			DataSet ds = null;
			ListRequest request = new ListRequest();
			try
			{                  
				// SecurityElement.Escape replaces XML special characters such as < and & in the
				// name, so the name stays a single text value inside the filter markup.
				request.m_sFilterXml = "<c><n>CompanyTO.CompanyName</n><op>eq</op><v>" + System.Security.SecurityElement.Escape(companyName) + "</v></c>";		
				request.m_sSelection = "CompanyTO.CompanyPrefix";	
				RDBMSPersistence rdbmsPers = new RDBMSPersistence(); 
				ds = rdbmsPers.GetList(request);

				string companyPrefix = "";
				if(ds.Tables[0].Rows.Count > 0)
					companyPrefix =  ds.Tables[0].Rows[0]["CompanyPrefix"].ToString();
				return companyPrefix;
			}
			catch
			{
				throw;
			}
		}
	
		/// <summary>
		/// Inserts one AssetTypeAttributeTO per row of assetTypeAttributes, where each row holds a
		/// key at [0] and a value at [1]. A row with fewer than two entries throws
		/// IndexOutOfRangeException after the earlier rows have been passed to Create.
		/// </summary>
		public void AddAssetTypeAttributes(int assetTypeId, string[][] assetTypeAttributes)
		{
			AssetTypeAttributeTO assetTypeAttributeTO; 
			RDBMSPersistence rdbmsPers = new RDBMSPersistence(); 
			// The first id is the value GetMaxAttributesId returns for this asset type plus one,
			// so a result of 3 gives ids 4, 5 and 6 for three rows.
			long iAssetTypeAttributeId = GetMaxAttributesId(assetTypeId,"AssetTypeAttributeTO.AssetTypeAttrId","AssetTypeAttributeTO.AssetTypeId");
			iAssetTypeAttributeId = iAssetTypeAttributeId + 1;
			try
			{     
				// An empty array skips the loop and creates nothing; a null array throws
				// NullReferenceException here.
				if(assetTypeAttributes.Length > 0)
				{         
					string[] assetTypeAttribute = null;
					for(int row=0;row<assetTypeAttributes.Length;row++)
					{ 
						assetTypeAttributeTO = new AssetTypeAttributeTO();
						assetTypeAttribute =  assetTypeAttributes[row];                                            
						// Post-increment hands this row the current id and advances the counter
						// for the next row.
						assetTypeAttributeTO.SetAssetTypeAttrId(iAssetTypeAttributeId++);
						assetTypeAttributeTO.SetAssetTypeId(assetTypeId);
						assetTypeAttributeTO.SetAttributeKey(assetTypeAttribute[0]);
						assetTypeAttributeTO.SetAttributeValue(assetTypeAttribute[1]);
						assetTypeAttributeTO.SetAddWho(GetCurrentLoggedOnUser());
						assetTypeAttributeTO.SetAddDate(DateTime.Now);               
						rdbmsPers.Create(assetTypeAttributeTO);  
					}
				}
			}
			catch
			{
				throw;
			}
		}
	
		/// <summary>
		/// The last array element is not an attribute id but the owning container id. For {5, 7,
		/// 42} the method deletes attributes 5 and 7 of container 42. A one-element array passes an
		/// empty list to Delete, and an empty array throws IndexOutOfRangeException before the try.
		/// </summary>
		public void DeleteContainerAttributes(int[] containerAttributesId)
		{
			long containerId = Convert.ToInt64(containerAttributesId[containerAttributesId.Length-1]);
			ArrayList filterXml = new ArrayList(); 
			try
			{ 
				// Stops at Length-1 so the trailing container id is not treated as an attribute
				// id.
				for(int i=0;i<containerAttributesId.Length-1;i++)
				{
					Hashtable ht = new Hashtable(); 
					// Each Hashtable carries two keys, the container id and one attribute id, as
					// the filter for one row.
					ht.Add("ContainerAttributeTO.ContainerId",containerId);
					ht.Add("ContainerAttributeTO.ContAttrId",Convert.ToInt64(containerAttributesId[i]));
					filterXml.Add(ht);
				}
				RDBMSPersistence rdbmsPers = new RDBMSPersistence(); 
				rdbmsPers.Delete("ContainerAttributeTO",filterXml);       
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Returns the company's PartitionValue, or 0 when no company has that id or the column is
		/// DBNull.
		/// </summary>
		public int FetchCompanyPartitionValue(int companyId)
		{
			DataSet ds = null;
			ListRequest request = new ListRequest();

			try
			{

				request.m_sFilterXml = "<c><n>CompanyTO.Id</n><op>eq</op><v>" + companyId + "</v></c>";				
				request.m_sSelection = "CompanyTO.PartitionValue";
				request.m_sPageCount = null;
				request.m_sOrderBy = null;
				RDBMSPersistence rdbmsPers = new RDBMSPersistence(); 
				ds = rdbmsPers.GetList(request);
	
				int partitionValue=0;	
				// Column 0 is the only selected column, PartitionValue, so this tests that value
				// for DBNull; the short-circuit && keeps Rows[0] from being read when the table is
				// empty.
				if(ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0]!=System.DBNull.Value)
				{
					// The value goes through ToString before parsing, so a non-integer value
					// throws FormatException, which the catch rethrows.
					partitionValue = Convert.ToInt32(ds.Tables[0].Rows[0]["PartitionValue"].ToString());
				}
				return partitionValue;                                              
			}
			catch
			{
				throw;
			}

		}

		/// <summary>
		/// Returns Id, CompanyId, LocationReferenceName and LocationReferenceDesc of one location
		/// reference type in that order, or null when the id matches no row.
		/// </summary>
		public string[] FetchLocationReferenceType(int locationReferenceTypeId) 
		{
			DataSet ds = null;
			DataRow dr = null;
			string[] locationReferenceTypeInfo = null;

			try
			{                   
				ListRequest request = new ListRequest();   
				request.m_sOrderBy = null;
				request.m_sPageCount = null;
				request.m_sFilterXml = "<c><n>LocationReferenceTypeTO.Id</n><op>eq</op><v>" + locationReferenceTypeId + "</v></c>";
				request.m_sSelection = "LocationReferenceTypeTO.Id,"+
					"LocationReferenceTypeTO.CompanyId,"+
					"LocationReferenceTypeTO.LocationReferenceName,"+
					"LocationReferenceTypeTO.LocationReferenceDesc";

				RDBMSPersistence rdbmsPers = new RDBMSPersistence();
				ds = rdbmsPers.GetList(request);
				if(ds.Tables[0].Rows.Count > 0)
					dr = ds.Tables[0].Rows[0];
				if(dr != null)
				{
					locationReferenceTypeInfo = new string[4];   
					locationReferenceTypeInfo[0]= dr["Id"].ToString();
					locationReferenceTypeInfo[1]= dr["CompanyId"].ToString();
					locationReferenceTypeInfo[2]= dr["LocationReferenceName"].ToString();
					locationReferenceTypeInfo[3]= dr["LocationReferenceDesc"].ToString();
				}
				return locationReferenceTypeInfo;                                              
			}
			catch
			{
				throw;
			}
		}
	
		string[] IDataAccessLayer.FetchLocationReferenceType(string companyName,string locationReferenceNum,int encodingBitLength)
		{
			return null;
		}

		/// <summary>
		/// Has the same shape as FetchAssetTypeAttributes but for an individual asset: it returns
		/// all AssetAttributeTO rows of assetId ordered by AssetAttrId, as the DataSet itself.
		/// </summary>
		public DataSet FetchAssetAttributes(int assetId)
		{
			try
			{   
				ListRequest request = new ListRequest();    
				request.m_sOrderBy = "AssetAttributeTO.AssetAttrId";
				request.m_sPageCount = null;
				request.m_sFilterXml = "<c><n>AssetAttributeTO.AssetId</n><op>eq</op><v>" + assetId + "</v></c>";
				request.m_sSelection = "AssetAttributeTO.AssetAttrId," +
					"AssetAttributeTO.AssetId," +
					"AssetAttributeTO.AttributeKey," +
					"AssetAttributeTO.AttributeValue";
				RDBMSPersistence rdbmsPers = new RDBMSPersistence();
				DataSet ds =  rdbmsPers.GetList(request);                           
				return ds;
			}
			catch
			{
				throw;
			}
		}

		string[] IDataAccessLayer.FetchAssetAttributes(string companyName,long individualAssetReference,int encodingBitLength)
		{
			return null;
		}
	
		/// <summary>
		/// Replaces the container's attribute set: DeleteAttributes removes the rows whose
		/// ContainerId equals containerId, then AddContainerAttributes inserts the new rows. The
		/// order matters, since deleting after adding would also remove the new rows.
		/// </summary>
		public void UpdateContainerAttributes(int containerId, string[][] containerAttributes)
		{
			try
			{ 
				DeleteAttributes(containerId,"ContainerAttributeTO.ContainerId");  
				AddContainerAttributes(containerId,containerAttributes); 
			}
			catch
			{
				throw;
			}                                              
		}
	
		/// <summary>
		/// Deletes each listed container together with its attribute rows. For ids {4, 9} it builds
		/// two ContainerAttributeTO conditions on ContainerId and two ContainerTO conditions on Id.
		/// </summary>
		public void DeleteContainer(int[] containerId)
		{     
			ArrayList filterXml = new ArrayList();  
			ArrayList filterXmlAttributes = new ArrayList();  
			
			for(int i=0;i<containerId.Length;i++)
			{
				Hashtable ht = new Hashtable(); 
				Hashtable htAttributes = new Hashtable(); 
				ht.Add("ContainerTO.Id",containerId[i]);
				htAttributes.Add("ContainerAttributeTO.ContainerId",containerId[i]);
				filterXml.Add(ht);
				filterXmlAttributes.Add(htAttributes);        
			}
			try
			{
				RDBMSPersistence rdbmsPers = new RDBMSPersistence();  
				// Attribute rows, which refer to the container by ContainerId, are deleted before
				// the container rows.
				rdbmsPers.Delete("ContainerAttributeTO",filterXmlAttributes);       
				rdbmsPers.Delete("ContainerTO",filterXml);       
			}
			catch
			{
				throw;
			}
		}
	
		/// <summary>
		/// Uses the same delete-then-add replacement as UpdateContainerAttributes, keyed on
		/// CompanyAttributeTO.CompanyId.
		/// </summary>
		public void UpdateCompanyAttributes(int companyId, string[][] companyAttributes)
		{
			try
			{ 
				DeleteAttributes(companyId,"CompanyAttributeTO.CompanyId");  
				AddCompanyAttributes(companyId,companyAttributes); 
			}
			catch
			{
				throw;
			}                                              
		}
      
		/// <summary>
		/// Uses the same delete-then-add replacement, keyed on AssetAttributeTO.AssetId.
		/// </summary>
		public void UpdateAssetAttributes(int assetId, string[][] assetAttributes)
		{
			try
			{ 
				DeleteAttributes(assetId,"AssetAttributeTO.AssetId");  
				AddAssetAttributes(assetId,assetAttributes); 
			}
			catch
			{
				throw;
			} 
		}

		public DataSet SearchAsset(string searchCriteria, string searchValue)
		{
			return null;		
		}
	
		DataSet IDataAccessLayer.SearchAsset()
		{
			return null;
		}

		public string[][] FetchComboLocationReference(int locationReferenceTypeId)
		{
			return null;
		}
		
		string[][] IDataAccessLayer.FetchComboLocationReference()
		{
			return null;
		}

		public string[] FetchLocationReferences(int companyId)
		{
			return null;		
		}

		string[] IDataAccessLayer.FetchLocationReferences()
		{
			return null;
		}
    
		public void ImportFile(string filePath, string logFilePath)
		{     
		}
    
		public void ImportFile(byte[] data, string logFilePath)
		{   		
		}

		public string IndividualAssetReference(string companyName,string assetName,int encodingBitLength)
		{
			return null;
		}
	
		public void UpdateAsset( int assetId,int companyId,int assetTypeId,string assetName,string individualAssetReference96,string individualAssetReference64)	{		
		}
     
		public string UpdateCompany(int companyId, int companyPrefixIndex, string cageCode, string companyName, string primaryAddress, string primaryCity, string primaryState, string postalCode, string countryName, string companyPrefix)
		{
			return null;
		}
	
		public string UpdateCompany(int companyId, string companyPrefixIndex, string cageCode, string companyName,string primaryAddress, string primaryCity, string primaryState,string postalCode, string countryName, string companyPrefix)
		{
			return null;
		}
    
		/// <summary>
		/// Mirrors AddAssetTypeAttributes for location reference types. Ids start one above the
		/// value GetMaxAttributesId returns for this type and rise by one per row, and each row
		/// supplies the key at [0] and the value at [1].
		/// </summary>
		public void AddLocationReferenceTypeAttributes(int locationReferenceTypeId, string[][] locationReferenceTypeAttributes)
		{
			LocReferenceTypeAttributeTO locReferenceTypeAttributeTO; 
			RDBMSPersistence rdbmsPers = new RDBMSPersistence(); 
			long locRefTypeAttrId = GetMaxAttributesId(locationReferenceTypeId,"LocReferenceTypeAttributeTO.LocRefTypeAttrId","LocReferenceTypeAttributeTO.LocRefTypeId");
			locRefTypeAttrId = locRefTypeAttrId + 1;
			try
			{     
				if(locationReferenceTypeAttributes.Length > 0)
				{         
					string[] locationReferenceTypeAttribute = null;
					for(int row=0;row<locationReferenceTypeAttributes.Length;row++)
					{ 
						locReferenceTypeAttributeTO = new LocReferenceTypeAttributeTO();
						locationReferenceTypeAttribute =  locationReferenceTypeAttributes[row]; 
						locReferenceTypeAttributeTO.SetLocRefTypeAttrId(locRefTypeAttrId++);   
						locReferenceTypeAttributeTO.SetLocRefTypeId(locationReferenceTypeId);       
						locReferenceTypeAttributeTO.SetAttributeKey(locationReferenceTypeAttribute[0]);
						locReferenceTypeAttributeTO.SetAttributeValue(locationReferenceTypeAttribute[1]);
						locReferenceTypeAttributeTO.SetAddWho(GetCurrentLoggedOnUser());
						locReferenceTypeAttributeTO.SetAddDate(System.DateTime.Now);              
						rdbmsPers.Create(locReferenceTypeAttributeTO);  
					}
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// This method deletes Location Reference.
		/// </summary>
		public void DeleteLocationReference(int[] referenceId)
		{
			// Builds one single-key Hashtable per id on LocationReferenceTO.Id; an empty array
			// sends an empty list to Delete.
			ArrayList filterXml = new ArrayList();  			
			for(int i=0;i<referenceId.Length;i++)
			{
				Hashtable htLocationReferenceIds = new Hashtable(); 			
				htLocationReferenceIds.Add("LocationReferenceTO.Id",referenceId[i]);			
				filterXml.Add(htLocationReferenceIds);        
			}
			try
			{
				RDBMSPersistence rdbmsPers = new RDBMSPersistence();  
				rdbmsPers.Delete("LocationReferenceTO",filterXml);       
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Inserts a new asset type without setting an id on the TO, and stamps the add date and
		/// user instead of the edit fields that UpdateAssetType sets. The 96- and 64-bit strings
		/// parse as in UpdateAssetType.
		/// </summary>
		public void AddAssetType(int companyId, string assetTypeName, string assetType96, string assetType64)
		{       
			try
			{
				RDBMSPersistence rdbmsPers = new RDBMSPersistence();
				AssetTypeTO assetTypeTO = new AssetTypeTO();
				assetTypeTO.SetCompanyId(companyId);
				assetTypeTO.SetAssetTypeName(assetTypeName);
				assetTypeTO.SetAssetType64(Convert.ToInt64(assetType64));
				assetTypeTO.SetAssetType96(Convert.ToInt64(assetType96));
				assetTypeTO.SetAddDate(DateTime.Now);
				assetTypeTO.SetAddWho(GetCurrentLoggedOnUser());
				rdbmsPers.Create(assetTypeTO); 
			}
			catch
			{
				throw;
			}
		}
		/// <summary>
		/// Uses the same layout as DeleteContainerAttributes: the last element is the product id
		/// and the rest are ProductAttributesId values, so {11, 12, 30} deletes attributes 11 and
		/// 12 of product 30.
		/// </summary>
		public void DeleteProductAttributes(int[] productAttributesId)
		{
			long productId = Convert.ToInt64(productAttributesId[productAttributesId.Length-1]);
			ArrayList filterXml = new ArrayList();  
			try
			{ 
				for(int i=0;i<productAttributesId.Length-1;i++)
				{
					Hashtable ht = new Hashtable(); 
					ht.Add("ProductAttributeTO.ProductId",productId);
					ht.Add("ProductAttributeTO.ProductAttributesId",Convert.ToInt64(productAttributesId[i]));
					filterXml.Add(ht);
				}
				RDBMSPersistence rdbmsPers = new RDBMSPersistence();  
				rdbmsPers.Delete("ProductAttributeTO",filterXml);       
			}
			catch
			{
				throw;
			}
		}
	
		public string[][] FetchComboContainerType(int companyId)
		{
			return null;
		}

		string[][] IDataAccessLayer.FetchComboContainerType()
		{
			return null;
		}

		public string[] FetchCompany(string companyPrefix, int encodingBitLength)
		{
			return null;
		}

		public string[] FetchCompany(string cageCode)
		{
			return null;
		}

		public string[] FetchDodCompanies()
		{
			return null;
		}

		public string GetCageCode(String sCompanyName)
		{
			return null;
		}

		/// <summary>
		/// Returns 18 strings describing one company, or null when the id matches no row.
		/// </summary>
		public string[] FetchCompany(int companyId)
		{
			DataSet ds = null;
			DataRow dr = null;
			string[] companyInfo = null;

			try
			{
				ListRequest request = new ListRequest();
				request.m_sOrderBy = null;
				request.m_sPageCount = null;
				request.m_sFilterXml = "<c><n>CompanyTO.Id</n><op>eq</op><v>" + companyId + "</v></c>";
				
				// The selection order does not fix the array order below, because each value is
				// read by column name.
				StringBuilder selection = new StringBuilder(); 
				selection.Append("CompanyTO.Id, CompanyTO.CompanyPrefixIndex, CompanyTO.CompanyName, CompanyTO.Description,"); 
				selection.Append("CompanyTO.PrimaryAddress,CompanyTO.PrimaryCity,CompanyTO.PrimaryState,"); 
				selection.Append("CompanyTO.PostalCode, CompanyTO.CountryName, CompanyTO.PartitionValue,"); 
				selection.Append("CompanyTO.CompanyPrefix, CompanyTO.SerialReferenceStart, CompanyTO.SerialReferenceEnd, ");      
                selection.Append("CompanyTO.ExtensionDigit, CompanyTO.PalletIndDigit , CompanyTO.CaseIndDigit, ");      
                selection.Append("CompanyTO.EachIndDigit, CompanyTO.SerialReferenceNext");      
				request.m_sSelection = selection.ToString();

				RDBMSPersistence rdbmsPers = new RDBMSPersistence();
				ds = rdbmsPers.GetList(request);
				if(ds.Tables[0].Rows.Count > 0)
					dr = ds.Tables[0].Rows[0];
				if(dr != null)
				{
					// Array positions differ from the selection order: 7 is PartitionValue, 8
					// CompanyPrefix, 9 CountryName, 10 and 11 the serial reference range, 12
					// Description, 13 to 16 the extension and indicator digits, and 17
					// SerialReferenceNext. Moving a position changes what that index means to
					// whoever reads the array.
					companyInfo = new string[18];
					companyInfo[0]= dr["Id"].ToString();
					// Only CompanyPrefixIndex is checked for DBNull, so index 1 stays null when it
					// is missing, whereas other DBNull columns become empty strings through
					// ToString.
					if(dr["CompanyPrefixIndex"]!= System.DBNull.Value)
						companyInfo[1]= dr["CompanyPrefixIndex"].ToString();					
					companyInfo[2]= dr["CompanyName"].ToString();					
					companyInfo[3]= dr["PrimaryAddress"].ToString();
					companyInfo[4]= dr["PrimaryCity"].ToString();
					companyInfo[5]= dr["PrimaryState"].ToString();
					companyInfo[6]= dr["PostalCode"].ToString();					
					companyInfo[7]= dr["PartitionValue"].ToString();
					companyInfo[8]= dr["CompanyPrefix"].ToString();
					companyInfo[9]= dr["CountryName"].ToString();
                    companyInfo[10] = dr["SerialReferenceStart"].ToString();
                    companyInfo[11] = dr["SerialReferenceEnd"].ToString();
					companyInfo[12]= dr["Description"].ToString();
                    companyInfo[13] = dr["ExtensionDigit"].ToString();     
                    companyInfo[14] = dr["PalletIndDigit"].ToString(); 
                    companyInfo[15] = dr["CaseIndDigit"].ToString();
                    companyInfo[16] = dr["EachIndDigit"].ToString();
                    companyInfo[17] = dr["SerialReferenceNext"].ToString();
				}
				return companyInfo;
			}
			catch
			{
				throw;
			}
		}

		public string[] FetchContainers(int companyId)
		{
			return null;       
		}

		string[] IDataAccessLayer.FetchContainers()
		{
			return null;
		}

		public long GetIndividualAssetReference(string companyName,string assetName,int encodingBitLength)
		{
			long iReturn = 0;
			return iReturn;
		}
    
		/// <summary>
		/// Uses the same delete-then-add replacement for location reference attributes, keyed on
		/// LocationReferenceAttributeTO.LocRefId.
		/// </summary>
		public void UpdateLocationReferenceAttributes(int referenceId, string[][] locationReferenceAttributes)
		{
			try
			{ 
				DeleteAttributes(referenceId,"LocationReferenceAttributeTO.LocRefId");  
				AddLocationReferenceAttributes(referenceId,locationReferenceAttributes); 
			}
			catch
			{
				throw;
			}                                              
		}

		/// <summary>
		/// Returns 12 strings for one product, or null when productId matches no row.
		/// </summary>
		public string[] FetchProduct(int productId) 
		{
			DataSet ds = null;
			DataRow dr = null;
			string[] product = null;
			try
			{                   
				ListRequest request = new ListRequest();
				request.m_sOrderBy = null;
				request.m_sPageCount = null;
				request.m_sFilterXml = "<c><n>ProductTO.Id</n><op>eq</op><v>" + productId + "</v></c>";
				request.m_sSelection = "ProductTO.Id,"+
					"ProductTO.ProductCode,"+
					"ProductTO.ProductName,"+
					"ProductTO.CompanyId,"+
					"ProductTO.ItemReferenceNum96,"+
					"ProductTO.ItemReferenceNum64,"+
					"ProductTO.SerialNumberStart,"+
					"ProductTO.SerialNumberEnd, " +
                    "ProductTO.PalletIndDigit," +
                    "ProductTO.CaseIndDigit, " +
                    "ProductTO.EachIndDigit," +
					"ProductTO.SerialNumberNext";
				RDBMSPersistence rdbmsPers = new RDBMSPersistence();
				ds = rdbmsPers.GetList(request);
				if(ds.Tables[0].Rows.Count > 0)
					dr = ds.Tables[0].Rows[0];
				if(dr != null)
				{
					// The array holds Id, CompanyId, ProductCode, ProductName, the 96- and 64-bit
					// item reference numbers, the serial start and end, the pallet, case and each
					// indicator digits, and then SerialNumberNext. Positions 1 to 3 differ from
					// the selection order.
					product = new string[12];
					product[0]= dr["Id"].ToString();
					product[1]= dr["CompanyId"].ToString();
					product[2]= dr["ProductCode"].ToString();
					product[3]= dr["ProductName"].ToString();
					product[4]= dr["ItemReferenceNum96"].ToString();
					product[5]= dr["ItemReferenceNum64"].ToString();
					product[6]= dr["SerialNumberStart"].ToString();
					product[7]= dr["SerialNumberEnd"].ToString();
					product[8] = dr["PalletIndDigit"].ToString();
					product[9] = dr["CaseIndDigit"].ToString();
					product[10] = dr["EachIndDigit"].ToString();
                    product[11] = dr["SerialNumberNext"].ToString();
				}
				return product;                                              
			}
			catch
			{
				throw;
			}
		}

		string[] IDataAccessLayer.FetchProduct(string companyName,string itemReferenceNumber,int encodingBitLength)
		{
			return null;
		}

		public string[] FetchAssetTypeGiai(string companyName, long individualAssetReference, int encodingBitLength)
		{
			return null;
		}

		public string[] FetchAssetTypeGiai(string companyName, string individualAssetReference,int encodingBitLength)
		{
			return null;
		}

		public void PutLastGidSerialNumber(int epcManager, int objectClass, long serialNumber)
		{
        }

		/// <summary>
		/// Deletes container types and their attribute rows, attribute rows first, with one
		/// single-key condition per id in each list.
		/// </summary>
		public void DeleteContainerType(int[] containerTypeId)
		{
			ArrayList ContainerTypes = new ArrayList();
			ArrayList ContainerTypeAttributes = new ArrayList();  

			for(int i=0;i<containerTypeId.Length;i++)
			{
				Hashtable htContainerTypeIds = new Hashtable(); 
				Hashtable htContainerTypeAttributeIds = new Hashtable(); 
				htContainerTypeIds.Add("ContainerTypeTO.Id",containerTypeId[i]);
				htContainerTypeAttributeIds.Add("ContainerTypeAttributeTO.ContainerTypeId",containerTypeId[i]);
				ContainerTypes.Add(htContainerTypeIds);
				ContainerTypeAttributes.Add(htContainerTypeAttributeIds);        
			}
			try
			{
				RDBMSPersistence rdbmsPers = new RDBMSPersistence();  
				rdbmsPers.Delete("ContainerTypeAttributeTO",ContainerTypeAttributes);       
				rdbmsPers.Delete("ContainerTypeTO",ContainerTypes);       
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Returns the Id of the first company whose name matches, using the same escaping as
		/// GetCompanyPrefix, or 0 when none does. It has no try block, so exceptions propagate just
		/// as the rethrowing catch blocks elsewhere let them.
		/// </summary>
		public int GetCompanyId(string companyName)
		{
			RDBMSPersistence rdbmsPers = new RDBMSPersistence();
			ListRequest request = new ListRequest();           
			DataSet ds = null;
			int companyId=0;

			request.m_sOrderBy = null;
			request.m_sPageCount = null;
			request.m_sFilterXml = "<c><n>CompanyTO.CompanyName</n><op>eq</op><v>" + System.Security.SecurityElement.Escape(companyName) + "</v></c>";		

			request.m_sSelection = "CompanyTO.Id";		
			ds = rdbmsPers.GetList(request);
			if(ds.Tables[0].Rows.Count > 0)
				companyId =  Convert.ToInt32(ds.Tables[0].Rows[0]["Id"]);
			return companyId;
		}

		/// <summary>
		/// Finds a product by code within one company. The filter wraps both conditions in an and
		/// list, so the same code under another company does not match. Returns 0 when nothing
		/// matches and reads only the first row.
		/// </summary>
		private int GetProductId(int i_lCompanyID, string i_sProductCode) 
		{
			RDBMSPersistence rdbmsPers = new RDBMSPersistence();
			ListRequest request = new ListRequest();           
			DataSet ds = null;
			int productId=0;

			request.m_sOrderBy = null;
			request.m_sPageCount = null;
			request.m_sFilterXml = "<l><op>and</op>"+
				"<c><n>ProductTO.ProductCode</n><op>eq</op><v>" + System.Security.SecurityElement.Escape(i_sProductCode) + "</v></c>" +
				"<c><n>ProductTO.CompanyId</n><op>eq</op><v>" + i_lCompanyID + "</v></c>" +
				"</l>";		
			request.m_sSelection = "ProductTO.Id,ProductTO.ProductCode";		
			ds = rdbmsPers.GetList(request);
			if(ds.Tables[0].Rows.Count > 0)
				productId = Convert.ToInt32(ds.Tables[0].Rows[0]["Id"]);
			return productId;
		}

		/******************Company Attributes************/
		public void DeleteCompanyAttributes(int[] companyAttributesId)
		{
			// As in DeleteContainerAttributes, the last element is the company id and the others
			// are CompAttrId values, so {2, 6, 15} removes attributes 2 and 6 of company 15; an
			// empty array throws here, before the try.
			long companyId = Convert.ToInt64(companyAttributesId[companyAttributesId.Length-1]);
			ArrayList filterXml = new ArrayList();  
			try
			{ 
				for(int i=0;i<companyAttributesId.Length-1;i++)
				{
					Hashtable ht = new Hashtable(); 
					ht.Add("CompanyAttributeTO.CompanyId",companyId);
					ht.Add("CompanyAttributeTO.CompAttrId",Convert.ToInt64(companyAttributesId[i]));
					filterXml.Add(ht);
				}
				RDBMSPersistence rdbmsPers = new RDBMSPersistence();  
				rdbmsPers.Delete("CompanyAttributeTO",filterXml);       
			}
			catch
			{
				throw;
			}
		}

		public string[] FetchContainerTypes(int companyId)
		{
			return null;		
		}

		string[] IDataAccessLayer.FetchContainerTypes()
		{
			return null;
		}
	
		#endregion
	}
}
