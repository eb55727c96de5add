/*
 * Persists and removes company, product, asset, location-reference and attribute records by
 * filling transfer objects or criteria tables and handing them to a new RDBMSPersistence created
 * inside each call. Adds build one TO, stamp it with the current time and GetCurrentLoggedOnUser,
 * then call Create; updates set edit fields and call Update; deletes put one Hashtable of
 * column-to-value criteria per row into an ArrayList for Delete. Reads use either a ListRequest
 * with a selection list and an XML filter, or a raw SQL string, and reshape the resulting DataSet.
 * The two working AddCompany overloads report their outcome as strings starting with "ERROR:" or "
 * :" instead of throwing. The methods shown read no instance state, so callers need no particular
 * call order.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Globalization;
using Globeranger.ExpansionPacks.EPC.Data;
using com.solralio.scm.rfid.persistence.rdbmspersistence;
using com.solralio.scm.rfid.common;
using com.solralio.scm.rfid.to;

namespace com.solralio.scm.rfid.data.CustomEpcDataAcessLayer 
{
	public partial class CustomEpcDataAcessLayer : ICustomEpcDataAccessLayer, IDataAccessLayer, IDisposable, ISerialNumberAccessLayer
	{
		private int m_iCacheDuration = 10;

		public CustomEpcDataAcessLayer()
		{
			
		}	
				
		/// <summary>
		/// Inserts one row per [key, value] pair under referenceId, numbering ids from one above
		/// the value GetMaxAttributesId returns for that reference; the id column and the parent
		/// column are passed to it by name. For example, if it returns 4 and two pairs arrive, the
		/// rows get ids 5 and 6. An inner array with fewer than two elements throws
		/// IndexOutOfRangeException at that pair, and a null outer array throws
		/// NullReferenceException at the Length check.
		/// </summary>
		public void AddLocationReferenceAttributes(int referenceId, string[][] locationReferenceAttributes)
		{
			LocationReferenceAttributeTO locationReferenceAttributesTO;
			RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
			
			long attributesToBeAdded = GetMaxAttributesId(referenceId, "LocationReferenceAttributeTO.LocRefAttrId", "LocationReferenceAttributeTO.LocRefId");
			attributesToBeAdded = attributesToBeAdded + 1;
			

			try
			{

				if(locationReferenceAttributes.Length > 0)
				{
					string[] attribute = null;	
					
					for(int i=0; i<locationReferenceAttributes.Length; i++)
					{
						locationReferenceAttributesTO = new LocationReferenceAttributeTO();
						attribute = locationReferenceAttributes[i];

						// Post-increment hands the current id to this row and leaves the next id
						// ready for the following pair.
						locationReferenceAttributesTO.SetLocRefAttrId(attributesToBeAdded++);
						locationReferenceAttributesTO.SetLocRefId(referenceId);
						locationReferenceAttributesTO.SetAttributeKey(attribute[0]);
						locationReferenceAttributesTO.SetAttributeValue(attribute[1]);
						locationReferenceAttributesTO.SetAddWho(GetCurrentLoggedOnUser());
						locationReferenceAttributesTO.SetAddDate(System.DateTime.Now);
						
						rdbmsPersistence.Create(locationReferenceAttributesTO);
					}
				}
			}
			catch
			{
				// A bare throw rethrows the original exception with its stack trace intact; the
				// same catch pattern recurs in the methods below.
				throw;
			}
		}

		public string[][] FetchComboProductCode(int companyId)
		{
			return null;
		}
		
		/// <summary>
		/// Same numbering scheme as AddLocationReferenceAttributes, keyed by
		/// ContainerAttributeTO.ContainerId: ids continue one past the value GetMaxAttributesId
		/// reports for this container, and each [key, value] pair becomes one created row.
		/// </summary>
		public void AddContainerAttributes(int containerId, string[][] containerAttributes)
		{
			ContainerAttributeTO containerAttributesTO;
			RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
			
			long attributesToBeAdded = GetMaxAttributesId(containerId, "ContainerAttributeTO.ContAttrId", "ContainerAttributeTO.ContainerId");
			attributesToBeAdded = attributesToBeAdded + 1;
			

			try
			{

				if(containerAttributes.Length > 0)
				{
					string[] attribute = null;	
					
					for(int i=0; i<containerAttributes.Length; i++)
					{
						containerAttributesTO = new ContainerAttributeTO();
						attribute = containerAttributes[i];

						containerAttributesTO.SetContAttrId(attributesToBeAdded++);
						containerAttributesTO.SetContainerId(containerId);
						containerAttributesTO.SetAttributeKey(attribute[0]);
						containerAttributesTO.SetAttributeValue(attribute[1]);
						containerAttributesTO.SetAddWho(GetCurrentLoggedOnUser());
						containerAttributesTO.SetAddDate(System.DateTime.Now);
						
						rdbmsPersistence.Create(containerAttributesTO);
					}
				}
			}
			catch
			{
				throw;
			}

		}
 
		public string[] FetchCompanyAttributesFromCageCode(string cageCode)
		{
			return null;
		}

		public DataSet SearchAssetType(string searchCriteria, string searchValue)
		{
			return null;
		}

		DataSet IDataAccessLayer.SearchAssetType()
		{
			return null;
		}

		public long GetLastGraiSerialNumber(string companyName, string assetTypeName)
		{
			return 0;
		}

		/// <summary>
		/// Issues two separate Delete calls: first the attribute rows matched on
		/// CompanyAttributeTO.CompanyId, then the company row matched on CompanyTO.Id, in that
		/// order.
		/// </summary>
		public void DeleteCompany(int companyId)
		{
			ArrayList arrayProductList = new ArrayList();
			ArrayList productAttributesList = new ArrayList();

			Hashtable companyCriteria = new Hashtable();
			companyCriteria.Add("CompanyTO.Id", companyId);

			Hashtable companyAttributeCriteria = new Hashtable();
			companyAttributeCriteria.Add("CompanyAttributeTO.CompanyId", companyId);

			arrayProductList.Add(companyCriteria); 
			productAttributesList.Add(companyAttributeCriteria);
			try
			{
				RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
				rdbmsPersistence.Delete("CompanyAttributeTO", productAttributesList);
			    rdbmsPersistence.Delete("CompanyTO", arrayProductList);
			}
			catch
			{
				throw;
			}
		}
		/// <summary>
		/// Array form: builds one criteria table per id for each of the two tables, so ids [3, 8]
		/// give two attribute criteria and two company criteria, then deletes in the same
		/// attribute-first order as the single-id overload. An empty array passes two empty lists
		/// to Delete.
		/// </summary>
		public void DeleteCompany(int[] companyId)
		{
			ArrayList arrayProductList = new ArrayList();
			ArrayList productAttributesList = new ArrayList();

			for(int i=0; i<companyId.Length; i++)
			{
				Hashtable companyCriteria = new Hashtable();
				Hashtable companyAttributeCriteria = new Hashtable();
				companyCriteria.Add("CompanyTO.Id", companyId[i]);
				companyAttributeCriteria.Add("CompanyAttributeTO.CompanyId", companyId[i]);
				arrayProductList.Add(companyCriteria); 
				productAttributesList.Add(companyAttributeCriteria);
			}
			
			try
			{
				RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
				rdbmsPersistence.Delete("CompanyAttributeTO", productAttributesList);
			    rdbmsPersistence.Delete("CompanyTO", arrayProductList);
			}
			catch
			{
				throw;
			}	
		}

		public void PutLastSgtinSerialNumber(string companyName, string productName, long serialNumber)
		{
		}

		/// <summary>
		/// The array mixes two kinds of id: every element except the last is a LocRefAttrId to
		/// delete, and the last element is the LocRefId they belong to. For [7, 9, 42], attributes
		/// 7 and 9 of reference 42 are targeted. A one-element array produces an empty criteria
		/// list, and an empty array throws IndexOutOfRangeException when the last element is read.
		/// </summary>
		public void DeleteLocationReferenceAttributes(int[] locationReferenceAttributesId)
		{
			long referenceId = Convert.ToInt64(locationReferenceAttributesId[locationReferenceAttributesId.Length -1]);
			ArrayList arrayAttributeList = new ArrayList();

			try
			{
				for(int i = 0; i < locationReferenceAttributesId.Length -1; i++) 
				{
					Hashtable attributeCriteria = new Hashtable();
					// Each criteria table carries both the parent id and the attribute id for its
					// row.
					attributeCriteria.Add("LocationReferenceAttributeTO.LocRefId", referenceId); 
					attributeCriteria.Add("LocationReferenceAttributeTO.LocRefAttrId", Convert.ToInt64(locationReferenceAttributesId[i]));
					arrayAttributeList.Add(attributeCriteria);
				}
			    RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
				rdbmsPersistence.Delete("LocationReferenceAttributeTO", arrayAttributeList);
			}
			catch
			{
				throw;
			}
		}

		public string[][] FetchComboCompanyPrefix()
		{
			return null;
		}

		public void PutLastGraiSerialNumber(string companyName, string assetTypeName, long serialNumber)
		{
		}

		public long GetLastGidSerialNumber(int epcManager, int objectClass)
		{
			return 0;
		}

		/// <summary>
		/// Same layout as DeleteLocationReferenceAttributes: the last element is the AssetTypeId
		/// and every earlier element is an AssetTypeAttrId under it.
		/// </summary>
		public void DeleteAssetTypeAttributes(int[] assetTypeAttributesId)
		{
			long assetTypeId = Convert.ToInt64(assetTypeAttributesId[assetTypeAttributesId.Length -1]);
			ArrayList arrayAttributeList = new ArrayList();		
			
			try
			{
				for(int i = 0; i < assetTypeAttributesId.Length -1; i++) 
				{
					Hashtable attributeCriteria = new Hashtable();
					attributeCriteria.Add("AssetTypeAttributeTO.AssetTypeId", assetTypeId); 
					attributeCriteria.Add("AssetTypeAttributeTO.AssetTypeAttrId", Convert.ToInt64(assetTypeAttributesId[i]));
					arrayAttributeList.Add(attributeCriteria);
				}
				RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
				rdbmsPersistence.Delete("AssetTypeAttributeTO", arrayAttributeList);
			}
			catch
			{
				throw;
			}
		}

		public long GetLastSgtinSerialNumber(string companyName, string productName)
		{
			return 0;
		}

		/// <summary>
		/// Same layout again: the last element is the AssetId and every earlier element is an
		/// AssetAttrId under it.
		/// </summary>
		public void DeleteAssetAttributes(int[] assetAttributesId)
		{
			long assetId = Convert.ToInt64(assetAttributesId[assetAttributesId.Length -1]);
			ArrayList arrayAttributeList = new ArrayList();

			try
			{
				for(int i = 0; i < assetAttributesId.Length -1; i++) 
				{
					Hashtable attributeCriteria = new Hashtable();
					attributeCriteria.Add("AssetAttributeTO.AssetId", assetId); 
					attributeCriteria.Add("AssetAttributeTO.AssetAttrId", Convert.ToInt64(assetAttributesId[i]));
					arrayAttributeList.Add(attributeCriteria);
				}
				RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
				rdbmsPersistence.Delete("AssetAttributeTO", arrayAttributeList);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Each bool flag decides whether its paired value is written to the ProductTO; with the
		/// flag false that field keeps whatever ProductTO starts with. Name and code are written as
		/// empty strings when null, while item references and serial numbers are skipped when null,
		/// empty or whitespace. Serial numbers go through Int64.Parse, so text like "12a" or a
		/// value past Int64 range throws and is rethrown unchanged. The three indicator digits and
		/// the audit fields are written regardless of the flags.
		/// </summary>
		public void AddProduct(bool i_bCompanyId, 
			int i_iCompanyId, 
			bool i_bProductName, 
			string i_sProductName, 
			bool i_bProductCode, 
			string i_sProductCode, 
			bool i_bItemReferenceNum96, 
			string i_sItemReferenceNum96, 
			bool i_bItemReferenceNum64, 
			string i_sItemReferenceNum64, 
			bool i_bSerialNoStart, 
			string i_sSerialNoStart, 
			bool i_bSerialNoNext, 
			string i_sSerialNoNext, 
			bool i_bSerialNoEnd, string i_sSerialNoEnd, 
			int i_iPalletIndDigit, 
			int i_iCaseIndDigit, 
			int i_iEachIndDigit)
		{
			try
			{
				ProductTO productTO = new ProductTO();

				if (i_bCompanyId)
					productTO.SetCompanyId(i_iCompanyId);

				if (i_bProductName)
				{
					if( i_sProductName == null )
						i_sProductName = "";
					productTO.SetProductName(i_sProductName);
				}

				if (i_bProductCode)
				{
					if( i_sProductCode == null )
						i_sProductCode = "";
					productTO.SetProductCode(i_sProductCode);
				}
				if (i_bItemReferenceNum96)
					if (i_sItemReferenceNum96 != null && !i_sItemReferenceNum96.Trim().Equals(""))
						productTO.SetItemReferenceNum96(i_sItemReferenceNum96);

				if (i_bItemReferenceNum64)
					if (i_sItemReferenceNum64 != null && !i_sItemReferenceNum64.Trim().Equals(""))
						productTO.SetItemReferenceNum64(i_sItemReferenceNum64);

				if (i_bSerialNoStart)
					if (i_sSerialNoStart != null && !i_sSerialNoStart.Trim().Equals(""))
						productTO.SetSerialNumberStart(Int64.Parse(i_sSerialNoStart));

				if (i_bSerialNoNext)
					if (i_sSerialNoNext != null && !i_sSerialNoNext.Trim().Equals(""))
						productTO.SetSerialNumberNext(Int64.Parse(i_sSerialNoNext));

				if (i_bSerialNoEnd)
					if (i_sSerialNoEnd != null && !i_sSerialNoEnd.Trim().Equals(""))
						productTO.SetSerialNumberEnd(Int64.Parse(i_sSerialNoEnd));

				productTO.SetPalletIndDigit(i_iPalletIndDigit);
				productTO.SetCaseIndDigit(i_iCaseIndDigit);
				productTO.SetEachIndDigit(i_iEachIndDigit);
				productTO.SetAddDate(System.DateTime.Now);
				productTO.SetAddWho(GetCurrentLoggedOnUser());
				
				RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
				rdbmsPersistence.Create(productTO);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Unconditional form: every argument is copied as given, nulls included, with no parsing
		/// or blank checks.
		/// </summary>
		public void AddProduct(int companyId, 
			string productName, 
			string productCode, 
			string itemReferenceNum96, 
			string itemReferenceNum64)
		{
			try
			{
				ProductTO productTO = new ProductTO();
				productTO.SetCompanyId(companyId);
				productTO.SetProductName(productName);
				productTO.SetProductCode(productCode);
				productTO.SetItemReferenceNum96(itemReferenceNum96);
				productTO.SetItemReferenceNum64(itemReferenceNum64);
				productTO.SetAddDate(System.DateTime.Now);
				productTO.SetAddWho(GetCurrentLoggedOnUser());
				
				RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
				rdbmsPersistence.Create(productTO);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Same layout as the other attribute deletes: the last element is the ContainerTypeId and
		/// every earlier element is a ContTypeAttrId under it.
		/// </summary>
		public void DeleteContainerTypeAttributes(int[] containerTypeAttributesId)
		{
			long containerTypeId = Convert.ToInt64(containerTypeAttributesId[containerTypeAttributesId.Length -1]);
			ArrayList arrayAttributeList = new ArrayList();		
			
			try
			{
				for(int i = 0; i < containerTypeAttributesId.Length -1; i++) 
				{
					Hashtable attributeCriteria = new Hashtable();
					attributeCriteria.Add("ContainerTypeAttributeTO.ContainerTypeId", containerTypeId); 
					attributeCriteria.Add("ContainerTypeAttributeTO.ContTypeAttrId", Convert.ToInt64(containerTypeAttributesId[i]));
					arrayAttributeList.Add(attributeCriteria);
				}
				RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
				rdbmsPersistence.Delete("ContainerTypeAttributeTO", arrayAttributeList);
			}
			catch
			{
				throw;
			}
		}

		public DataSet SearchContainerType(string searchCriteria, string searchValue)
		{
			return null;
		}
		
		DataSet IDataAccessLayer.SearchContainerType()
		{
			return null;
		}

		public DataSet SearchProduct(string searchCriteria, string searchValue)
		{
			return null;
		}

		DataSet IDataAccessLayer.SearchProduct()
		{
			return null;
		}

		/// <summary>
		/// Returns one {Id, CompanyName} pair of strings per company row in the order GetList
		/// returns them; a row with Id 5 and name "Alpha" becomes {"5", "Alpha"}. Zero rows give an
		/// empty array rather than null.
		/// </summary>
		public string[][] FetchComboCompany()
		{
			DataSet dataSet = null;		
			ListRequest listRequest = new ListRequest();
			listRequest.m_sFilterXml = null;
			listRequest.m_sOrderBy = null; 
			listRequest.m_sPageCount = null;      
			listRequest.m_sSelection = "CompanyTO.Id,CompanyTO.CompanyName";
			RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();

			// GetList runs outside the try; a null DataSet would surface as a
			// NullReferenceException at the Tables access inside it, which the catch rethrows.
			dataSet = rdbmsPersistence.GetList(listRequest);
			
			try
			{
				int count = dataSet.Tables[0].Rows.Count;
				string[][] resultantArray = new string[count][];

				for(int i=0; i<count; i++)
				{
					resultantArray[i] = new string[]{dataSet.Tables[0].Rows[i]["Id"].ToString(), dataSet.Tables[0].Rows[i]["CompanyName"].ToString()};
				}
	
				return resultantArray;

			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Reads every attribute row of one location reference, sorted by LocRefAttrId, selecting
		/// id, parent id, key and value. The filter is an XML condition of column name, operator
		/// and value; for referenceId 42 the value element reads &lt;v&gt;42&lt;/v&gt;. The DataSet
		/// is returned exactly as GetList builds it.
		/// </summary>
		public DataSet FetchLocationReferenceAttributes(int referenceId)
		{
				
			try
			{
				DataSet dataSet;				
				ListRequest listRequest = new ListRequest();
				listRequest.m_sOrderBy = "LocationReferenceAttributeTO.LocRefAttrId";
				listRequest.m_sPageCount = null;
				listRequest.m_sFilterXml = "<c><n>LocationReferenceAttributeTO.LocRefId</n><op>eq</op><v>" + (long)referenceId + "</v></c>";
				listRequest.m_sSelection = "LocationReferenceAttributeTO.LocRefAttrId,LocationReferenceAttributeTO.LocRefId," +
					"LocationReferenceAttributeTO.AttributeKey,LocationReferenceAttributeTO.AttributeValue";
		
				RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
				dataSet = rdbmsPersistence.GetList(listRequest);

				return dataSet;
			}
			catch
			{
				throw;
			}
		}
		
		string[] IDataAccessLayer.FetchLocationReferenceAttributes(string companyName, string locationReferenceNum, int encodingBitLength) 
		{
			return null;
		}

		/// <summary>
		/// Long-typed overload: both reference numbers are stored as given along with the audit
		/// fields; nothing is validated here.
		/// </summary>
		public void AddAsset(int companyId, int assetTypeId, string assetName, long individualAssetReference96, long individualAssetReference64)
		{
			try
			{
				AssetTO assetTO = new AssetTO();
				assetTO.SetCompanyId(companyId);
				assetTO.SetAssetTypeId(assetTypeId);
				assetTO.SetAssetName(assetName);
				assetTO.SetIndividualAssetRef96(individualAssetReference96);
				assetTO.SetIndividualAssetRef64(individualAssetReference64);
				assetTO.SetAddDate(System.DateTime.Now);
				assetTO.SetAddWho(GetCurrentLoggedOnUser());
				
				RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
				rdbmsPersistence.Create(assetTO);
			}
			catch
			{
				throw;
			}
		}

		public void AddAsset(int companyId , int assetTypeId , string assetName , string individualAssetReference96, string individualAssetReference64)
		{

		}

		/// <summary>
		/// DeleteAttributes runs with the product id and its parent column before
		/// AddProductAttributes, so the delete step never sees the pairs being added and the new
		/// pairs are what remain if both calls succeed.
		/// </summary>
		public void UpdateProductAttributes(int productId, string[][] productAttributes)
		{
			try
			{
				DeleteAttributes(productId, "ProductAttributeTO.ProductId");
				AddProductAttributes(productId, productAttributes);
			}
			catch
			{
				throw;
			}
		}	
	
		/// <summary>
		/// effectiveDate is optional: blank or whitespace leaves the date unset, otherwise it is
		/// parsed with the invariant culture, so day and month order do not depend on the server's
		/// culture. A null effectiveDate throws at Trim. Both reference numbers go through
		/// Convert.ToInt64, which turns a null string into 0 and throws FormatException on
		/// non-numeric text.
		/// </summary>
		public void AddLocationReference(int companyId, int locationReferenceTypeId, 
			string locationReferenceName, string effectiveDate, 
			string locationReferenceNum96, string locationReferenceNum64)
		{
			try
			{
				LocationReferenceTO locationReferenceTO = new LocationReferenceTO();
				locationReferenceTO.SetCompanyId(companyId);
				locationReferenceTO.SetLocationReferenceTypeId(locationReferenceTypeId);
				locationReferenceTO.SetLocationReferenceName(locationReferenceName);
				if(System.Globalization.CultureInfo.InvariantCulture.CompareInfo.Compare(effectiveDate.Trim(),"") != 0)
				{
					locationReferenceTO.SetEffectiveDate(DateTime.Parse(effectiveDate, CultureInfo.InvariantCulture));
				}
				locationReferenceTO.SetLocationReferenceNum96(Convert.ToInt64(locationReferenceNum96));
				locationReferenceTO.SetLocationReferenceNum64(Convert.ToInt64(locationReferenceNum64));
				locationReferenceTO.SetAddDate(System.DateTime.Now);
				locationReferenceTO.SetAddWho(GetCurrentLoggedOnUser());
				
				RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
				rdbmsPersistence.Create(locationReferenceTO);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Builds a SQL join of COMPANY and PRODUCT and returns the item reference column for the
		/// requested bit length; 96 both selects and reads ITEMREFERENCENUM96, so the same number
		/// must name the column and the result field. The product argument is compared with
		/// PRODUCT.PRODUCTCODE. Single quotes in both names are doubled, so A'B becomes A''B inside
		/// the literal, and a null name appends nothing, leaving ''. Only the first matching row is
		/// read, and no match returns an empty string.
		/// </summary>
		public string GetItemReferenceNum(string i_sCompanyName, string i_sProductName, int i_iEncodingBitLength)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT PRODUCT.ITEMREFERENCENUM");
			sb.Append(i_iEncodingBitLength);
			sb.Append(" FROM COMPANY INNER JOIN PRODUCT ON ");
			sb.Append("(COMPANY.ID = PRODUCT.COMPANYID)");
			sb.Append(" AND COMPANY.COMPANYNAME = '");
			sb.Append(i_sCompanyName == null ? null : i_sCompanyName.Replace("'", "''"));
			sb.Append("' AND PRODUCT.PRODUCTCODE = '");
			sb.Append(i_sProductName == null ? null : i_sProductName.Replace("'", "''"));
			sb.Append("'");

			RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
			DataSet dataSet = null; 
			dataSet = rdbmsPersistence.GetDataSetFromQuery ( sb.ToString ());
			
			try
			{
				string itemReferenceNum="";
				if(dataSet.Tables[0].Rows.Count > 0)
					itemReferenceNum = dataSet.Tables[0].Rows[0]["ITEMREFERENCENUM" + i_iEncodingBitLength].ToString();
				return itemReferenceNum;				
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Deletes asset type rows using one criteria table per id; attribute rows of those asset
		/// types are not touched by this method.
		/// </summary>
		public void DeleteAssetType(int[] assetTypeId)
		{
			ArrayList assetTypeList = new ArrayList();

			for(int i = 0; i < assetTypeId.Length; i++) 
			{
				Hashtable assetTypeCriteria = new Hashtable();
				assetTypeCriteria.Add("AssetTypeTO.Id", assetTypeId[i]); 
				assetTypeList.Add(assetTypeCriteria); 
			}
			try
			{
				RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
				rdbmsPersistence.Delete("AssetTypeTO", assetTypeList);
			}
			catch
			{
				throw;
			}			
		}

		/// <summary>
		/// Follows the same parsing rules as AddLocationReference, but sets the Id that identifies
		/// the existing row and stamps edit date and user instead of the add fields before calling
		/// Update.
		/// </summary>
		public void UpdateLocationReference(int referenceId, int companyId, int locationReferenceTypeId, 
			string locationReferenceName, string effectiveDate, 
			string locationReferenceNum96, string locationReferenceNum64)
		{
			try
			{
				LocationReferenceTO locationReferenceTO = new LocationReferenceTO();
				locationReferenceTO.SetId(referenceId);
				locationReferenceTO.SetCompanyId(companyId);
				locationReferenceTO.SetLocationReferenceTypeId(locationReferenceTypeId);
				locationReferenceTO.SetLocationReferenceName(locationReferenceName);
				if(System.Globalization.CultureInfo.InvariantCulture.CompareInfo.Compare(effectiveDate.Trim(),"") != 0)
				{
					locationReferenceTO.SetEffectiveDate(DateTime.Parse(effectiveDate, CultureInfo.InvariantCulture));
				}
				locationReferenceTO.SetLocationReferenceNum96(Convert.ToInt64(locationReferenceNum96));
				locationReferenceTO.SetLocationReferenceNum64(Convert.ToInt64(locationReferenceNum64));
				locationReferenceTO.SetEditDate(System.DateTime.Now);
				locationReferenceTO.SetEditWho(GetCurrentLoggedOnUser());
								
				RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
				rdbmsPersistence.Update(locationReferenceTO);
	
			}
			catch
			{
				throw;
			}
		}

				
		/// <summary>
		/// Inserts a company only through one of two routes. With sOptionalType
		/// "CompanyPrefixIndex", the value must pass IsCompanyPrefixIndexUnique; it is then
		/// normalised through long.Parse ("007" becomes "7") and stored via int.Parse, so a value
		/// past Int32 range ends in the failure message. With sOptionalType null, a non-blank
		/// companyPrefix is enough. Any other combination returns null without inserting.
		/// </summary>
		public string AddCompany(string sOptionalType, string sOptionalValue, string companyName, string primaryAddress, string primaryCity, string primaryState, string postalCode, string countryName, int partitionValue, string companyPrefix)
		{
			bool isCompanyPrefix = false;
			string sReturn = null;
			try
			{            
				if("CompanyPrefixIndex".Equals(sOptionalType))
				{
					if(IsCompanyPrefixIndexUnique(sOptionalValue))
					{
						sOptionalValue = long.Parse(sOptionalValue).ToString();
						isCompanyPrefix = true;
					}
					else
					{
						// A duplicate index leaves isCompanyPrefix false, and the next check needs
						// sOptionalType null, so this message is what gets returned.
						sReturn = "ERROR:Company Prefix Index already present, give unique value.";
					}
				}
				if((sOptionalType == null) && (companyPrefix != null) && (companyPrefix.Trim() != ""))
				{
					isCompanyPrefix = true;
				}
				if(isCompanyPrefix)
				{
					CompanyTO companyTO = new CompanyTO();

					if(sOptionalType != null && sOptionalType.Equals("CompanyPrefixIndex"))
					{
						companyTO.SetCompanyPrefixIndex(int.Parse(sOptionalValue));
					}
					
					// Each text field is trimmed, so a null among them throws and the catch turns
					// it into the failure message.
					companyTO.SetCompanyName(companyName.Trim());

					companyTO.SetPrimaryAddress(primaryAddress.Trim());
					companyTO.SetPrimaryCity(primaryCity.Trim());
					companyTO.SetPrimaryState(primaryState.Trim());
					companyTO.SetPostalCode(postalCode.Trim());
					companyTO.SetCountryName(countryName.Trim());
					companyTO.SetPartitionValue(partitionValue);
					companyTO.SetCompanyPrefix(companyPrefix);

					companyTO.SetAddDate(System.DateTime.Now);
					companyTO.SetAddWho(GetCurrentLoggedOnUser());

					RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
					rdbmsPersistence.Create(companyTO);

					sReturn = " :Company is successfully added.";
				}
				return sReturn;
			}
			catch
			{
				// Any exception, including a parse failure inside the uniqueness check, is
				// swallowed and reported as this string.
				sReturn = "ERROR:Company is not successfully added.";
				return sReturn;
			}
			finally
			{
				// Assigning here does not alter the result: C# evaluates the return expression
				// before the finally block runs.
				sReturn = null;
			}
		}

		/// <summary>
		/// Decides from the two prefix inputs whether to insert, then writes each field whose flag
		/// is true. Traces: index "12" unused gives an insert; an index already in use sets the
		/// error and blocks the company-prefix route; index null with company prefix null still
		/// inserts; index null with company prefix "" returns null and inserts nothing.
		/// </summary>
		public string AddCompany(bool i_bPrefixIndexValue, 
			string i_sPrefixIndexValue, 
			bool i_bCompanyName, 
			string i_sCompanyName, 
			bool i_bDescription, 
			string i_sDescription, 
			bool i_bPrimaryAddress, 
			string i_sPrimaryAddress, 
			bool i_bPrimaryCity, 
			string i_sPrimaryCity, 
			bool i_bPrimaryState, 
			string i_sPrimaryState, 
			bool i_bPostalCode, 
			string i_sPostalCode, 
			bool i_bCountryName, 
			string i_sCountryName, 
			bool i_bPartitionValue, 
			int i_iPartitionValue, 
			bool i_bCompanyPrefix, 
			string i_sCompanyPrefix, 
			bool i_bSerialRefStart, 
			string i_sSerialRefStart, 
			bool i_bSerialRefNext, 
			string i_sSerialRefNext, 
			bool i_bSerialRefEnd, 
			string i_sSerialRefEnd, 
			int i_iPalletIndDigit, 
			int i_iCaseIndDigit, 
			int i_iEachIndDigit, 
			int i_iExtensionDigit)
		{
			bool 	l_bIsCompanyPrefix =false;
			string sReturn = null;
			
			try
			{      
				
				if(!(i_sPrefixIndexValue==null) && !(i_sPrefixIndexValue.Trim().Equals("")))
				{
					if(IsCompanyPrefixIndexUnique(i_sPrefixIndexValue))
					{
						i_sPrefixIndexValue = Int64.Parse(i_sPrefixIndexValue).ToString();
						l_bIsCompanyPrefix = true;
					}
					else
					{
						sReturn = "ERROR:Company Prefix Index already present, give unique value.";
					}
				}

				// The sReturn == null check stops a present company prefix from overriding a
				// duplicate-index rejection.
				if(!(i_sCompanyPrefix == null) && !(i_sCompanyPrefix.Trim() == "") && sReturn == null)
				{
					l_bIsCompanyPrefix = true;
				}

				if((i_sCompanyPrefix == null) && (i_sPrefixIndexValue == null))
				{
					l_bIsCompanyPrefix = true;
				}


				if(l_bIsCompanyPrefix)
				{
					CompanyTO companyTO = new CompanyTO();

					// The index is written only when non-blank and its flag is set; a unique index
					// whose flag is false is checked but not stored.
					if(!(i_sPrefixIndexValue==null) && !(i_sPrefixIndexValue.Trim().Equals("")))
					{
						if (i_bPrefixIndexValue)
							companyTO.SetCompanyPrefixIndex(Int64.Parse(i_sPrefixIndexValue));
					}

					if (i_bCompanyName)
					{
						if( i_sCompanyName == null )
							i_sCompanyName = "";
						companyTO.SetCompanyName(i_sCompanyName);
					}
					if (i_bDescription)
					{
						if( i_sDescription == null )
							i_sDescription = "";
						companyTO.SetDescription(i_sDescription);
					}
					if (i_bPrimaryAddress)
					{
						if( i_sPrimaryAddress == null )
							i_sPrimaryAddress = "";
						companyTO.SetPrimaryAddress(i_sPrimaryAddress);
					}
					if (i_bPrimaryCity)
					{
						if( i_sPrimaryCity == null )
							i_sPrimaryCity = "";
						companyTO.SetPrimaryCity(i_sPrimaryCity);
					}
					if (i_bPrimaryState)
					{
						if( i_sPrimaryState == null )
							i_sPrimaryState = "";
						companyTO.SetPrimaryState(i_sPrimaryState);
					}
					if (i_bPostalCode)
					{
						if( i_sPostalCode == null )
							i_sPostalCode = "";
						companyTO.SetPostalCode(i_sPostalCode);
					}
					if (i_bCountryName)
					{
						if( i_sCountryName == null )
							i_sCountryName = "";
						companyTO.SetCountryName(i_sCountryName);
					}
					if (i_bPartitionValue)
						companyTO.SetPartitionValue(Convert.ToInt64(i_iPartitionValue));

					if (i_bCompanyPrefix)
					{
						if( i_sCompanyPrefix == null )
							i_sCompanyPrefix = "";
						companyTO.SetCompanyPrefix(i_sCompanyPrefix);
					}
					// A start value seeds both SerialReferenceStart and SerialReferenceNext, so
					// Next equals Start when the company is created. Null and empty strings are
					// skipped, but whitespace is written.
					if (i_bSerialRefStart)
						if (i_sSerialRefStart != null && i_sSerialRefStart != "") {
							companyTO.SetSerialReferenceStart(i_sSerialRefStart);
							companyTO.SetSerialReferenceNext(i_sSerialRefStart);
						}

					if (i_bSerialRefEnd)
						if (i_sSerialRefEnd != null && i_sSerialRefEnd != "")
							companyTO.SetSerialReferenceEnd(i_sSerialRefEnd);

					// Extension and indicator digits and the audit fields are written regardless
					// of the flags.
					companyTO.SetExtensionDigit(i_iExtensionDigit);
					companyTO.SetPalletIndDigit(i_iPalletIndDigit);
					companyTO.SetCaseIndDigit(i_iCaseIndDigit);
					companyTO.SetEachIndDigit(i_iEachIndDigit);
					companyTO.SetAddDate(System.DateTime.Now);
					companyTO.SetAddWho(GetCurrentLoggedOnUser());

					RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
					rdbmsPersistence.Create(companyTO);

					sReturn = " :Company is successfully added.";
				}
				return sReturn;
			}
			catch (Exception)
			{
				// Same failure reporting and finally behaviour as the other string-returning
				// overload: any exception becomes this message.
				sReturn = "ERROR:Company is not successfully added.";
				return sReturn;
			}
			finally
			{
				sReturn = null;
			}
		}

		public string AddCompany(int lCompPrefixIndex, string sCageCode, string sCompanyName, string sPrimaryAddress, string primaryCity, string primaryState, string postalCode, string countryName, string companyPrefix)
		{
			return null;
		}

		public string AddCompany(string sCompPrefixIndex, string sCageCode, string sCompanyName, string sPrimaryAddress, string primaryCity, string primaryState, string postalCode, string countryName, string companyPrefix)
		{
			return null;
		}

		public string CompanyPrefixIndex(string sCompanyName)
		{
			return null;
		}

		/// <summary>
		/// Looks up companies whose CompanyPrefixIndex equals the parsed value and returns true
		/// when none exist or GetList returns null. Parsing happens while the filter is built, so
		/// "01" and "1" query the same value, and non-numeric text throws FormatException before
		/// the try is reached.
		/// </summary>
		private bool IsCompanyPrefixIndexUnique(string sOptionalValue)
		{
			ListRequest listRequest = new ListRequest();
			listRequest.m_sSelection = "CompanyTO.CompanyPrefixIndex";
			StringBuilder filterXml = new StringBuilder();
			filterXml.Append("<c><n>");
			filterXml.Append("CompanyTO.CompanyPrefixIndex</n><op>eq</op><v>");
			filterXml.Append(Int64.Parse(sOptionalValue));
			filterXml.Append("</v></c>");
			listRequest.m_sFilterXml = filterXml.ToString();

			try
			{
				DataSet dataSet;
				RDBMSPersistence relationalDb = new RDBMSPersistence();
				dataSet = relationalDb.GetList(listRequest);

				if(dataSet != null)
				{
					// Only the first table of the DataSet is examined; any row there means the
					// index is taken.
					if(dataSet.Tables[0].Rows.Count == 0)
						return true;
					else
						return false;
				}
				else
					return true;

			}
			catch
			{
				throw;
			}

		}

		public string[][] FetchComboContainer(int companyId, int containerTypeId)
		{
			return null;
		}

		string[][] IDataAccessLayer.FetchComboContainer(int companyId)
		{
			return null;
		}

		string[][] IDataAccessLayer.FetchComboContainer()
		{
			return null;
		}
	}
}
