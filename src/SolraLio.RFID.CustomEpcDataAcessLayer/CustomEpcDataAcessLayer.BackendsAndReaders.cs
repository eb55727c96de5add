/*
 * Reads and writes company records and attributes, container type attributes, backend instances
 * and their parameters, RFID readers and reads, and printers, all through an RDBMS persistence
 * layer. Each method either fills a transfer object and passes it to Create, Update or Delete, or
 * builds a ListRequest (selected columns, an XML filter, an optional order) and passes it to
 * GetList to get a DataSet. Every method creates its own persistence object, so no state is kept
 * between calls; InitializeConnection is the one call that goes to the persistence class's static
 * setup. Most methods rethrow any failure unchanged, but the two UpdateCompany overloads catch
 * everything and report the outcome as a string. Several interface members return null without
 * touching the database.
 */
using System;
using System.Text;
using System.Collections;
using com.solralio.scm.rfid.common;
using com.solralio.scm.rfid.to;
using RDBMSPersistence = com.solralio.scm.rfid.persistence.rdbmspersistence;
using System.Data;

using Globeranger.ExpansionPacks.EPC.Data;

namespace com.solralio.scm.rfid.data.CustomEpcDataAcessLayer
{
    public partial class CustomEpcDataAcessLayer : ICustomEpcDataAccessLayer, IDataAccessLayer, IDisposable, ISerialNumberAccessLayer
    {

        #region "Container Operations"

        /// <summary>
        /// Replaces the attribute set rather than merging it. Existing rows matched on the
        /// container type id column are removed first, then every given key/value pair is inserted.
        /// The delete runs first, so if the insert fails the type is left with fewer attributes
        /// than before the call.
        /// </summary>
        public void UpdateContainerTypeAttributes(int containerTypeId, string[][] containerTypeAttributes)
        {
            try
            {
                DeleteAttributes(containerTypeId, "ContainerTypeAttributeTO.ContainerTypeId");
                AddContainerTypeAttributes(containerTypeId, containerTypeAttributes);
            }
            catch
            {
                // Rethrows unchanged, so the caller sees the original exception and stack trace.
                throw;
            }
        }

        #endregion

        #region "Asset Operations"

        /// <summary>
        /// The explicit interface member and the public overload below both return null for every
        /// input and run no query.
        /// </summary>
        string[][] IDataAccessLayer.FetchComboAssetType() { return null; }

        public string[][] FetchComboAssetType(int companyId) { return null; }

        #endregion
       
        #region "Company operation"
        /// <summary>
        /// Returns a status string rather than throwing. Null means nothing was written, a string
        /// starting with "ERROR:" means validation or persistence failed, and " :Records have been
        /// updated successfully." means the update ran. The record is written only in two cases:
        /// OptionalType is "CompanyPrefixIndex" with a unique non-blank value, or OptionalType is
        /// null and companyPrefix is not null. Any other OptionalType, or a blank index value,
        /// leaves bProceed false, so the method returns null.
        /// </summary>
        public string UpdateCompany(int companyId, string OptionalType, string OptionalValue, string companyName, string primaryAddress, string primaryCity, string primaryState, string postalCode, string countryName, int partitionValue, string companyPrefix)
        {
            string sResult =null;
            bool bProceed = false;
            
            try
            {
                if (OptionalType != null && OptionalType.Equals("CompanyPrefixIndex"))
                {
                    if (OptionalValue != null && !OptionalValue.Trim().Equals(""))
                    {
                        // The uniqueness check parses the value as a number. A non-numeric value
                        // throws here and lands in the catch, which returns the generic update
                        // error.
                        if (IsCompanyPrefixIndexUnique(companyId, OptionalValue))
                        {
                            // Normalises the index to its numeric form, for example "0042" becomes
                            // "42", which is the form the later Int64.Parse stores.
                            OptionalValue = (long.Parse(OptionalValue)).ToString();
                            bProceed = true;
                        }
                        else
                        {
                            sResult = "ERROR:Company Prefix Index already present, It must be unique.";
                        }

                    }
                }
                if (OptionalType == null && companyPrefix != null)
                {
                    bProceed = true;
                }
                if (bProceed)
                {
                    CompanyTO oCT = new CompanyTO();
                    oCT.SetId(companyId);
                    if (OptionalType != null)
                    {
                        if (OptionalType.Equals("CompanyPrefixIndex"))
                            oCT.SetCompanyPrefixIndex(Int64.Parse(OptionalValue));

                    } 
                    // Each of these strings is trimmed without a null check. A null companyName or
                    // address part throws, and the catch turns that into the "ERROR:" result.
                    oCT.SetCompanyName(companyName.Trim());
                    oCT.SetPrimaryAddress(primaryAddress.Trim());
                    oCT.SetPrimaryCity(primaryCity.Trim());
                    oCT.SetPrimaryState(primaryState.Trim());
                    oCT.SetPostalCode(postalCode.Trim());
                    oCT.SetCountryName(countryName.Trim());
                    oCT.SetPartitionValue(partitionValue);
                    oCT.SetCompanyPrefix(companyPrefix);
                    // Stamps the edit time and the current user, so the row records who last
                    // changed it.
                    oCT.SetEditDate(System.DateTime.Now);
                    oCT.SetEditWho(GetCurrentLoggedOnUser());

                    // A fresh persistence object per call. Update is keyed by the Id set above.
                    RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                    rdbmsPersistence.Update(oCT);

                    sResult = " :Records have been updated successfully.";   //To indiacte Successful update
                }
                return sResult;
            }
            catch
            {
                // Every exception, from parsing or from the database, is reported with this one
                // message, and the exception itself is discarded.
                sResult = "ERROR:Records have not been updated successfully";
                return sResult;
            }
            finally
            {
                // Runs after the return value has already been taken, so clearing the local does
                // not change what the caller receives.
                sResult = null;
            }
        }

        /// <summary>
        /// Flag-driven partial update. Each bool says whether its paired value is written to the
        /// record, and a null string with a true flag is stored as empty. The four digit fields are
        /// always set, whatever the flags. Whether the update runs depends only on the prefix index
        /// and companyPrefix values, not on their flags. Return values have the same meaning as in
        /// the other overload.
        /// </summary>
        public string UpdateCompany(int i_iCompanyId, bool i_bPrefixIndexValue,string i_sPrefixIndexValue, bool i_bCompanyName, string i_sCompanyName, bool i_bDescription, string i_sDescription, bool i_bPrimaryAddress, string i_sPrimaryAddress, bool i_bPrimaryCity, string i_sPrimaryCity, bool i_bPrimaryState, string i_sPrimaryState, bool i_bPostalCode, string i_sPostalCode, bool i_bCountryName ,string i_sCountryName, bool i_bPartitionValue, int i_iPartitionValue, bool i_bCompanyPrefix, string i_sCompanyPrefix, bool i_bSerialRefStart, string i_sSerialRefStart, bool i_bSerialRefNext, string i_sSerialRefNext, bool i_bSerialRefEnd, string i_sSerialRefEnd, int i_iPalletIndDigit, int i_iCaseIndDigit, int i_iEachIndDigit, int i_iExtensionDigit)
        {
            string sResult =null;
            bool bProceed = false;
            
            try
            {
                    // The uniqueness check runs whenever a non-blank index value is supplied, even
                    // if i_bPrefixIndexValue is false and the index will not be stored.
                    if (i_sPrefixIndexValue != null && !i_sPrefixIndexValue.Trim().Equals(""))
                    {
                        if (IsCompanyPrefixIndexUnique(i_iCompanyId,i_sPrefixIndexValue))
                        {
                            i_sPrefixIndexValue = (long.Parse(i_sPrefixIndexValue)).ToString();
                            bProceed = true;
                        }
                        else
                        {
                            sResult = "ERROR:Company Prefix Index already present, It must be unique.";
                        }
                    }

                // The sResult check stops a supplied companyPrefix from overriding a failed
                // uniqueness check. For example, a duplicate index with a prefix of "0614141"
                // still returns the duplicate error without writing anything.
                if (i_sCompanyPrefix != null && sResult == null)
                {
                    bProceed = true;
                }

                // With neither an index value nor a prefix supplied, the update still runs for the
                // flagged fields. A blank-but-not-null index with a null prefix satisfies none of
                // these branches, so the method returns null.
                if (i_sCompanyPrefix == null && i_sPrefixIndexValue == null)
                    bProceed = true;

                if (bProceed)
                {
                    CompanyTO oCT = new CompanyTO();
                    oCT.SetId(i_iCompanyId);
                    // Repeats the blank test because an index value that is present is only stored
                    // when its flag is also true.
                    if (i_sPrefixIndexValue != null && !i_sPrefixIndexValue.Trim().Equals(""))
                    {
                        if (i_bPrefixIndexValue)
                            oCT.SetCompanyPrefixIndex(Int64.Parse(i_sPrefixIndexValue));

                    } 
                    // The same pattern applies to each optional field below: skip it when the flag
                    // is false, otherwise store the value, with null turned into an empty string.
                    if (i_bCompanyName)
                    {
                        if (i_sCompanyName == null)
                            i_sCompanyName = "";
                        oCT.SetCompanyName(i_sCompanyName);
                    }
                    
                    if (i_bDescription)
                    {
                        if (i_sDescription == null)
                            i_sDescription = "";
                        oCT.SetDescription(i_sDescription);
                    }

                    if (i_bPrimaryAddress)
                    {
                        if (i_sPrimaryAddress == null)
                            i_sPrimaryAddress = "";
                        oCT.SetPrimaryAddress(i_sPrimaryAddress);
                    }
                    if (i_bPrimaryCity)
                    {
                        if (i_sPrimaryCity == null)
                            i_sPrimaryCity = "";
                        oCT.SetPrimaryCity(i_sPrimaryCity);
                    }
                    if (i_bPrimaryState)
                    {
                        if (i_sPrimaryState == null)
                            i_sPrimaryState = "";
                        oCT.SetPrimaryState(i_sPrimaryState);
                    }
                    if (i_bPostalCode)
                    {
                        if (i_sPostalCode == null)
                            i_sPostalCode = "";
                        oCT.SetPostalCode(i_sPostalCode);
                    }
                    if (i_bCountryName)
                    {
                        if (i_sCountryName == null)
                            i_sCountryName = "";
                        oCT.SetCountryName(i_sCountryName);
                    }
                    if (i_bPartitionValue)
                        oCT.SetPartitionValue(i_iPartitionValue);
                    if (i_bCompanyPrefix)
                    {
                        if (i_sCompanyPrefix == null)
                            i_sCompanyPrefix = "";
                        oCT.SetCompanyPrefix(i_sCompanyPrefix);
                    }

                    if (i_bSerialRefStart)
                    {
                        if (i_sSerialRefStart == null)
                            i_sSerialRefStart = "";
                        oCT.SetSerialReferenceStart(i_sSerialRefStart);
                    }

                    if (i_bSerialRefNext)
                    {
                        if (i_sSerialRefNext == null)
                            i_sSerialRefNext = "";
                        oCT.SetSerialReferenceNext(i_sSerialRefNext);
                    }

                    if (i_bSerialRefEnd)
                    {
                        if (i_sSerialRefEnd == null)
                            i_sSerialRefEnd = "";
                        oCT.SetSerialReferenceEnd(i_sSerialRefEnd);
                    }

                    // These four digits are written on every call, so callers must pass the
                    // current values even when they do not mean to change them.
                    oCT.SetExtensionDigit(i_iExtensionDigit);
                    oCT.SetPalletIndDigit(i_iPalletIndDigit);
                    oCT.SetCaseIndDigit(i_iCaseIndDigit);
                    oCT.SetEachIndDigit(i_iEachIndDigit);

                    oCT.SetEditDate(System.DateTime.Now);
                    oCT.SetEditWho(GetCurrentLoggedOnUser());

                    // Builds the list of company fields to persist, with edit audit stamps, and
                    // sends them as one update.
                    RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                    rdbmsPersistence.Update(oCT);

                    sResult = " :Records have been updated successfully.";   //To indiacte Successful update
                }
                return sResult;
            }
            catch
            {
                sResult = "ERROR:Records have not been updated successfully";
                return sResult;
            }
            finally
            {
                sResult = null;
            }
        }

        /// <summary>
        /// True when no other company already uses the given prefix index. The filter joins two
        /// conditions with "and": the index equals the numeric value, and the company Id is not
        /// this one, so the company's own current value does not count as a clash. For example,
        /// company 5 checking "007" looks for any row with index 7 and Id other than 5.
        /// </summary>
        private bool IsCompanyPrefixIndexUnique(int lCompanyId, string sCompanyPrefixIndex)
        {
            ListRequest oListRequest = new ListRequest();
            oListRequest.m_sSelection = "CompanyTO.CompanyPrefixIndex";

            StringBuilder StrBuilder = new StringBuilder();
            StrBuilder.Append("<l><op>and</op><c><n>");
            StrBuilder.Append("CompanyTO.CompanyPrefixIndex");
            StrBuilder.Append("</n><op>eq</op><v>");
            // Parsing compares the index numerically, so "7" and "007" clash. A non-numeric value
            // throws FormatException before any query runs.
            StrBuilder.Append(Int64.Parse(sCompanyPrefixIndex));
            StrBuilder.Append("</v></c><c><n>");
            StrBuilder.Append("CompanyTO.Id");
            StrBuilder.Append("</n><op>ne</op><v>");
            StrBuilder.Append(lCompanyId);
            StrBuilder.Append("</v></c></l>");

            oListRequest.m_sFilterXml = StrBuilder.ToString();

            try
            {
                DataSet ds;
                RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                ds = rdbmsPersistence.GetList(oListRequest);
                if (ds != null)
                {
                    // Only Tables[0] is read. Any matching row, however many, makes the index
                    // non-unique.
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // A null DataSet is treated as no matches, so the index counts as unique.
                    return true;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts one attribute row per inner array, reading element 0 as the key and element 1 as
        /// the value. Ids are allocated locally, starting one past the current maximum for this
        /// company. For example, if the maximum is 4, three attributes get ids 5, 6 and 7. A null
        /// outer array throws at the Length check, and an inner array with fewer than two elements
        /// throws IndexOutOfRangeException.
        /// </summary>
        public void AddCompanyAttributes(int companyId, string[][] companyAttributes)
        {
            CompanyAttributeTO oCompAttrTO;
            RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();

            //Get the Maximum Company Attribute Id for reference
            long maxCompanyAttributesId = GetMaxAttributesId(companyId, "CompanyAttributeTO.CompAttrId", "CompanyAttributeTO.CompanyId");
            // Moves past the highest existing id so the first new row does not reuse it. The loop
            // then post-increments, giving each row its own id.
            maxCompanyAttributesId++;
            try
            {
                if (companyAttributes.Length > 0)
                {
                    //Array are 0 index but attribute Id are 1 based - 
                    string[] sAttrib = null;
                    for (int i = 0; i < companyAttributes.Length; i++)
                    {
                        oCompAttrTO = new CompanyAttributeTO();
                        
                        sAttrib = companyAttributes[i];

                        oCompAttrTO.SetCompAttrId(maxCompanyAttributesId++);
                        oCompAttrTO.SetCompanyId(companyId);
                        oCompAttrTO.SetAttributeKey(sAttrib[0]);
                        oCompAttrTO.SetAttributeValue(sAttrib[1]);
                        oCompAttrTO.SetAddWho(GetCurrentLoggedOnUser());
                        oCompAttrTO.SetAddDate(System.DateTime.Now);

                        // Rows are created one at a time. A failure part-way leaves the earlier
                        // rows in place, and the exception is rethrown.
                        rdbmsPersistence.Create(oCompAttrTO);
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion
     
        #region "LocationReferenceType Operations"

        /// <summary>
        /// Returns every attribute row for one location reference type, ordered by attribute id. A
        /// null page count is set so that all rows come back in one result. The DataSet columns are
        /// the four selected fields.
        /// </summary>
        public DataSet FetchLocationReferenceTypeAttributes(int locationReferenceTypeId)
        {
            
            try
            {
                DataSet oDataSet;
                
                ListRequest oListRequest = new ListRequest();

                oListRequest.m_sOrderBy = "LocReferenceTypeAttributeTO.LocRefTypeAttrId";
                oListRequest.m_sPageCount = null;
                // The type id is an int, so it is concatenated into the filter XML directly.
                oListRequest.m_sFilterXml = "<c><n>" + "LocReferenceTypeAttributeTO.LocRefTypeId" + "</n><op>eq</op><v>" + locationReferenceTypeId + "</v></c>";
                oListRequest.m_sSelection = "LocReferenceTypeAttributeTO.LocRefTypeAttrId,LocReferenceTypeAttributeTO.LocRefTypeId,LocReferenceTypeAttributeTO.AttributeKey,LocReferenceTypeAttributeTO.AttributeValue";

                RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                oDataSet = rdbmsPersistence.GetList(oListRequest);

                return oDataSet;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns null for every input.
        /// </summary>
        string[] IDataAccessLayer.FetchLocationReferenceTypeAttributes(string companyName, string locationReferenceNum, int encodingBitLength) { return null; }
        #endregion

        #region "Product Operations"

        /// <summary>
        /// Both product fetches, public and explicit interface, return null without querying.
        /// </summary>
        public string[] FetchProducts(int companyId) { return null; }

        string[] IDataAccessLayer.FetchProducts() { return null; }

        #endregion

        #region "Presentation DataAccessLayer"

        /// <summary>
        /// Same pattern as the location type attribute fetch: all attribute rows of one company,
        /// ordered by attribute id, unpaged, with id, company id, key and value columns.
        /// </summary>
        public DataSet FetchCompanyAttributes(int companyId)
        {
            try
            {
                DataSet oDataSet;

                ListRequest oListRequest = new ListRequest();

                oListRequest.m_sOrderBy = "CompanyAttributeTO.CompAttrId";
                oListRequest.m_sPageCount = null;
                oListRequest.m_sFilterXml = "<c><n>" + "CompanyAttributeTO.CompanyId" + "</n><op>eq</op><v>" + companyId + "</v></c>";
                oListRequest.m_sSelection = "CompanyAttributeTO.CompAttrId,CompanyAttributeTO.CompanyId,CompanyAttributeTO.AttributeKey,CompanyAttributeTO.AttributeValue";

                RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                oDataSet = rdbmsPersistence.GetList(oListRequest);

                return oDataSet;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// These two explicit interface members return null for every input.
        /// </summary>
        String[] IDataAccessLayer.FetchCompanyAttributes(String companyPrefix, int encodingBitLength) { return null; }
        String[] IDataAccessLayer.FetchAssetType(String companyName, String assetType, int encodingBitLength) { return null; }
        
        #endregion

        #region "AssetType Operations - Frm Login"

        /// <summary>
        /// Returns the first matching asset type as a five-element array in the order Id,
        /// CompanyId, AssetTypeName, AssetType96, AssetType64, each converted with ToString. It
        /// returns null when no row matches. The DataSet is used without a null check, so a null
        /// result from GetList throws.
        /// </summary>
        public string[] FetchAssetType(int assetTypeId)
        {
            DataSet oDataSet = null;
            DataRow oDataRow = null;
            string[] assettypes = null;
            try
            {
                ListRequest req = new ListRequest();
                req.m_sOrderBy = null;
                req.m_sPageCount = null;
                req.m_sFilterXml = "<c><n>AssetTypeTO.Id</n><op>eq</op><v>" + assetTypeId + "</v></c>";
                req.m_sSelection = "AssetTypeTO.Id,AssetTypeTO.CompanyId,AssetTypeTO.AssetTypeName,AssetTypeTO.AssetType96,AssetTypeTO.AssetType64";

                RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                oDataSet = rdbmsPersistence.GetList(req);

                // Only the first row is used; filtering on the id is expected to give at most one.
                if (oDataSet.Tables[0].Rows.Count > 0)
                    oDataRow = oDataSet.Tables[0].Rows[0];
                if (oDataRow != null)
                {
                    assettypes = new string[5];
                    // DBNull values become empty strings through ToString, so a missing column
                    // value reads as "".
                    assettypes[0] = oDataRow["Id"].ToString();
                    assettypes[1] = oDataRow["CompanyId"].ToString();
                    assettypes[2] = oDataRow["AssetTypeName"].ToString();
                    assettypes[3] = oDataRow["AssetType96"].ToString();
                    assettypes[4] = oDataRow["AssetType64"].ToString();
                }

                return assettypes;
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region "BackEndInstance Operations"

        /// <summary>
        /// Updates an instance's backend, host type and order type. When i_bBackendChanged is true,
        /// the instance's parameter rows are rebuilt first: all existing ones are removed, then one
        /// empty row is created for each parameter name defined by the new backend. Old parameter
        /// values are lost in that case. The instance row itself is updated last.
        /// </summary>
        public void UpdateBackendInstance(int i_iInstanceId, int i_iBackendId, int i_iHostType, int i_iOrderType, bool i_bBackendChanged)
        {
            try
            {
                RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                BackendInstanceTO oBackendInstanceTO = new BackendInstanceTO();
                oBackendInstanceTO.SetId(i_iInstanceId);
                oBackendInstanceTO.SetBackendId(i_iBackendId);
                oBackendInstanceTO.SetHostType(i_iHostType);
                oBackendInstanceTO.SetOrderType(i_iOrderType);

                if (i_bBackendChanged)
                {
                    ArrayList arrBackend = new ArrayList();
                    Hashtable htBackend = new Hashtable();
                    // Delete takes a list of hashtables, each mapping a column to a value. A
                    // single entry here removes every parameter row of this instance.
                    htBackend.Add("BackendInstParamTO.InstanceId", i_iInstanceId);
                    arrBackend.Add(htBackend);

                    rdbmsPersistence.Delete("BackendInstParamTO", arrBackend);

                    DataSet oDataSet = null;
                    DataRow oDataRow = null;

                    ListRequest oListRequest = new ListRequest();
                    oListRequest.m_sSelection = "BackendParamTO.ParamName";
                    // Reads the parameter names the newly chosen backend defines. These become the
                    // parameter rows of the instance.
                    oListRequest.m_sFilterXml = "<c><n>BackendParamTO.BackendId</n><op>eq</op><v>" + i_iBackendId.ToString() + "</v></c>";

                    oDataSet = rdbmsPersistence.GetList(oListRequest);
                    if (oDataSet != null)
                    {
                        string sParamName;
                        for (int i = 0; i < oDataSet.Tables[0].Rows.Count; i++)
                        {
                            oDataRow = oDataSet.Tables[0].Rows[i];

                            sParamName = oDataRow["ParamName"].ToString();

                            // Only the instance id and name are set, so each recreated parameter
                            // starts without a value until UpdateBackendInstParam fills it.
                            BackendInstParamTO oBackendInstParamTO = new BackendInstParamTO();
                            oBackendInstParamTO.SetInstanceId(i_iInstanceId);
                            oBackendInstParamTO.SetParamName(sParamName);

                            rdbmsPersistence.Create(oBackendInstParamTO);
                        }
                    }
                }
                // The instance Update runs even when no parameters were rebuilt. The instance name
                // is not set on this object.
                rdbmsPersistence.Update(oBackendInstanceTO);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Creates the instance, then finds its new Id by looking up the name that was just
        /// inserted. It then creates one parameter row, without a value, for each parameter name of
        /// the chosen backend. The Id lookup takes the first row whose name matches, so the result
        /// depends on instance names being distinct.
        /// </summary>
        public void AddBackendInstance(int i_iBackendId, string i_sInstanceName, int i_iHostType, int i_iOrderType)
        {
            DataSet oDataSet;
            DataRow oDataRow;

            long lLastInstanceId = 0;
            try
            {
                BackendInstanceTO oBackendInstanceTO = new BackendInstanceTO();
                oBackendInstanceTO.SetBackendId(i_iBackendId);
                oBackendInstanceTO.SetInstanceName(i_sInstanceName);
                oBackendInstanceTO.SetHostType(i_iHostType);
                oBackendInstanceTO.SetOrderType(i_iOrderType);

                RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();

                rdbmsPersistence.Create(oBackendInstanceTO);

                ListRequest oListRequest = new ListRequest();
                oListRequest.m_sSelection = "BackendInstanceTO.Id";
                // The name is XML-escaped because it is placed inside the filter XML. For example,
                // a name containing "&" becomes "&amp;" there.
                oListRequest.m_sFilterXml = "<c><n>BackendInstanceTO.InstanceName</n><op>eq</op><v>" + System.Security.SecurityElement.Escape(i_sInstanceName) + "</v></c>";

                oDataSet = GetData(oListRequest);
                if (oDataSet != null)
                {
                    // Reads Rows[0] without checking the count. If the new row is not found by
                    // name, this throws and the already-created instance is left without
                    // parameters.
                    oDataRow = oDataSet.Tables[0].Rows[0];
                    // If GetData returned null, lLastInstanceId stays 0, and the parameter rows
                    // below are created against instance 0.
                    lLastInstanceId = Convert.ToInt64(oDataRow["Id"]);
                }

                // The same ListRequest is reused. Selection and filter are overwritten, and the
                // order and paging values left from the first query carry over.
                oListRequest.m_sSelection = "BackendParamTO.ParamName";
                oListRequest.m_sFilterXml = "<c><n>BackendParamTO.BackendId</n><op>eq</op><v>" + i_iBackendId.ToString() + "</v></c>";

                oDataSet = GetData(oListRequest);
                if (oDataSet != null)
                {
                    string sParamName;
                    for (int i = 0; i < oDataSet.Tables[0].Rows.Count; i++)
                    {
                        oDataRow = oDataSet.Tables[0].Rows[i];
                        sParamName = oDataRow["ParamName"].ToString();

                        BackendInstParamTO oBackendInstParamTO = new BackendInstParamTO();
                        oBackendInstParamTO.SetInstanceId(lLastInstanceId);
                        oBackendInstParamTO.SetParamName(sParamName);

                        rdbmsPersistence.Create(oBackendInstParamTO);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes several instances together. The parameter rows of all given ids are removed
        /// first, then the instance rows, so no parameter row is left pointing at a deleted
        /// instance. An empty array sends empty match lists to both deletes.
        /// </summary>
        public void DeleteBackendInstance(int[] i_iInstanceId)
        {
            ArrayList arrBackendInstParam = new ArrayList();
            ArrayList arrBackendInst = new ArrayList();
            // Builds two parallel match lists, one hashtable per id in each, so each Delete call
            // covers every id at once.
            for (int i = 0; i < i_iInstanceId.Length; i++)
            {
                Hashtable htBackendInstParam = new Hashtable();
                htBackendInstParam.Add("BackendInstParamTO.InstanceId", i_iInstanceId[i]);
                arrBackendInstParam.Add(htBackendInstParam);

                Hashtable htBackendInst = new Hashtable();
                htBackendInst.Add("BackendInstanceTO.Id", i_iInstanceId[i]);
                arrBackendInst.Add(htBackendInst);
            }

            try
            {
                RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                rdbmsPersistence.Delete("BackendInstParamTO", arrBackendInstParam);
                rdbmsPersistence.Delete("BackendInstanceTO", arrBackendInst);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the value of one named parameter on an instance. The row is matched by instance id
        /// and name, so the parameter must already exist, as created by AddBackendInstance or by a
        /// backend change.
        /// </summary>
        public void UpdateBackendInstParam(int i_iInstanceId, string i_sParamName, string i_sParamValue)
        {
            try
            {
                //No need for the BackendParamId because the the combination of Instance id and name will 
                //be unique

                BackendInstParamTO oBackendInstParamTO = new BackendInstParamTO();
                oBackendInstParamTO.SetInstanceId(i_iInstanceId);
                oBackendInstParamTO.SetParamName(i_sParamName);
                oBackendInstParamTO.SetParamValue(i_sParamValue);

                RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                rdbmsPersistence.Update(oBackendInstParamTO);
            }
            catch
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Holds no resources of its own; each method creates and drops its own persistence object.
        /// </summary>
        public void Dispose()
        {

        }

        #region DataManager DataAcessLayer
        /// <summary>
        /// Passes the request straight to the persistence layer's count. Filter and selection rules
        /// are the same as for GetData.
        /// </summary>
        public long GetCount(ListRequest i_oRequest)
        {
            RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
            return rdbmsPersistence.GetCount(i_oRequest);
        }

        /// <summary>
        /// Records one tag read. Optional fields that are null or empty are left unset instead of
        /// being stored as empty. The indicator digit, SSCC first digit, header number and filter
        /// value are parsed as Int32, so a non-numeric value throws FormatException and is rethrown
        /// with nothing written.
        /// </summary>
        public void AddRFIDRead(string i_sEpcTag, string i_sActivityType, string i_sIndicatorDigit, string i_sSsccFirstDigit, int i_iActivityStatus, 
            string i_sEpcManagerNo, string i_sPartitionNo, string i_sSerialNo, string i_sHeaderNo, string i_sFilterValue, string i_sItemReference, 
            string i_sReaderName, string i_sHumanReadableTag)
        {
            try
            {
                RFIDReadTO oRFIDReadTO = new RFIDReadTO();

                oRFIDReadTO.SetEPCTag(i_sEpcTag);
                oRFIDReadTO.SetActivityType(i_sActivityType);

                if (i_sIndicatorDigit != null && !i_sIndicatorDigit.Equals(""))
                    oRFIDReadTO.SetIndicatorDigit(Int32.Parse(i_sIndicatorDigit));

                if (i_sSsccFirstDigit != null && !i_sSsccFirstDigit.Equals(""))
                    oRFIDReadTO.SetSSCCFirstDigit(Int32.Parse(i_sSsccFirstDigit));

                oRFIDReadTO.SetActivityStatus(i_iActivityStatus);

                if (i_sEpcManagerNo != null && !i_sEpcManagerNo.Equals(""))
                    oRFIDReadTO.SetEPCManagerNumber(i_sEpcManagerNo);

                if (i_sPartitionNo != null && !i_sPartitionNo.Equals(""))
                    oRFIDReadTO.SetPartitionNumber(i_sPartitionNo);

                if (i_sSerialNo != null && !i_sSerialNo.Equals(""))
                    oRFIDReadTO.SetSerialNumber(i_sSerialNo);

                if (i_sHeaderNo != null && !i_sHeaderNo.Equals(""))
                    oRFIDReadTO.SetHeaderNumber(Int32.Parse(i_sHeaderNo));

                if (i_sFilterValue != null && !i_sFilterValue.Equals(""))
                    oRFIDReadTO.SetFilterValue(Int32.Parse(i_sFilterValue));

                if (i_sItemReference != null && !i_sItemReference.Equals(""))
                    oRFIDReadTO.SetItemReference(i_sItemReference);

                if (i_sReaderName != null && !i_sReaderName.Equals(""))
                    oRFIDReadTO.SetReaderName(i_sReaderName);

                // Unlike the optional fields above, the human-readable tag is set even when it is
                // null or empty.
                oRFIDReadTO.SetHumanReadableTag(i_sHumanReadableTag);

                // The add audit stamp marks who recorded the read and when.
                oRFIDReadTO.SetAddWho(GetCurrentLoggedOnUser());
                oRFIDReadTO.SetAddDate(System.DateTime.Now);

                RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                rdbmsPersistence.Create(oRFIDReadTO);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Creates a reader row from the given values with an add audit stamp. The reader's Id is
        /// not set here and is not returned.
        /// </summary>
        public void AddRFIDReader(string i_sReaderName, string i_sDescription, bool i_bGrpReader, string i_sReaderFunction, string i_sReaderLocation, int i_iBackendInstance)
        {
            try
            {
                RFIDReaderTO oRFIDReaderTO = new RFIDReaderTO();
                oRFIDReaderTO.SetReaderName(i_sReaderName);
                oRFIDReaderTO.SetDescription(i_sDescription);
                oRFIDReaderTO.SetReaderFunction(i_sReaderFunction);
                oRFIDReaderTO.SetGroupReader(i_bGrpReader);
                oRFIDReaderTO.SetReaderLocation(i_sReaderLocation);
                oRFIDReaderTO.SetBackendInstance(i_iBackendInstance);

                oRFIDReaderTO.SetAddWho(GetCurrentLoggedOnUser());
                oRFIDReaderTO.SetAddDate(System.DateTime.Now);

                RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                rdbmsPersistence.Create(oRFIDReaderTO);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Overwrites every reader field, keyed by the given Id, and stamps the edit user and time.
        /// Callers must pass all current values, because nothing is read back first.
        /// </summary>
        public void UpdateRFIDReader(int i_sReaderID, string i_sReaderName, string i_sDescription, bool i_bGrpReader, string i_sReaderFunction, string i_sReaderLocation, int i_iBackendInstance)
        {
            try
            {
                RFIDReaderTO oRFIDReaderTO = new RFIDReaderTO();
                oRFIDReaderTO.SetId(i_sReaderID);
                oRFIDReaderTO.SetReaderName(i_sReaderName);
                oRFIDReaderTO.SetDescription(i_sDescription);
                oRFIDReaderTO.SetReaderFunction(i_sReaderFunction);
                oRFIDReaderTO.SetGroupReader(i_bGrpReader);
                oRFIDReaderTO.SetReaderLocation(i_sReaderLocation);
                oRFIDReaderTO.SetBackendInstance(i_iBackendInstance);

                oRFIDReaderTO.SetEditWho(GetCurrentLoggedOnUser());
                oRFIDReaderTO.SetEditDate(System.DateTime.Now);

                RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                rdbmsPersistence.Update(oRFIDReaderTO);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes all the given readers in one call, one match entry per reader Id. An empty array
        /// passes an empty match list.
        /// </summary>
        public void DeleteRFIDReader(int[] i_aReaders)
        {
            ArrayList arrReaders = new ArrayList();
            for (int i = 0; i < i_aReaders.Length; i++)
            {
                Hashtable htBackendInstParam = new Hashtable();
                htBackendInstParam.Add("RFIDReaderTO.Id", i_aReaders[i]);
                arrReaders.Add(htBackendInstParam);
            }

            try
            {
                RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                rdbmsPersistence.Delete("RFIDReaderTO", arrReaders);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the first reader matching the Id as a seven-element array in the order Id,
        /// ReaderName, Description, GroupReader, ReaderFunction, ReaderLocation, BackendInstance,
        /// or null if no row matches. GroupReader comes back as the column value's string form.
        /// </summary>
        public String[] FetchRFIDReader(int i_lID)
        {
            DataSet oDataSet = null;
            DataRow oDataRow = null;
            String[] aReaders = null;
            try
            {
                ListRequest req = new ListRequest();
                req.m_sOrderBy = null;
                req.m_sPageCount = null;
                req.m_sFilterXml = "<c><n>RFIDReaderTO.Id</n><op>eq</op><v>" + i_lID + "</v></c>";
                req.m_sSelection = "RFIDReaderTO.Id,RFIDReaderTO.ReaderName,RFIDReaderTO.Description,RFIDReaderTO.GroupReader,RFIDReaderTO.ReaderFunction,RFIDReaderTO.ReaderLocation,RFIDReaderTO.BackendInstance";

                RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                oDataSet = rdbmsPersistence.GetList(req);

                if (oDataSet.Tables[0].Rows.Count > 0)
                    oDataRow = oDataSet.Tables[0].Rows[0];
                if (oDataRow != null)
                {
                    aReaders = new string[7];
                    aReaders[0] = oDataRow["Id"].ToString();
                    aReaders[1] = oDataRow["ReaderName"].ToString();
                    aReaders[2] = oDataRow["Description"].ToString();
                    aReaders[3] = oDataRow["GroupReader"].ToString();
                    aReaders[4] = oDataRow["ReaderFunction"].ToString();
                    aReaders[5] = oDataRow["ReaderLocation"].ToString();
                    aReaders[6] = oDataRow["BackendInstance"].ToString();
                }

                return aReaders;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Thin wrapper over GetList used by AddBackendInstance. It returns whatever the
        /// persistence layer returns, including null.
        /// </summary>
        public DataSet GetData(ListRequest oRequest)
        {
            RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
            return rdbmsPersistence.GetList(oRequest);
        }

        /// <summary>
        /// Runs the given SQL text as is through the persistence layer and returns its DataSet.
        /// </summary>
        public DataSet GetDataBySql(string i_sSql)
        {
            RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
            return rdbmsPersistence.GetDataSetFromQuery(i_sSql);
        }

        /// <summary>
        /// Connection setup goes to the static Initialize on the persistence class, not to an
        /// instance. The per-call objects created in the other methods are not given connection
        /// attributes themselves.
        /// </summary>
        public void InitializeConnection(Hashtable i_oConnectionAttributes)
        {
            RDBMSPersistence.RDBMSPersistence.Initialize(i_oConnectionAttributes);
        }

        /// <summary>
        /// Creates a printer row from name, description and share location with an add audit stamp.
        /// Failures are rethrown and nothing is returned.
        /// </summary>
        public void AddPrinter(string i_sPrinterName, string i_sDescription, string i_sShareLocation)
        {
            try
            {
                PrinterTO oPrinterTO = new PrinterTO();
                oPrinterTO.SetPrinterName(i_sPrinterName);
                oPrinterTO.SetDescription(i_sDescription);
                oPrinterTO.SetShareLocation(i_sShareLocation);

                oPrinterTO.SetAddWho(GetCurrentLoggedOnUser());
                oPrinterTO.SetAddDate(System.DateTime.Now);

                RDBMSPersistence.RDBMSPersistence rdbmsPersistence = new RDBMSPersistence.RDBMSPersistence();
                rdbmsPersistence.Create(oPrinterTO);
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
