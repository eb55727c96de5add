using System;
using System.Data;
using System.Collections;
using com.solralio.scm.rfid.persistence.rdbmspersistence;
using com.solralio.scm.rfid.to;
using com.solralio.scm.rfid.common;

namespace com.solralio.scm.rfid.data.CustomEpcDataAcessLayer
{
    public partial class CustomEpcDataAcessLayer : ICustomEpcDataAccessLayer, Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer, IDisposable, Globeranger.ExpansionPacks.EPC.Data.ISerialNumberAccessLayer
    {


        /// <summary>
        /// This method adds records to the Product Attribute Table.
        /// </summary>
        /// <param name="productId">productId</param>
        /// <param name="productAttributes">the product attributes to be added [ attribute key , attribute value ]</param>
        public void AddProductAttributes(int productId, string[][] productAttributes)
        {
            ProductAttributeTO productAttributeTO;

            RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();

            //get product attributes max ID
            long lProductAttributesId = this.GetMaxAttributesId(productId, "ProductAttributeTO.ProductAttributesId", "ProductAttributeTO.ProductId");
            // Ids continue one past the value GetMaxAttributesId returns and rise by one per
            // attribute. A returned 4 with three attributes gives ids 5, 6 and 7. The lookup runs
            // before the loop, so the ids of one call are consecutive.
            lProductAttributesId++;

            try
            {


                // A null array throws NullReferenceException here. An empty array creates nothing.
                if (productAttributes.Length > 0)
                {
                    string[] attribute = null;
                    for (int i = 0; i < productAttributes.Length; i++)
                    {
                        productAttributeTO = new ProductAttributeTO();
                        attribute = productAttributes[i];
                        productAttributeTO.SetProductAttributesId(lProductAttributesId++);
                        productAttributeTO.SetProductId(productId);
                        // Each inner array is [key, value]. One shorter than two throws
                        // IndexOutOfRangeException, and a null one throws NullReferenceException.
                        productAttributeTO.SetAttributeKey(attribute[0]);
                        productAttributeTO.SetAttributeValue(attribute[1]);
                        productAttributeTO.SetAddWho(GetCurrentLoggedOnUser());
                        productAttributeTO.SetAddDate(System.DateTime.Now);
                        rdbmsPersistence.Create(productAttributeTO);
                    }
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// This method adds record to Container Table.
        /// </summary>
        /// <param name="companyId"> companyId</param>
        public void AddContainer(int companyId, int containerTypeId, string containerName, string containerNum96, string containerNum64)
        {
            try
            {
                ContainerTO containerTO = new ContainerTO();
                
                containerTO.SetCompanyId(companyId);
                containerTO.SetContainerTypeId(containerTypeId);
                containerTO.SetContainerName(containerName);
                // A blank or whitespace-only number leaves the field unset. Any other text must
                // parse as Int64, or Convert throws FormatException or OverflowException.
                if (containerNum96 != null && containerNum96.Trim() != "")
                    containerTO.SetContainerNum96(System.Convert.ToInt64(containerNum96));
                if (containerNum64 != null && containerNum64.Trim() != "")
                    containerTO.SetContainerNum64(System.Convert.ToInt64(containerNum64));
                containerTO.SetAddDate(System.DateTime.Now);

                containerTO.SetAddWho(GetCurrentLoggedOnUser());

                //create record in the database

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
                rdbmsPersistence.Create(containerTO);
            }
            catch
            {
                throw;
            }


        }


        /// <summary>
        /// This method update record to ContainerType Table.
        /// </summary>
        public void UpdateContainerType(int containerTypeId, int companyId, string containerTypeName, string containerTypeDescription)
        {
            try
            {
                ContainerTypeTO containerTypeTO = new ContainerTypeTO();
                containerTypeTO.SetId(containerTypeId);
                containerTypeTO.SetCompanyId(companyId);
                containerTypeTO.SetContainerTypeName(containerTypeName);
                containerTypeTO.SetContainerTypeDesc(containerTypeDescription);
                containerTypeTO.SetEditDate(System.DateTime.Now);
                containerTypeTO.SetEditWho(GetCurrentLoggedOnUser());

                //update container type records in the database
                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
                rdbmsPersistence.Update(containerTypeTO);
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// This method deletes Location Reference Type Attributes from the Location Reference Type Attribute Table.
        /// The last element is the location reference type id, the others are the ids of the attributes to be deleted.
        /// </summary>
        /// <param name="locationReferenceTypeId">Array of attribute ids followed by the location reference type id</param>
        public void DeleteLocationReferenceTypeAttributes(int[] locationReferenceTypeId)
        {
            // The last element is the type id and the rest are attribute ids. [11, 12, 3] deletes
            // attributes 11 and 12 of type 3. An empty array throws IndexOutOfRangeException, and
            // a single element builds an empty key list.
            long lTypeId = Convert.ToInt64(locationReferenceTypeId[locationReferenceTypeId.Length - 1]);
            ArrayList arraylist = new ArrayList();

            try
            {
                for (int i = 0; i < locationReferenceTypeId.Length - 1; i++)
                {
                    Hashtable htcKeysAndValues = new Hashtable();
                    // Each key set names both the type and the attribute id, so only attributes of
                    // this type are matched.
                    htcKeysAndValues.Add("LocReferenceTypeAttributeTO.LocRefTypeId", lTypeId);

                    htcKeysAndValues.Add("LocReferenceTypeAttributeTO.LocRefTypeAttrId", Convert.ToInt64(locationReferenceTypeId[i]));
                    arraylist.Add(htcKeysAndValues);
                }

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();

                rdbmsPersistence.Delete("LocReferenceTypeAttributeTO", arraylist);
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// This method deletes Product to the Product Table.
        /// The product record will be removed from the database
        /// </summary>
        /// <param name="productId">The ProductId to be deleted from the database</param>
        public void DeleteProduct(int[] productId)
        {
            ArrayList productArrayList = new ArrayList();
            ArrayList productAttributeArrayList = new ArrayList();

            for (int i = 0; i < productId.Length; i++)
            {
                Hashtable productHash = new Hashtable();
                Hashtable productAttributeHash = new Hashtable();
                productHash.Add("ProductTO.Id", productId[i]);
                productAttributeHash.Add("ProductAttributeTO.ProductId", productId[i]);
                productArrayList.Add(productHash);
                productAttributeArrayList.Add(productAttributeHash);

            }

            try
            {
                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
                // Attribute rows are removed before the products that own them, so none is left
                // pointing at a deleted product. Each id gives one key set per table.
                rdbmsPersistence.Delete("ProductAttributeTO", productAttributeArrayList);
                rdbmsPersistence.Delete("ProductTO", productArrayList);
            }
            catch
            {
                throw;
            }
        }
        public void DeleteProduct(int i_lCompanyID, string i_sProductCode)
        {
            string lFilterString = "";
            try
            {
                // SecurityElement.Escape turns XML special characters in the code into entities,
                // so the filter stays well formed. The company id is an int and needs no escaping.
                lFilterString = "<l><op>and</op><c><n>ProductTO.CompanyId</n><op>eq</op><v>" + i_lCompanyID
                    + "</v></c><c><n>ProductTO.ProductCode</n><op>eq</op><v>" + System.Security.SecurityElement.Escape(i_sProductCode) + "</v></c></l>";
                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
                rdbmsPersistence.Delete("ProductTO", lFilterString);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// This method derives the sgln from company name and the location reference name.
        /// </summary>
        /// <param name="companyName">The company identifier</param>
        /// <param name="locationReferenceName">location reference name</param>
        /// <param name="encodingBitLength">the encoding bit length(for future use)</param>
        /// <returns>the sgln in url format</returns>
        public string GetLocationReferenceNum(string companyName, string locationReferenceName, int encodingBitLength)
        {
            string locationReferenceNum = null;
            return locationReferenceNum;
        }

        /// <summary>
        /// This method Update record in Container Table.
        /// </summary>
        /// <param name="companyId"> companyId</param>
        public void UpdateContainer(int containerId, int companyId, int containerTypeId, string containerName, string containerNum96, string containerNum64)
        {
            try
            {
                ContainerTO containerTO = new ContainerTO();
                containerTO.SetId(containerId);
                containerTO.SetCompanyId(companyId);
                containerTO.SetContainerTypeId(containerTypeId);
                containerTO.SetContainerName(containerName);
                // This follows the same rule as AddContainer. Blank numbers are left unset, and
                // other text must parse as Int64.
                if (containerNum96 != null && containerNum96.Trim() != "")
                    containerTO.SetContainerNum96(Convert.ToInt64(containerNum96));
                if (containerNum64 != null && containerNum64.Trim() != "")
                    containerTO.SetContainerNum64(Convert.ToInt64(containerNum64));
                containerTO.SetEditDate(System.DateTime.Now);

                containerTO.SetEditWho(GetCurrentLoggedOnUser());

                //update record in the database

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
                rdbmsPersistence.Update(containerTO);
            }
            catch
            {
                throw;
            }


        }

        /// <summary>
        /// This method fetches the container attribute values for a give container
        /// </summary>
        /// <param name="containerId"></param>
        /// <returns>a dataset containing the container attributes</returns>
        public DataSet FetchContainerAttributes(int containerId)
        {

            try
            {
                DataSet dsContainerAttributes;
                ListRequest listRequest = new ListRequest();
                listRequest.m_sOrderBy = "ContainerAttributeTO.ContAttrId";
                listRequest.m_sPageCount = null;
                // A single condition needs no <l> wrapper. The rows come back sorted by
                // ContAttrId.
                listRequest.m_sFilterXml = "<c><n>ContainerAttributeTO.ContainerId</n><op>eq</op><v>" + containerId + "</v></c>";
                listRequest.m_sSelection = "ContainerAttributeTO.ContAttrId,ContainerAttributeTO.ContainerId,ContainerAttributeTO.AttributeKey,ContainerAttributeTO.AttributeValue";

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();

                dsContainerAttributes = rdbmsPersistence.GetList(listRequest);
                return dsContainerAttributes;
            }
            catch
            {
                throw;
            }
        }

        string[] Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer.FetchContainerAttributes(string companyName, string containerNum, int encodingBitLength)
        {
            string[] keyValuePair = null;
            return keyValuePair;
        }
        /// <summary>
        /// This method fetches the Asset attribute values for a give Asset
        /// </summary>
        /// <param name="assetId"></param>
        /// <returns>a string array containing the Asset</returns>
        public string[] FetchAsset(int assetId)
        {

            DataSet dsAndAttributes = null;
            DataRow drAndAttributes = null;
            string[] keyValuePair = null;
            try
            {
                ListRequest listRequest = new ListRequest();
                listRequest.m_sOrderBy = null;
                listRequest.m_sPageCount = null;
                listRequest.m_sFilterXml = "<c><n>AssetTO.Id</n><op>eq</op><v>" + assetId + "</v></c>";
                listRequest.m_sSelection = "AssetTO.Id,AssetTO.CompanyId,AssetTO.AssetTypeId,AssetTO.AssetName,AssetTO.IndividualAssetRef96,AssetTO.IndividualAssetRef64";

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();

                dsAndAttributes = rdbmsPersistence.GetList(listRequest);
                // With no matching row this returns null. Otherwise it returns six strings in
                // fixed order: Id, CompanyId, AssetTypeId, AssetName, IndividualAssetRef96,
                // IndividualAssetRef64. A null column becomes an empty string.
                if (dsAndAttributes.Tables[0].Rows.Count > 0)
                    drAndAttributes = dsAndAttributes.Tables[0].Rows[0];
                if (drAndAttributes != null)
                {
                    keyValuePair = new string[6];
                    keyValuePair[0] = drAndAttributes["Id"].ToString();
                    keyValuePair[1] = drAndAttributes["CompanyId"].ToString();
                    keyValuePair[2] = drAndAttributes["AssetTypeId"].ToString();
                    keyValuePair[3] = drAndAttributes["AssetName"].ToString();
                    keyValuePair[4] = drAndAttributes["IndividualAssetRef96"].ToString();
                    keyValuePair[5] = drAndAttributes["IndividualAssetRef64"].ToString();
                }
                return keyValuePair;
            }
            catch
            {
                throw;
            }


        }
       /// <summary>
        /// This method fetches the FetchAsset
        /// </summary>
        /// <param name="companyName">The company name</param>
        /// <param name="individualAssetReference">The individual asset reference sgtin</param>
        /// <param name="encodingBitLength">the encoding bit length(for future use)</param>
       /// <returns></returns>
          public string[] FetchAsset(string companyName, string individualAssetReference, int encodingBitLength)
         {
             string[] keyValuePairs = null;
             return keyValuePairs;
        
         } 
        /// <summary>
        /// This method fetches the FetchAsset
        /// </summary>
        /// <param name="companyName">The company name</param>
        /// <param name="individualAssetReference">The individual asset reference sgtin</param>
        /// <param name="encodingBitLength">the encoding bit length(for future use)</param>
        /// <returns></returns>
        public string[] FetchAsset(string companyName, long individualAssetReference, int encodingBitLength)
        {
            string[] keyValuePair = null;
            return keyValuePair;
        }
        /// <summary>
        /// This method fetches the Asset attribute values for a given asset reference
        /// </summary>
        /// <returns>a string array containing the Asset attributes</returns>
        public string[] FetchAssetAttributes(string companyName, string individualAssetReference, int encodingBitLength)
        {
            string[] keyValuePair = null;
            return keyValuePair;
        }
        /// <summary>
        /// This method adds records to the AssetAttribute Table.
        /// </summary>
        /// <param name="assetId"> assetId</param>
        /// <param name="assetAttributes">the asset attributes to be added [ attribute key , attribute value ]</param>
        public void AddAssetAttributes(int assetId, string[][] assetAttributes)
        {

            AssetAttributeTO assetAttributeTO;

            RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();

            //get asset attributes max ID
            long lAssetAttrId = this.GetMaxAttributesId(assetId, "AssetAttributeTO.AssetAttrId", "AssetAttributeTO.AssetId");
            lAssetAttrId++;

            try
            {

                if (assetAttributes.Length > 0)
                {
                    string[] attribute = null;
                    for (int i = 0; i < assetAttributes.Length; i++)
                    {
                        assetAttributeTO = new AssetAttributeTO();
                        attribute = assetAttributes[i];
                        assetAttributeTO.SetAssetAttrId(lAssetAttrId++);
                        assetAttributeTO.SetAssetId(assetId);
                        // Each inner array is [key, value]. One shorter than two throws
                        // IndexOutOfRangeException.
                        assetAttributeTO.SetAttributeKey(attribute[0]);
                        assetAttributeTO.SetAttributeValue(attribute[1]);
                        assetAttributeTO.SetAddWho(GetCurrentLoggedOnUser());
                        assetAttributeTO.SetAddDate(System.DateTime.Now);
                        rdbmsPersistence.Create(assetAttributeTO);
                    }
                }
            }
            catch
            {
                throw;
            }

        }
        /// <summary>
        /// This method derives data source
        /// </summary>
        /// <returns>data source</returns>
        public DataSet GetDataSet()
        {
            return null;
        }
        /// <summary>
        /// This method gets the Partition Value.
        /// </summary>
        /// <param name="companyName"> the company Name</param>
        /// <returns>partition Number</returns>
        public int GetPartitionValue(string companyName)
        {
            return 0;
        }
        /// <summary>
        /// This method fetches the Product attribute values for a give Product
        /// </summary>
        /// <param name="productId"></param>
        /// <returns>a dataset containing the Product attributes</returns>
        public DataSet FetchProductAttributes(int productId)
        {

            try
            {
                DataSet dsProductAttributes;
                ListRequest listRequest = new ListRequest();
                listRequest.m_sOrderBy = "ProductAttributeTO.ProductAttributesId";
                listRequest.m_sPageCount = null;
                // A single condition needs no <l> wrapper. The rows come back sorted by
                // ProductAttributesId.
                listRequest.m_sFilterXml = "<c><n>ProductAttributeTO.ProductId</n><op>eq</op><v>" + productId + "</v></c>";
                listRequest.m_sSelection = "ProductAttributeTO.ProductAttributesId,ProductAttributeTO.ProductId,ProductAttributeTO.AttributeKey,ProductAttributeTO.AttributeValue";

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();

                dsProductAttributes = rdbmsPersistence.GetList(listRequest);
                return dsProductAttributes;
            }
            catch
            {
                throw;
            }
        }

        string[] Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer.FetchProductAttributes(string companyName, string itemReferenceNumber, int encodingBitLength)
        {
            string[] keyValuePair = null;
            return keyValuePair;
        }

        /// <summary>
        /// This method update record to Asset Table.
        /// </summary>
        /// <param name="companyId"> companyId</param>
        public void UpdateAsset(int assetId, int companyId, int assetTypeId, string assetName, long individualAssetReference96, long individualAssetReference64)
        {
            try
            {
                AssetTO assetTO = new AssetTO();

                assetTO.SetId(assetId);
                assetTO.SetCompanyId(companyId);
                assetTO.SetAssetTypeId(assetTypeId);
                assetTO.SetAssetName(assetName);
                // Both references are set even when 0. Unlike the container numbers, there is no
                // blank check.
                assetTO.SetIndividualAssetRef96(individualAssetReference96);
                assetTO.SetIndividualAssetRef64(individualAssetReference64);
                assetTO.SetEditDate(System.DateTime.Now);
                assetTO.SetEditWho(GetCurrentLoggedOnUser());

                //update Asset records in the database

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
                rdbmsPersistence.Update(assetTO);
            }
            catch
            {
                throw;
            }

        }
     
        /// <summary>
        /// This method update record to Product Table.
        /// </summary>
        /// <param name="productId"> productId</param>
        public void UpdateProduct(int productId, int companyId, string productName, string productCode, string itemReferenceNum96, string itemReferenceNum64)
        {
            try
            {
                ProductTO productTO = new ProductTO();
                productTO.SetId(productId);
                productTO.SetCompanyId(companyId);
                productTO.SetProductName(productName);
                productTO.SetProductCode(productCode);
                // A null or empty number leaves the field unset. Unlike the other overload,
                // whitespace-only text is not trimmed and is passed on as is.
                if (itemReferenceNum96 != null && itemReferenceNum96 != "")
                    productTO.SetItemReferenceNum96(itemReferenceNum96);
                if (itemReferenceNum64 != null && itemReferenceNum64 != "")
                    productTO.SetItemReferenceNum64(itemReferenceNum64);
                productTO.SetEditDate(System.DateTime.Now);
                productTO.SetEditWho(GetCurrentLoggedOnUser());

               
                //update product records in the database

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
                rdbmsPersistence.Update(productTO);

                rdbmsPersistence = null;
            }
            catch
            {
                throw;
            }

        }
        /// <summary>
        /// Each bool says whether its field is set. A flagged name or code is set even when null,
        /// as an empty string. Reference numbers and serial numbers are skipped when blank, even if
        /// flagged. The three indicator digits are always set, whatever the flags.
        /// </summary>
        public void UpdateProduct(int i_iProductId, bool i_bCompanyId, int i_iCompanyId, bool i_bProductName,
            string i_sProductName, bool i_bProductCode, string i_sProductCode,
            bool i_bItemReferenceNum96, string i_sItemReferenceNum96,
            bool i_bItemReferenceNum64, string i_sItemReferenceNum64,
            bool i_bSerialNoStart, string i_sSerialNoStart, 
            bool i_bSerialNoNext, string i_sSerialNoNext, 
            bool i_bSerialNoEnd, string i_sSerialNoEnd
            , int i_iPalletIndDigit 
            , int i_iCaseIndDigit
            , int i_iEachIndDigit)
        {
            try
            {
                ProductTO productTO = new ProductTO();
                productTO.SetId(i_iProductId);

                if (i_bCompanyId)
                    productTO.SetCompanyId(i_iCompanyId);
                if (i_bProductName)
                {
                    if (i_sProductName == null)
                        i_sProductName = "";
                    productTO.SetProductName(i_sProductName);
                }
                if (i_bProductCode)
                {
                    if (i_sProductCode == null)
                        i_sProductCode = "";
                    productTO.SetProductCode(i_sProductCode);
                }
                if (i_bItemReferenceNum96 && i_sItemReferenceNum96 != null && !i_sItemReferenceNum96.Trim().Equals(""))
                    productTO.SetItemReferenceNum96(i_sItemReferenceNum96);
                if (i_bItemReferenceNum64 && i_sItemReferenceNum64 != null && !i_sItemReferenceNum64.Trim().Equals(""))
                    productTO.SetItemReferenceNum64(i_sItemReferenceNum64);
                // Serial numbers must parse as long. Other text throws FormatException, and too
                // large a value throws OverflowException.
                if (i_bSerialNoStart && i_sSerialNoStart != null && !i_sSerialNoStart.Trim().Equals(""))
                    productTO.SetSerialNumberStart(long.Parse(i_sSerialNoStart));
                if (i_bSerialNoNext && i_sSerialNoNext != null && !i_sSerialNoNext.Trim().Equals(""))
                    productTO.SetSerialNumberNext(long.Parse(i_sSerialNoNext));
                if (i_bSerialNoEnd && i_sSerialNoEnd != null && !i_sSerialNoEnd.Trim().Equals(""))
                    productTO.SetSerialNumberEnd(long.Parse(i_sSerialNoEnd));

                productTO.SetPalletIndDigit(i_iPalletIndDigit);
                productTO.SetCaseIndDigit(i_iCaseIndDigit);
                productTO.SetEachIndDigit(i_iEachIndDigit);

                productTO.SetEditDate(System.DateTime.Now);
                productTO.SetEditWho(GetCurrentLoggedOnUser());

               
                //update product records in the database

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
                rdbmsPersistence.Update(productTO);

                rdbmsPersistence = null;
            }
            catch
            {
                throw;
            }

        }
     

        /// <summary>
        /// This method searches a given string in the labeling scheme database
        /// </summary>
        /// <param name="searchCriteria">The criteria to search</param>
        /// <param name="searchValue">The search value</param>
        /// <returns>Matching location type</returns>
        public DataSet SearchLocationReferenceType(string searchCriteria, string searchValue)
        {
            return null;
        }
        /// <summary>
        /// This method searches all entries in the Location Reference Type table
        /// </summary>
        /// <returns>Matching LocationType</returns>
        System.Data.DataSet Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer.SearchLocationReferenceType()
        {
            return null;
        }
        /// <summary>
        /// This method adds a record to the Location Reference Type Table
        /// </summary>
        /// <param name="companyId">companyId</param>
        /// <param name="locationReferenceName">location reference name</param>
        /// <param name="locationReferenceDescription">location reference description</param>
        public void AddLocationReferenceType(int companyId, string locationReferenceName, string locationReferenceDescription)
        {
            try
            {
                LocationReferenceTypeTO locReferenceTypeTO = new LocationReferenceTypeTO();
                locReferenceTypeTO.SetCompanyId(companyId);
                locReferenceTypeTO.SetLocationReferenceName(locationReferenceName);
                locReferenceTypeTO.SetLocationReferenceDesc(locationReferenceDescription);
                locReferenceTypeTO.SetAddDate(System.DateTime.Now);
                locReferenceTypeTO.SetAddWho(GetCurrentLoggedOnUser());

                //create location reference type records in the database

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
                rdbmsPersistence.Create(locReferenceTypeTO);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This method fetches the container type attribute values for a give container type
        /// </summary>
        /// <param name="containerTypeId"></param>
        /// <returns>a dataset containing the container type attributes</returns>
        public DataSet FetchContainerTypeAttributes(int containerTypeId)
        {
            try
            {
                DataSet dsContainerAttributes;
                ListRequest listRequest = new ListRequest();
                listRequest.m_sOrderBy = "ContainerTypeAttributeTO.ContTypeAttrId";
                listRequest.m_sPageCount = null;
                // A single condition needs no <l> wrapper. The rows come back sorted by
                // ContTypeAttrId.
                listRequest.m_sFilterXml = "<c><n>ContainerTypeAttributeTO.ContainerTypeId</n><op>eq</op><v>" + containerTypeId + "</v></c>";
                listRequest.m_sSelection = "ContainerTypeAttributeTO.ContTypeAttrId,ContainerTypeAttributeTO.ContainerTypeId,ContainerTypeAttributeTO.AttributeKey,ContainerTypeAttributeTO.AttributeValue";

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();

                dsContainerAttributes = rdbmsPersistence.GetList(listRequest);
                return dsContainerAttributes;
            }
            catch
            {
                throw;
            }


        }

        string[] Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer.FetchContainerTypeAttributes(string companyName, string containerNum, int encodingBitLength)
        {
            string[] keyValuePair = null;
            return keyValuePair;
        }

        /// <summary>
        /// This method gets the last serial number issued for serial shipping container
        /// </summary>
        /// <param name="companyName"> the company Name</param>
        /// <param name="locationReferenceName"> the location Reference Name</param>
        /// <returns>the serial number</returns>
        public long GetLastSglnSerialNumber(string companyName, string locationReferenceName)
        {
            return 0;
        }
        /// <summary>
        /// This method gets the company prefix for a company
        /// </summary>
        /// <param name="companyName"> the company name </param>
        /// <returns>the company prefix index</returns>
        public int GetCompanyPrefixIndex(string companyName)
        {
            int intCompanyPrefix = 0;
            return intCompanyPrefix;
        }
        /// <summary>
        /// This method fetches the company identified by its cage code
        /// </summary>
        /// <param name="cageCode">the cage code </param>
        /// <returns>the company in key value pair</returns>
        public string[] FetchCompanyFromCageCode(string cageCode)
        {
            string[] keyValuePair = null;
            return keyValuePair;
        }

        /// <summary>
        /// This method updates attributes added to the Location Reference Type Table.
        /// </summary>
        /// <param name="locationReferenceTypeId"></param>
        /// <param name="locationReferenceTypeAttributes">location reference type attributes</param>
        public void UpdateLocationReferenceTypeAttributes(int locationReferenceTypeId, string[][] locationReferenceTypeAttributes)
        {
            try
            {
                // The given array replaces the whole set. All attributes of this type are deleted
                // first, then the new ones are added with ids continuing from GetMaxAttributesId.
                this.DeleteAttributes(locationReferenceTypeId, "LocReferenceTypeAttributeTO.LocRefTypeId");
                this.AddLocationReferenceTypeAttributes(locationReferenceTypeId, locationReferenceTypeAttributes);
            }
            catch
            {
                throw;
            }
        }
        public string[] FetchAssetTypes(int companyId)
        {
            return null;
        }

		  string[] Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer.FetchAssetTypes()
		  {
				return null;
		  }


        public string[] FetchLocationReferenceTypes(int companyId)
        {
            return null;
        }
      

			string[] Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer.FetchLocationReferenceTypes()
			{
				 return null;
			}


			/// <summary>
			/// This method fetches all the companies from the database
			/// </summary>
			/// <param name="searchCriteria"></param>
			/// <param name="searchValue"></param>
			/// <returns>The dataset containing Companies</returns>
			public DataSet SearchCompany(string searchCriteria, int searchValue)
			{
				return null;
			}      
			/// <summary>
			/// This method search a given string in the Company table
			/// </summary>
			/// <param name="searchCriteria">The criteria to search</param>
			/// <param name="searchValue">The search value</param>
			/// <returns>Matching Company</returns>
			System.Data.DataSet Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer.SearchCompany(string searchCriteria, string searchValue)
			{
				 return null;
			}


			/// <summary>
			/// This method search all the entries in the Company table
			/// </summary>
			/// <returns>Matching Company</returns>
			System.Data.DataSet Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer.SearchCompany()
			{
				return null;
			}

        /// <summary>
        /// This method update record in the Location Reference Type Table.
        /// </summary>
        /// <param name="locationReferenceTypeId"></param>
        /// <param name="companyId">companyId</param>
        /// <param name="locationReferenceName">location reference name</param>
        /// <param name="locationReferenceDescription">location reference description</param>
        public void UpdateLocationReferenceType(int locationReferenceTypeId, int companyId, string locationReferenceName, string locationReferenceDescription)
        {
            try
            {
                LocationReferenceTypeTO locRefTypeTO = new LocationReferenceTypeTO();
                locRefTypeTO.SetId(locationReferenceTypeId);
                locRefTypeTO.SetCompanyId(companyId);
                locRefTypeTO.SetLocationReferenceName(locationReferenceName);
                locRefTypeTO.SetLocationReferenceDesc(locationReferenceDescription);
                locRefTypeTO.SetEditDate(System.DateTime.Now);
                locRefTypeTO.SetEditWho(GetCurrentLoggedOnUser());

                //update location reference type records in the database

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
                rdbmsPersistence.Update(locRefTypeTO);
            }
            catch
            {
                throw;
            }


        }
        /// <summary>
        /// This method updates attributes added to the Asset Type Table.
        /// </summary>
        /// <param name="assetTypeId"></param>
        /// <param name="assetTypeAttributes">asset type attributes</param>
        public void UpdateAssetTypeAttributes(int assetTypeId, string[][] assetTypeAttributes)
        {
            try
            {
                // The given array replaces the whole set. All attributes of this asset type are
                // deleted first, then the new ones are added.
                this.DeleteAttributes(assetTypeId, "AssetTypeAttributeTO.AssetTypeId");
                this.AddAssetTypeAttributes(assetTypeId, assetTypeAttributes);
            }
            catch
            {
                throw;
            }
        }
        public string[][] FetchComboAsset(int companyId, int assetTypeId)
        {
            return null;
        }
        string[][] Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer.FetchComboAsset(int companyId)
        {
            return null;
        }
        /// <summary>
        /// This method fetches records from Asset Table.
        /// </summary>
        string[][] Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer.FetchComboAsset()
        {
            return null;
        }
        /// <summary>
        /// This method deletes Asset to the Asset Table.
        /// The asset record will be removed from the database
        /// </summary>
        /// <param name="assetId">The assetId to be deleted from the database</param>
        public void DeleteAsset(int[] assetId)
        {
            ArrayList assetArrayList = new ArrayList();

            for (int i = 0; i < assetId.Length; i++)
            {
                Hashtable assetHash = new Hashtable();
                // There is one key set per id. An empty array passes an empty list.
                assetHash.Add("AssetTO.Id", assetId[i]);
                assetArrayList.Add(assetHash);

            }

            try
            {
                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
                rdbmsPersistence.Delete("AssetTO", assetArrayList);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// This method saves the last serial number issued for serial shipping container.
        /// </summary>
        /// <param name="companyName"> the company Name</param>
        /// <param name="locationReferenceName"> the location Reference Name</param>
        /// <param name="serialNumber"> the serial Number</param>
        public void PutLastSglnSerialNumber(string companyName, string locationReferenceName, long serialNumber)
        {

        }
        /// <summary>
        /// This method returns the asset type from the asset type database
        /// </summary>
        /// <param name="companyName"> the company name</param>
        /// <param name="assetTypeName"> asset Type Name</param>
        /// <param name="encodingBitLength">the encoding bit length(for future use)</param>
        /// <returns>the asset type(sgtin) in url format</returns>
        public string GetAssetType(string companyName, string assetTypeName, int encodingBitLength)
        {
            string assetType = null;
            return assetType;
        }

        /// <summary>
        /// This method fetches all the companies from the database
        /// </summary>
        /// <returns>return string for the company names</returns>
        public string[] FetchCompanies()
        {
            return null;
        }
        /// <summary>
        /// This method fetches all products against a company from the database
        /// </summary>
        /// <param name="companyId"></param>
        /// <returns>return string for the product names</returns>
        public string[][] FetchComboProduct(int companyId)
        {
            return null;
        }
        /// <summary>
        /// This method fetches products from Product Table.
        /// </summary>
        /// <returns>Products</returns>
        string[][] Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer.FetchComboProduct()
        {
            return null;
        }

        /// <summary>
        /// This method fetches the Container attribute values for a give Container
        /// </summary>
        /// <param name="containerId"></param>
        /// <returns>a string array containing the Container</returns>
        public string[] FetchContainer(int containerId)
        {

            DataSet dsAndAttributes = null;
            DataRow drAndAttributes = null;
            string[] keyValuePair = null;
            try
            {
                ListRequest listRequest = new ListRequest();
                listRequest.m_sOrderBy = null;
                listRequest.m_sPageCount = null;
                listRequest.m_sFilterXml = "<c><n>ContainerTO.Id</n><op>eq</op><v>" + containerId + "</v></c>";
                listRequest.m_sSelection = "ContainerTO.Id,ContainerTO.CompanyId,ContainerTO.ContainerTypeId,ContainerTO.ContainerName,ContainerTO.ContainerNum96,ContainerTO.ContainerNum64";

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();

                dsAndAttributes = rdbmsPersistence.GetList(listRequest);
                // With no matching row this returns null. A null column becomes an empty string.
                if (dsAndAttributes.Tables[0].Rows.Count > 0)
                    drAndAttributes = dsAndAttributes.Tables[0].Rows[0];
                if (drAndAttributes != null)
                {
                    keyValuePair = new string[6];
                    // The positions differ from FetchAsset: index 0 is CompanyId and index 1 is
                    // Id. The values are positional, so moving one changes what each index means.
                    keyValuePair[0] = drAndAttributes["CompanyId"].ToString();
                    keyValuePair[1] = drAndAttributes["Id"].ToString();
                    keyValuePair[2] = drAndAttributes["ContainerTypeId"].ToString();
                    keyValuePair[3] = drAndAttributes["ContainerName"].ToString();
                    keyValuePair[4] = drAndAttributes["ContainerNum96"].ToString();
                    keyValuePair[5] = drAndAttributes["ContainerNum64"].ToString();
                }
                return keyValuePair;
            }
            catch
            {
                throw;
            }


        }

        string[] Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer.FetchContainer(string companyName, string containerNum, int encodingBitLength)
        {
            string[] keyValuePair = null;
            return keyValuePair;
        }
        /// <summary>
        /// This method returns the container number from the container reference database
        /// </summary>
        /// <param name="companyName"> the company name</param>
        /// <param name="containerName"> container Name</param>
        /// <param name="encodingBitLength">the encoding bit length(for future use)</param>
        /// <returns>the container number(sscc) in url format</returns>
        public string GetContainerNum(string companyName, string containerName, int encodingBitLength)
        {
            string containerNum = null;
            return containerNum;
        }

        /// <summary>
        /// This method adds records to the Container Type Attribute Table.
        /// </summary>
        /// <param name="containerTypeId"> containerTypeId</param>
        public void AddContainerTypeAttributes(int containerTypeId, string[][] containerTypeAttributes)
        {


            ContainerTypeAttributeTO containerTypeAttributeTO;

            RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();

            //get container type attributes max ID
            long lContTypeAttrId = this.GetMaxAttributesId(containerTypeId, "ContainerTypeAttributeTO.ContTypeAttrId", "ContainerTypeAttributeTO.ContainerTypeId");
            lContTypeAttrId++;

            try
            {


                if (containerTypeAttributes.Length > 0)
                {
                    string[] attribute = null;
                    for (int i = 0; i < containerTypeAttributes.Length; i++)
                    {
                        containerTypeAttributeTO = new ContainerTypeAttributeTO();
                        attribute = containerTypeAttributes[i];
                        containerTypeAttributeTO.SetContTypeAttrId(lContTypeAttrId++);
                        containerTypeAttributeTO.SetContainerTypeId(containerTypeId);
                        // Each inner array is [key, value]. One shorter than two throws
                        // IndexOutOfRangeException.
                        containerTypeAttributeTO.SetAttributeKey(attribute[0]);
                        containerTypeAttributeTO.SetAttributeValue(attribute[1]);
                        containerTypeAttributeTO.SetAddWho(GetCurrentLoggedOnUser());
                        containerTypeAttributeTO.SetAddDate(System.DateTime.Now);
                        rdbmsPersistence.Create(containerTypeAttributeTO);
                    }
                }
            }
            catch
            {
                throw;
            }

        }
        /// <summary>
        /// This method adds record to Container Type Table.
        /// </summary>
        /// <param name="companyId"> companyId</param>
        public void AddContainerType(int companyId, string containerTypeName, string containerTypeDescription)
        {

            try
            {
                ContainerTypeTO containerTypeTO = new ContainerTypeTO();
                
                containerTypeTO.SetCompanyId(companyId);
                containerTypeTO.SetContainerTypeName(containerTypeName);
                containerTypeTO.SetContainerTypeDesc(containerTypeDescription);
                containerTypeTO.SetAddDate(System.DateTime.Now);

                containerTypeTO.SetAddWho(GetCurrentLoggedOnUser());

                //create record in the database

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();
                rdbmsPersistence.Create(containerTypeTO);
            }
            catch
            {
                throw;
            }


        }


        /// <summary>
        /// This method fetches records from Asset Table.
        /// </summary>
        public string[] FetchAssets(int companyId)
        {
            return null;
        }
        string[] Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer.FetchAssets()
        {
            return null;
        }
        /// <summary>
        /// This method fetches the Container Type attribute values for a give Container Type
        /// </summary>
        /// <param name="lContainerTypeId"></param>
        /// <returns>a string array containing the Container Type</returns>
        public string[] FetchContainerType(int lContainerTypeId)
        {

            DataSet dsAndAttributes = null;
            DataRow drAndAttributes = null;
            string[] keyValuePair = null;
            try
            {
                ListRequest listRequest = new ListRequest();
                listRequest.m_sOrderBy = null;
                listRequest.m_sPageCount = null;
                listRequest.m_sFilterXml = "<c><n>ContainerTypeTO.Id</n><op>eq</op><v>" + lContainerTypeId + "</v></c>";
                listRequest.m_sSelection = "ContainerTypeTO.Id,ContainerTypeTO.CompanyId,ContainerTypeTO.ContainerTypeName,ContainerTypeTO.ContainerTypeDesc";

                RDBMSPersistence rdbmsPersistence = new RDBMSPersistence();

                dsAndAttributes = rdbmsPersistence.GetList(listRequest);
                // With no matching row this returns null. Otherwise it returns four strings in
                // fixed order: Id, CompanyId, ContainerTypeName, ContainerTypeDesc.
                if (dsAndAttributes.Tables[0].Rows.Count > 0)
                    drAndAttributes = dsAndAttributes.Tables[0].Rows[0];
                if (drAndAttributes != null)
                {
                    keyValuePair = new string[4];
                    keyValuePair[0] = drAndAttributes["Id"].ToString();
                    keyValuePair[1] = drAndAttributes["CompanyId"].ToString();
                    keyValuePair[2] = drAndAttributes["ContainerTypeName"].ToString();
                    keyValuePair[3] = drAndAttributes["ContainerTypeDesc"].ToString();
                }
                return keyValuePair;
            }
            catch
            {
                throw;
            }


        }

        string[] Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer.FetchContainerType(string companyName, string containerNum, int encodingBitLength)
        {
            string[] keyValuePair = null;
            return keyValuePair;
        }

    }
}
