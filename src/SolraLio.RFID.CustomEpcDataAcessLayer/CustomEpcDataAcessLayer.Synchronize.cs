/*
 * Pushes printer edits and batches of products, companies, orders, order lines and containers from
 * incoming messages into the relational store through RDBMSPersistence, using XML filter strings
 * to find and delete rows. Each batch method walks its input array, looks for an existing row by a
 * natural key, then calls an add or update helper with action code 10 or 20, or a delete helper
 * for action 30, and records one success flag per input item. Orders cascade downward:
 * SynchronizeOrders calls SynchronizeOrderLines, which calls SynchronizeContainer, and the boolean
 * each returns drives status changes to Pick one level up. The Company, Product and LineComp
 * caches are shared across calls, cleared under one lock and timed by their last-cleared stamps.
 */
using System;
using com.solralio.scm.rfid.persistence.rdbmspersistence;
using com.solralio.scm.rfid.to;
using com.solralio.scm.rfid.common;
using System.Data;
using System.Security.Principal;
using System.Collections;
using ADODB;
using System.Runtime.InteropServices;
using Globeranger.ExpansionPacks.EPC.Data;

namespace com.solralio.scm.rfid.data.CustomEpcDataAcessLayer
{
    public  	partial class CustomEpcDataAcessLayer : ICustomEpcDataAccessLayer
    {
        #region IDataAccessLayer members

        /// <summary>
        /// Updates a printer in the Data Store
        /// </summary>
        /// <param name="i_iId">The printer Id</param>
        /// <param name="i_sPrinterName">The printer name</param>
        /// <param name="i_sDescription">The description of the printer</param>
        /// <param name="i_sShareLocation">The location where the printer is shared</param>
        public void UpdatePrinter(int i_iId,string i_sPrinterName, string i_sDescription, string i_sShareLocation)
        {
            // Any exception from building or persisting the record is rethrown unchanged, so
            // callers see persistence failures directly.
            try
            {
                PrinterTO oPrinterTO = new PrinterTO();

                oPrinterTO.SetId(i_iId);
                oPrinterTO.SetPrinterName(i_sPrinterName);
                oPrinterTO.SetDescription(i_sDescription);
                oPrinterTO.SetShareLocation(i_sShareLocation);
                
                // Audit fields record the Windows identity running the call and the local clock
                // time of the edit.
                oPrinterTO.SetEditWho(GetCurrentLoggedOnUser());
                oPrinterTO.SetEditDate(DateTime.Now);

                RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
                oRDBMSPersistence.Update(oPrinterTO);
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes the given printers from the database
        /// </summary>
        /// <param name="i_aPrinters">List of the printers to be deleted</param>
        public void DeletePrinter(int[] i_aPrinters)
        {
            // Each printer id gets its own single-key filter table, so the persistence layer
            // receives one filter per printer; for ids {3, 7} the list holds two tables, each
            // mapping "PrinterTO.Id" to one id.
            ArrayList alDeleteFilters = new ArrayList();

            for (int i = 0; i < i_aPrinters.Length; i++)
            {
                Hashtable htDeleteFilter = new Hashtable();
                htDeleteFilter.Add("PrinterTO.Id",i_aPrinters[i]);
                alDeleteFilters.Add(htDeleteFilter);
            }
            try
            {
                RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
                // All filters go to PrinterTO in one Delete call, made only after the whole list
                // is built.
                oRDBMSPersistence.Delete("PrinterTO",alDeleteFilters);
            }
            catch 
            {
                throw;
            }
        }
        #endregion
        #region private members
        private string GetCurrentLoggedOnUser()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            return identity.Name;
        }

		private long GetMaxAttributesId(long i_lId,string i_sSelectField, string i_sWhereField)
		{
			try
			{
				ListRequest oListRequest = new ListRequest();
				// The selection asks for the maximum of the select field alongside the field
				// itself; for where field W and id 5 the filter becomes
				// <c><n>W</n><op>eq</op><v>5</v></c>.
				oListRequest.m_sSelection = "max(" + i_sSelectField + ")," + i_sSelectField;
				oListRequest.m_sFilterXml = "<c><n>" + i_sWhereField + "</n><op>eq</op><v>" + i_lId + "</v></c>";
				oListRequest.m_sOrderBy = null;
				oListRequest.m_sPageCount = null;
				RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
				return oRDBMSPersistence.GetCount(oListRequest);
			}
			catch 
			{
				throw;
			}

		}
		
		private void DeleteAttributes(int i_lId, string i_sKeyName)
		{
			ArrayList alFilters = new ArrayList();
			try
			{
				Hashtable htFilter = new Hashtable();
				// The key name doubles as the filter column, so it must be a qualified
				// Table.Column name.
				htFilter.Add(i_sKeyName,i_lId);
				alFilters.Add(htFilter);

				// The table name is the text before the first dot: "PrinterTO.Id" yields
				// "PrinterTO", and a key with no dot is used whole as the table name.
				string sTableName = i_sKeyName.Split(new char[] {'.'})[0];
				RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
				oRDBMSPersistence.Delete(sTableName, alFilters);
			}
			catch 
			{
				throw;
			}
		}

        //This function is used to send products information from XML messages into DB
        //In addition, it also sends the information which can be used to enable or disable some field for update
        public
            bool[]
            SynchronizeProducts(ProductFields i_oProductFieldInfo, Product[] i_oProducts)
        {
            // One persistence object and one ListRequest are reused for every product; only the
            // filter and selection change per item. Reply flags start false, so products whose
            // action is not 10, 20 or 30 are reported as not applied.
            RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
            ListRequest oListRequest = new ListRequest();

            DataSet oDataSet = null;
            int iCounter = 0;
            int lProductId = 0;
            int lCompanyId = 0;
            bool[] aReplyFlags = new bool[i_oProducts.Length];
            System.Collections.IDictionaryEnumerator oHashEnum = null;

            oListRequest.m_sOrderBy = null;
            oListRequest.m_sPageCount = null;

            // The product cache is always emptied at the start of a product sync. The company
            // cache is emptied only after m_iCacheDuration minutes since its last clear, so
            // company ids resolved earlier can still be served from m_oCompHash.
            ClearCache(CacheName.Product);

            if (HasCacheDurationElapsed(CacheName.Company))
                ClearCache(CacheName.Company);

            for (iCounter = 0; iCounter < i_oProducts.Length; iCounter++)
            {
                // Actions 10 and 20 share one path: whether the product is added or updated
                // depends only on whether a row with the same code and company already exists, not
                // on which of the two codes was sent.
                if (i_oProducts[iCounter].m_lAction == 10 || i_oProducts[iCounter].m_lAction == 20) //Add or Update
                {
                    // Company ids are looked up by reference key, first in the cache and otherwise
                    // through GetCompanyId; the looked-up id is cached even when it is 0.
                    if (m_oCompHash.ContainsKey(i_oProducts[iCounter].m_sCompanyReferenceKey))
                    {
                        lCompanyId = Convert.ToInt32(m_oCompHash[i_oProducts[iCounter].m_sCompanyReferenceKey].ToString());
                    }
                    else
                    {
                        lCompanyId = GetCompanyId(i_oProducts[iCounter].m_sCompanyReferenceKey);
                        // Eviction happens before the add. At 101 entries one key is removed and
                        // the new one added, leaving 101; at 100 entries nothing is removed and
                        // the add makes 101, so the cache never exceeds 101 keys. The removed key
                        // is whichever one the key enumerator yields first.
                        if (m_oCompHash.Count > 100)
                        {
                            //remove the first key of the cache to keep its size limited
                            oHashEnum = (System.Collections.IDictionaryEnumerator)m_oCompHash.Keys.GetEnumerator(); //the ienumerator that just iterates through whatever was added to the table
                            if (oHashEnum.MoveNext())
                                m_oCompHash.Remove(oHashEnum.Current);
                        }

                        m_oCompHash.Add(i_oProducts[iCounter].m_sCompanyReferenceKey, lCompanyId);
                    }

                    //Check whether the product already exists in the DB
                    if (lCompanyId != 0)
                    {
                        // A company id of 0 means the reference key was not resolved, and such
                        // products are flagged false without any query. Products are matched on
                        // escaped code plus company id, so the same code under two companies
                        // counts as two products.
                        oListRequest.m_sFilterXml =
                            "<l><op>and</op>" +
                            "<c><n>ProductTO.ProductCode</n><op>eq</op><v>" + EscapeXml(i_oProducts[iCounter].m_sCode) + "</v></c>" +
                            "<c><n>ProductTO.CompanyId</n><op>eq</op><v>" + lCompanyId + "</v></c>" +
                            "</l>";
                        oListRequest.m_sSelection = "ProductTO.Id,ProductTO.ProductCode";
                        // The lookup runs outside the try block. A query failure is not caught
                        // here and ends the whole call with an exception, not a false flag for
                        // this item.
                        oDataSet = oRDBMSPersistence.GetList(oListRequest);
                        try
                        {
                            if (oDataSet.Tables[0].Rows.Count > 0) //Product Exists
                            {
                                // When several rows share a code and company, only the first one
                                // is updated.
                                lProductId = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["Id"]);

                                //update
                                UpdateProduct(
                                    lProductId,
                                    i_oProductFieldInfo.m_bCompanyReferenceKey, lCompanyId,
                                    i_oProductFieldInfo.m_bName, i_oProducts[iCounter].m_sName,
                                    i_oProductFieldInfo.m_bCode, i_oProducts[iCounter].m_sCode,
                                    i_oProductFieldInfo.m_bRefNum96, i_oProducts[iCounter].m_sRefNum96,
                                    i_oProductFieldInfo.m_bRefNum64, i_oProducts[iCounter].m_sRefNum64,
                                    i_oProductFieldInfo.m_bSerialNumberStart, i_oProducts[iCounter].m_sSerialNumberStart,
                                    i_oProductFieldInfo.m_bSerialNumberNext, i_oProducts[iCounter].m_sSerialNumberNext,
                                    i_oProductFieldInfo.m_bSerialNumberEnd, i_oProducts[iCounter].m_sSerialNumberEnd,
                                    0, 0, 0);
                                aReplyFlags[iCounter] = true;
                            }
                            else
                            {
                                //add product
                                AddProduct(
                                    i_oProductFieldInfo.m_bCompanyReferenceKey, lCompanyId,
                                    i_oProductFieldInfo.m_bName, i_oProducts[iCounter].m_sName,
                                    i_oProductFieldInfo.m_bCode, i_oProducts[iCounter].m_sCode,
                                    i_oProductFieldInfo.m_bRefNum96, i_oProducts[iCounter].m_sRefNum96,
                                    i_oProductFieldInfo.m_bRefNum64, i_oProducts[iCounter].m_sRefNum64,
                                    i_oProductFieldInfo.m_bSerialNumberStart, i_oProducts[iCounter].m_sSerialNumberStart,
                                    i_oProductFieldInfo.m_bSerialNumberNext, i_oProducts[iCounter].m_sSerialNumberNext,
                                    i_oProductFieldInfo.m_bSerialNumberEnd, i_oProducts[iCounter].m_sSerialNumberEnd,
                                    0, 0, 0);
                                aReplyFlags[iCounter] = true;
                            }
                        }
                        catch (Exception)
                        {
                            // A failure in UpdateProduct or AddProduct marks only this product
                            // false, and the loop goes on to the next one.
                            aReplyFlags[iCounter] = false;
                        }

                    }
                    else
                        aReplyFlags[iCounter] = false;
                }
                else if (i_oProducts[iCounter].m_lAction == 30) //Delete
                {
                    try
                    {
                        // Deletes resolve the company through GetCompanyId each time, neither
                        // reading nor filling the cache; any exception from the lookup or from
                        // DeleteProduct marks the item false.
                        lCompanyId = GetCompanyId(i_oProducts[iCounter].m_sCompanyReferenceKey);
                        DeleteProduct(lCompanyId, i_oProducts[iCounter].m_sCode);
                        aReplyFlags[iCounter] = true;
                    }
                    catch (Exception)
                    {
                        aReplyFlags[iCounter] = false;
                    }
                }

            }
            return aReplyFlags;
        }

        /// <summary>
        /// Compares the time elapsed since the named cache was last cleared with m_iCacheDuration
        /// minutes, using strict greater-than: with a duration of 30, 30.0 minutes gives false and
        /// 30.5 gives true. Any cache name other than the three handled gives false.
        /// </summary>
        private bool HasCacheDurationElapsed(CacheName i_oCacheName)
        {
            TimeSpan oDuration;
            if (i_oCacheName == CacheName.Company)
            {
                oDuration = DateTime.Now.Subtract(m_oCompHashLastCleared);
                if (oDuration.TotalMinutes > m_iCacheDuration)
                    return true;
            }
            if (i_oCacheName == CacheName.Product)
            {
                oDuration = DateTime.Now.Subtract(m_oProdHashLastCleared);
                if (oDuration.TotalMinutes > m_iCacheDuration)
                    return true;
            }
            if (i_oCacheName == CacheName.LineComp)
            {
                oDuration = DateTime.Now.Subtract(m_oLineCompHashLastCleared);
                if (oDuration.TotalMinutes > m_iCacheDuration)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Each branch empties its cache and resets its last-cleared stamp inside the shared
        /// thisLock, so other threads taking the same lock see both changes together.
        /// </summary>
        private void ClearCache(CacheName i_oCacheName)
        {
            if (i_oCacheName == CacheName.Company)
            {
                lock (thisLock)
                {
                    m_oCompHash.Clear();
                    m_oCompHashLastCleared = DateTime.Now;
                }
            }
            if (i_oCacheName == CacheName.Product)
            {
                lock (thisLock)
                {
                    m_oProdHash.Clear();
                    m_oProdHashLastCleared = DateTime.Now;
                }
            }
            if (i_oCacheName == CacheName.LineComp)
            {
                lock (thisLock)
                {
                    m_oLineCompHash.Clear();
                    m_oLineCompHashLastCleared = DateTime.Now;
                }
            }

        }
        #region IDataAccessLayer Members

        //This function is used to send Company names from XML messages into DB
        //In addition, it also sends the information which can be used to enable or disable some field for update
        public
            bool[]
            SynchronizeCompanies(CompanyFields i_oCompanyFieldInfo, Company[] i_oCompanies)
        {
            RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
            ListRequest oListRequest = new ListRequest();

            DataSet oDataSet = null;
            int iCounter = 0;
            int lCompanyId = 0;
            bool[] aReplyFlags = new bool[i_oCompanies.Length];

            oListRequest.m_sOrderBy = null;
            oListRequest.m_sPageCount = null;

            // The company cache and the LineComp cache are both emptied unconditionally before any
            // company is processed, so neither serves entries cached before this sync.
            ClearCache(CacheName.Company);
            ClearCache(CacheName.LineComp);

            for (iCounter = 0; iCounter < i_oCompanies.Length; iCounter++)
            {
                if (i_oCompanies[iCounter].m_lAction == 10 || i_oCompanies[iCounter].m_lAction == 20) //Add or Update
                {
                    // Existing companies are found by the escaped company name alone, and the Id
                    // of the first matching row is the one updated.
                    oListRequest.m_sFilterXml = "<c><n>CompanyTO.CompanyName</n><op>eq</op><v>"
                        + EscapeXml(i_oCompanies[iCounter].m_sCompanyName) + "</v></c>";
                    oListRequest.m_sSelection = "CompanyTO.Id,CompanyTO.CompanyName";
                    oDataSet = oRDBMSPersistence.GetList(oListRequest);
                    try
                    {
                        if (oDataSet.Tables[0].Rows.Count > 0) //Company Exists
                        {
                            lCompanyId = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["Id"]);



                            //update
                            string sResult = UpdateCompany(
                                lCompanyId,
                                i_oCompanyFieldInfo.m_bCompanyPrefixIndex, i_oCompanies[iCounter].m_sCompanyPrefixIndex,
                                i_oCompanyFieldInfo.m_bCompanyName, i_oCompanies[iCounter].m_sCompanyName,
                                i_oCompanyFieldInfo.m_bCompanyDescription, i_oCompanies[iCounter].m_sCompanyDescription,
                                i_oCompanyFieldInfo.m_bPrimaryAddress, i_oCompanies[iCounter].m_sPrimaryAddress,
                                i_oCompanyFieldInfo.m_bPrimaryCity, i_oCompanies[iCounter].m_sPrimaryCity,
                                i_oCompanyFieldInfo.m_bPrimaryState, i_oCompanies[iCounter].m_sPrimaryState,
                                i_oCompanyFieldInfo.m_bPostalCode, i_oCompanies[iCounter].m_sPostalCode,
                                i_oCompanyFieldInfo.m_bCountryName, i_oCompanies[iCounter].m_sCountryName,
                                i_oCompanyFieldInfo.m_bPartionValue, (int)i_oCompanies[iCounter].m_lPartionValue,
                                i_oCompanyFieldInfo.m_bCompanyPrefix, i_oCompanies[iCounter].m_sCompanyPrefix,
                                i_oCompanyFieldInfo.m_bSerialReferenceStart, i_oCompanies[iCounter].m_sSerialReferenceStart,
                                i_oCompanyFieldInfo.m_bSerialReferenceNext, i_oCompanies[iCounter].m_sSerialReferenceNext,
                                i_oCompanyFieldInfo.m_bSerialReferenceEnd, i_oCompanies[iCounter].m_sSerialReferenceEnd,
                                0, 0, 0, 0);
                            // UpdateCompany and AddCompany report through a string: the item
                            // counts as applied unless the result is null or begins with "ERROR",
                            // so a result of "ERROR: ..." gives false.
                            aReplyFlags[iCounter] = sResult != null && !sResult.StartsWith("ERROR");
                        }
                        else
                        {
                            //add company
                            string sResult = AddCompany(
                                i_oCompanyFieldInfo.m_bCompanyPrefixIndex, i_oCompanies[iCounter].m_sCompanyPrefixIndex,
                                i_oCompanyFieldInfo.m_bCompanyName, i_oCompanies[iCounter].m_sCompanyName,
                                i_oCompanyFieldInfo.m_bCompanyDescription, i_oCompanies[iCounter].m_sCompanyDescription,
                                i_oCompanyFieldInfo.m_bPrimaryAddress, i_oCompanies[iCounter].m_sPrimaryAddress,
                                i_oCompanyFieldInfo.m_bPrimaryCity, i_oCompanies[iCounter].m_sPrimaryCity,
                                i_oCompanyFieldInfo.m_bPrimaryState, i_oCompanies[iCounter].m_sPrimaryState,
                                i_oCompanyFieldInfo.m_bPostalCode, i_oCompanies[iCounter].m_sPostalCode,
                                i_oCompanyFieldInfo.m_bCountryName, i_oCompanies[iCounter].m_sCountryName,
                                i_oCompanyFieldInfo.m_bPartionValue, (int)i_oCompanies[iCounter].m_lPartionValue,
                                i_oCompanyFieldInfo.m_bCompanyPrefix, i_oCompanies[iCounter].m_sCompanyPrefix,
                                i_oCompanyFieldInfo.m_bSerialReferenceStart, i_oCompanies[iCounter].m_sSerialReferenceStart,
                                i_oCompanyFieldInfo.m_bSerialReferenceNext, i_oCompanies[iCounter].m_sSerialReferenceNext,
                                i_oCompanyFieldInfo.m_bSerialReferenceEnd, i_oCompanies[iCounter].m_sSerialReferenceEnd,
                                0, 0, 0, 0);
                            aReplyFlags[iCounter] = sResult != null && !sResult.StartsWith("ERROR");
                        }
                    }
                    catch (Exception)
                    {
                        // An exception from the add or update marks only this company false.
                        aReplyFlags[iCounter] = false;
                    }
                }
                else if (i_oCompanies[iCounter].m_lAction == 30) //Delete
                {
                    try
                    {
                        // Deletes resolve the id from the company name through GetCompanyId, the
                        // same helper that products call with a reference key.
                        lCompanyId = GetCompanyId(i_oCompanies[iCounter].m_sCompanyName);
                        DeleteCompany(lCompanyId);
                        aReplyFlags[iCounter] = true;
                    }
                    catch (Exception)
                    {
                        aReplyFlags[iCounter] = false;
                    }
                }
            }
            return aReplyFlags;
        }

        /// <summary>
        /// Replaces the XML special characters with entities so values embedded in filter XML
        /// cannot break its element structure; "A&amp;B" is carried as "A&amp;amp;B".
        /// </summary>
        private string EscapeXml(string i_sInputString)
        {
            return System.Security.SecurityElement.Escape(i_sInputString);
        }

        //This function is used to send Orders and Order Lines information from XML messages into DB
        //In addition, it also sends the information which can be used to enable or disable some field for update
        public
            bool[]
            SynchronizeOrders(OrderHeader[] i_oOrders)
        {
            RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
            ListRequest oListRequest = new ListRequest();
            DataSet oDataSet = null;
            int iCounter = 0;
            int lOrderId = 0;
            bool bExists = false;
            // bHasAddedLine tracks whether anything under the order was written in this pass, and
            // together with bExists it decides whether the order goes back to Pick.
            bool[] aReplyFlags = new bool[i_oOrders.Length];
            bool bHasAddedLine = false;

            oListRequest.m_sOrderBy = null;
            oListRequest.m_sPageCount = null;

            // Unlike the product and company syncs, orders clear the LineComp and Product caches
            // only after their duration has elapsed.
            if (HasCacheDurationElapsed(CacheName.LineComp))
                ClearCache(CacheName.LineComp);

            if (HasCacheDurationElapsed(CacheName.Product))
                ClearCache(CacheName.Product);

            for (iCounter = 0; iCounter < i_oOrders.Length; iCounter++)
            {
                // Per-order state is reset at the top of each iteration, so flags from the
                // previous order never carry over.
                lOrderId = 0;
                bExists = false;
                bHasAddedLine = false;
                string sExternalOrderKey = EscapeXml(i_oOrders[iCounter].m_sExternalOrderKey);
                // Orders are identified by external key plus backend instance id, so the same
                // external key from two instances maps to two different orders.
                oListRequest.m_sFilterXml =
                    "<l><op>and</op>" +
                    "<c><n>RFIDOrderHeaderTO.ExternalOrderKey</n><op>eq</op><v>" + sExternalOrderKey + "</v></c>" +
                    "<c><n>RFIDOrderHeaderTO.BackendInstanceId</n><op>eq</op><v>" + i_oOrders[iCounter].m_lInstanceID + "</v></c>" +
                    "</l>";
                oListRequest.m_sSelection = "RFIDOrderHeaderTO.Id,RFIDOrderHeaderTO.OrderStatus";
                oDataSet = oRDBMSPersistence.GetList(oListRequest);
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    lOrderId = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["Id"]);
                    // bExists is true when the found order is Close with a positive id, or when
                    // its status is Validate; such orders are moved to Pick below once something
                    // is written for them.
                    if (lOrderId > 0 && Convert.ToInt32(oDataSet.Tables[0].Rows[0]["OrderStatus"]) == (int)RFIDStatus.Close || Convert.ToInt32(oDataSet.Tables[0].Rows[0]["OrderStatus"]) == (int)RFIDStatus.Validate)
                        bExists = true;
                }
                //Action =0 (do nothing),10 (add),20(update)
                if (i_oOrders[iCounter].m_lAction == 10 || i_oOrders[iCounter].m_lAction == 20)
                {
                    try
                    {
                        // For actions 10 and 20, the existing-row check decides between update and
                        // add, as with products. The id returned by AddUpdateRFIDOrder replaces
                        // lOrderId, so the line sync below uses it, including the new id of an
                        // added order.
                        if (lOrderId > 0) //already exists so update
                        {
                            lOrderId = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["Id"]);
                            aReplyFlags[iCounter] = true;
                            //First Update Object
                            lOrderId = AddUpdateRFIDOrder(20, lOrderId, i_oOrders[iCounter]);
                            // An updated header counts as a change by itself, so a Close or
                            // Validate order sent with no lines still returns to Pick.
                            bHasAddedLine = true;
                        }
                        else //Add
                        {
                            lOrderId = AddUpdateRFIDOrder(10, 0, i_oOrders[iCounter]);
                            aReplyFlags[iCounter] = true;
                        }
                    }
                    catch (Exception)
                    {
                        aReplyFlags[iCounter] = false;
                    }
                }
                else if (i_oOrders[iCounter].m_lAction == 30 && lOrderId > 0) //Delete
                {
                    try
                    {
                        // Containers and lines carrying the order id are removed before the header
                        // row itself. Action 30 for an order that was not found does nothing and
                        // leaves the flag false.
                        DeleteRFIDContainer(lOrderId);
                        DeleteRFIDOrderLine(lOrderId);
                        DeleteRFIDOrder(lOrderId);
                        aReplyFlags[iCounter] = true;
                    }
                    catch (Exception)
                    {
                        aReplyFlags[iCounter] = false;
                    }
                }

                try
                {
                    // Lines are synced whatever the action, using lOrderId as it stands: 0 when no
                    // order was found or an add failed, and the old id after a delete. The return
                    // value replaces bHasAddedLine, so an update followed by lines that save
                    // nothing clears it. A failure in any line or container marks the whole order
                    // false, even if the header was saved.
                    if (i_oOrders[iCounter].m_oLines != null)
                        //Now Sync line for that order
                        bHasAddedLine = SynchronizeOrderLines(lOrderId, i_oOrders[iCounter].m_oLines);
                }
                catch (Exception)
                {
                    aReplyFlags[iCounter] = false;
                }

                // Action 0 leaves the header alone, and the order is flagged true only when at
                // least one line or container was saved.
                if (i_oOrders[iCounter].m_lAction == 0)
                {
                    if (bHasAddedLine)
                        aReplyFlags[iCounter] = true;
                }

                // A found order in Close or Validate status that received a header update or a
                // saved line or container goes back to Pick.
                if (bExists)
                {
                    if (bHasAddedLine)
                    {
                        bExists = false;
                        bHasAddedLine = false;
                        UpdateOrderStatus(lOrderId, (int)RFIDStatus.Pick); //Once all order lines received ready to enter
                    }
                }
            }
            return aReplyFlags;

        }

        public void UpdateOrderStatus(int i_lOrderId, int i_iStatus)
        {
            // Only Id and OrderStatus are set on the transfer object passed to Update.
            RFIDOrderHeaderTO oOrderHeader = new RFIDOrderHeaderTO();
            RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
            oOrderHeader.SetOrderStatus(i_iStatus);
            oOrderHeader.SetId(i_lOrderId);
            oRDBMSPersistence.Update(oOrderHeader);
        }

        //This function is used to send Orders Lines information from XML messages into DB
        //In addition, it also sends the information which can be used to enable or disable some field for update
        public
            bool
            SynchronizeOrderLines(int lOrderID, OrderLine[] i_oOrderLines)
        {
            // Returns true once any line is added or updated or any container is saved; the flag
            // is sticky across lines and never returns to false.
            RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
            ListRequest oListRequest = new ListRequest();
            DataSet oDataSet = null;
            int iCounter = 0;
            int lOrderLineId = 0;
            bool bReturn = false;
            oListRequest.m_sOrderBy = null;
            oListRequest.m_sPageCount = null;
            for (iCounter = 0; iCounter < i_oOrderLines.Length; iCounter++)
            {
                lOrderLineId = 0;
                // Lines are matched by escaped external line key within the given order id.
                oListRequest.m_sFilterXml =
                    "<l><op>and</op>" +
                    "<c><n>RFIDOrderLineTO.ExternalLineKey</n><op>eq</op><v>" + EscapeXml(i_oOrderLines[iCounter].m_sExternalKey) + "</v></c>" +
                    "<c><n>RFIDOrderLineTO.OrderID</n><op>eq</op><v>" + lOrderID + "</v></c>" +
                    "</l>";
                oListRequest.m_sSelection = "RFIDOrderLineTO.Id,RFIDOrderLineTO.LineStatus";
                oDataSet = oRDBMSPersistence.GetList(oListRequest);
                if (oDataSet.Tables[0].Rows.Count > 0)
                    lOrderLineId = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["Id"]);
                if (i_oOrderLines[iCounter].m_lAction == 10 || i_oOrderLines[iCounter].m_lAction == 20)
                {
                    // Exceptions are rethrown, so the first failing line stops the remaining lines
                    // and reaches SynchronizeOrders, which marks the order false.
                    try
                    {
                        // An update counts as a change whenever it does not throw. An add counts
                        // only when AddUpdateRFIDOrderLine returns a positive id, and that id also
                        // becomes lOrderLineId for the container sync.
                        if (lOrderLineId != 0)
                        {
                            AddUpdateRFIDOrderLine(20, lOrderLineId, lOrderID, i_oOrderLines[iCounter]);
                            if (!bReturn)
                                bReturn = true;
                        }
                        else
                        {
                            lOrderLineId = AddUpdateRFIDOrderLine(10, lOrderLineId, lOrderID, i_oOrderLines[iCounter]);
                            if (lOrderLineId > 0 && !bReturn)
                                bReturn = true;
                        }
                    }
                    catch(Exception)
                    {
                        throw;
                    }
                }
                else if (i_oOrderLines[iCounter].m_lAction == 30 && lOrderLineId > 0)
                {
                    try
                    {
                        // The line's containers are removed before the line, and the line row
                        // itself is deleted by order id and line number (m_sNumber), not by the Id
                        // found above.
                        DeleteRFIDContainer(lOrderID, lOrderLineId);
                        DeleteRFIDOrderLine(lOrderID, i_oOrderLines[iCounter].m_sNumber);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                // Containers are synced for every line that carries them, including deleted or
                // unmatched lines, with lOrderLineId as it stands; that is 0 when no row was found
                // and no add succeeded.
                if (i_oOrderLines[iCounter].m_oContainer != null)
                {
                    bool bSavedContainer = false;
                    bSavedContainer = SynchronizeContainer(lOrderID, lOrderLineId, i_oOrderLines[iCounter].m_oContainer);
                    if (!bReturn)
                        bReturn = bSavedContainer;
                }

                // The status check reads the row from the lookup made before any add, so only
                // lines that already existed qualify. Because bReturn is cumulative, once any
                // earlier line has saved, every later existing Validate line is moved to Pick as
                // well.
                if (bReturn && oDataSet.Tables[0].Rows.Count > 0 && Convert.ToInt32(oDataSet.Tables[0].Rows[0]["LineStatus"]) == (int)RFIDStatus.Validate)
                    UpdateOrderLineStatus(lOrderLineId, (int)RFIDStatus.Pick);
            }

            return bReturn;
        }

        //This function is used to send Container and its contents information from XML messages into DB
        //In addition, it also sends the information which can be used to enable or disable some field for update
        public
            bool
            SynchronizeContainer(int lOrderID, int lOrderLineId,
            ContainerDetail[] i_oContainers)
        {
            RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
            ListRequest oListRequest = new ListRequest();
            DataSet oDataSet = null;
            int iCounter = 0;
            int lContainerDetailID = 0;
            bool bSavedContainer = false;
            bool bRetVal = false;
            oListRequest.m_sOrderBy = null;
            oListRequest.m_sPageCount = null;
            // Returns true once any container add or update reports success; deletes do not affect
            // the result.
            for (iCounter = 0; iCounter < i_oContainers.Length; iCounter++)
            {
                // Containers are matched by escaped sync key within both the order and the order
                // line, so the same key under another line is a different container.
                oListRequest.m_sFilterXml =
                    "<l><op>and</op>" +
                    "<c><n>ContainerDetailTO.SyncKey</n><op>eq</op><v>" + EscapeXml(i_oContainers[iCounter].m_sSyncKey) + "</v></c>" +
                    "<c><n>ContainerDetailTO.OrderID</n><op>eq</op><v>" + lOrderID + "</v></c>" +
                    "<c><n>ContainerDetailTO.OrderLineID</n><op>eq</op><v>" + lOrderLineId + "</v></c>" +
                    "</l>";
                oListRequest.m_sSelection = "ContainerDetailTO.Id";
                // The lookup runs only for actions 10, 20 and 30; a container with any other
                // action is skipped entirely.
                if (i_oContainers[iCounter].m_lAction == 10 || i_oContainers[iCounter].m_lAction == 20)
                {
                    oDataSet = oRDBMSPersistence.GetList(oListRequest);
                    try
                    {
                        if (oDataSet.Tables[0].Rows.Count > 0)
                        {
                            lContainerDetailID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["Id"]);
                            // A found row is updated with code 20 and its Id, otherwise code 10
                            // adds one; the boolean AddUpdateRFIDContainerDetail returns becomes
                            // this container's result.
                            bSavedContainer = AddUpdateRFIDContainerDetail(20, lContainerDetailID, lOrderID,
                                lOrderLineId, i_oContainers[iCounter]);
                        }
                        else
                            bSavedContainer = AddUpdateRFIDContainerDetail(10, lContainerDetailID, lOrderID,
                                lOrderLineId, i_oContainers[iCounter]);

                        if (!bRetVal)
                            bRetVal = bSavedContainer;
                    }
                    catch(Exception)
                    {
                        throw;
                    }
                }
                else if (i_oContainers[iCounter].m_lAction == 30)
                {
                    // A delete removes the container by its Id only when the lookup found one; an
                    // unmatched delete is skipped without error.
                    oDataSet = oRDBMSPersistence.GetList(oListRequest);
                    if (oDataSet.Tables[0].Rows.Count > 0)
                    {
                        lContainerDetailID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["Id"]);
                        try
                        {
                            DeleteRFIDContainer(lOrderID, lOrderLineId, lContainerDetailID);
                        }
                        catch (Exception)
                        {
                                throw;
                        }
                    }
                }
            }
            return bRetVal;
        }
        #endregion

        /// <summary>
        /// Removes the order header row whose Id equals the given order id, passing a string filter
        /// rather than a list of key tables.
        /// </summary>
        private void DeleteRFIDOrder(int i_lOrderID)
        {
            string sFilter = "";
            try
            {
                sFilter = "<c><n>RFIDOrderHeaderTO.Id</n><op>eq</op><v>" + i_lOrderID + "</v></c>";
                RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
                oRDBMSPersistence.Delete("RFIDOrderHeaderTO", sFilter);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Removes every line of the order in a single Delete call.
        /// </summary>
        private void DeleteRFIDOrderLine(int i_lOrderID)
        {
            try
            {
                string sFilter = "<c><n>RFIDOrderLineTO.OrderID</n><op>eq</op><v>" + i_lOrderID + "</v></c>";
                RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
                oRDBMSPersistence.Delete("RFIDOrderLineTO", sFilter);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Removes only the lines of the order whose OrderLineNumber matches the escaped number;
        /// the order's other lines stay.
        /// </summary>
        private void DeleteRFIDOrderLine(int i_lOrderID, string i_sOrderLineNumber)
        {
            try
            {
                string sFilter = "<l><op>and</op>" +
                    "<c><n>RFIDOrderLineTO.OrderID</n><op>eq</op><v>" + i_lOrderID + "</v></c>" +
                    "<c><n>RFIDOrderLineTO.OrderLineNumber</n><op>eq</op><v>" + EscapeXml(i_sOrderLineNumber) + "</v></c>" +
                    "</l>";
                RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
                oRDBMSPersistence.Delete("RFIDOrderLineTO", sFilter);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Removes every container detail row of the order, whatever line it belongs to.
        /// </summary>
        private void DeleteRFIDContainer(int i_lOrderID)
        {
            try
            {
                string sFilter = "<c><n>ContainerDetailTO.OrderID</n><op>eq</op><v>" + i_lOrderID + "</v></c>";
                RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
                oRDBMSPersistence.Delete("ContainerDetailTO", sFilter);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Removes the container detail rows that belong to one line of one order.
        /// </summary>
        private void DeleteRFIDContainer(int i_lOrderID, int i_lOrderLineID)
        {
            try
            {
                string sFilter = "<l><op>and</op>" +
                    "<c><n>ContainerDetailTO.OrderID</n><op>eq</op><v>" + i_lOrderID + "</v></c>" +
                    "<c><n>ContainerDetailTO.OrderLineID</n><op>eq</op><v>" + i_lOrderLineID + "</v></c>" +
                    "</l>";
                RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
                oRDBMSPersistence.Delete("ContainerDetailTO", sFilter);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Removes the single container detail row whose Id matches; the order and line ids do not
        /// narrow the filter.
        /// </summary>
        private void DeleteRFIDContainer(int i_lOrderID, int i_lOrderLineID, int i_lContainerID)
        {
            try
            {
                string sFilter = "<c><n>ContainerDetailTO.Id</n><op>eq</op><v>" + i_lContainerID + "</v></c>";
                RDBMSPersistence oRDBMSPersistence = new RDBMSPersistence();
                oRDBMSPersistence.Delete("ContainerDetailTO", sFilter);
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
