using System;
using System.Collections.Generic;
using System.Text;
using Globeranger.ExpansionPacks.EPC.Data;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections;
using System.Data;

using com.solralio.scm.rfid.persistence.rdbmspersistence;
using com.solralio.scm.rfid.common;
using com.solralio.scm.rfid.to;

namespace com.solralio.scm.rfid.data.CustomEpcDataAcessLayer
{
    public partial class CustomEpcDataAcessLayer : ICustomEpcDataAccessLayer
    {
        #region Private Constants

        //Status given on closing to containers of orders that are not synchronised with the host
        private const int FINAL_CONTAINER_STATUS = 25;

        #endregion

        #region Private Methods

        /// <summary>
        /// This method is use to Add/Update a record related to the order header details
        /// done at the backend on RFIDOrderHeaderTO 
        /// </summary>
        /// <param name="i_lAction"></param>
        /// <param name="i_lID"></param>
        /// <param name="i_oOrderHeader"></param>
        private int AddUpdateRFIDOrder(int i_lAction, int i_lID, OrderHeader i_oOrderHeader)
        {
            //creating the RFIDOrderHeaderTO 
            RFIDOrderHeaderTO oRFIDOrderHeader = new RFIDOrderHeaderTO();
            
            ListRequest oListReq = new ListRequest();
            DataSet oDSRead = null;
            int lReturnValue = 0;
            
            try
            {
                oRFIDOrderHeader.SetRfidOrder(i_oOrderHeader.m_bRFIDOrder);
                oRFIDOrderHeader.SetSyncWithHost(i_oOrderHeader.m_bSync);
                oRFIDOrderHeader.SetBackendInstanceId(i_oOrderHeader.m_lInstanceID);
                oRFIDOrderHeader.SetOrderDate(i_oOrderHeader.m_oOrderDate);
                // A null DC is stored as an empty string. The segment and warehouse IDs below are
                // handled the same way.
                if (i_oOrderHeader.m_sDC == null)
                    i_oOrderHeader.m_sDC = "";
                oRFIDOrderHeader.SetDC(i_oOrderHeader.m_sDC);
                oRFIDOrderHeader.SetExternalOrderKey(i_oOrderHeader.m_sExternalOrderKey);
                
                // Order Number is set only when the order is inserted
                if(i_lAction == 10)
                    oRFIDOrderHeader.SetOrderNumber(i_oOrderHeader.m_sOrderNumber);
                if (i_oOrderHeader.m_sSegmentID == null)
                    i_oOrderHeader.m_sSegmentID = "";
                oRFIDOrderHeader.SetSegmentID(i_oOrderHeader.m_sSegmentID);
                if (i_oOrderHeader.m_sWarehouseID == null)
                    i_oOrderHeader.m_sWarehouseID = "";
                oRFIDOrderHeader.SetWarehouseID(i_oOrderHeader.m_sWarehouseID);

                //Initialize persistence Layer RDBMSPersistence 
                RDBMSPersistence oPersistence = new RDBMSPersistence();

                // Only action 10 inserts a new row; every other value is treated as an update of
                // the row identified by i_lID.
                if (i_lAction == 10)
                {
                    //setting Commissions Eaches as False when downloaded from back end
                    oRFIDOrderHeader.SetCommissionEaches(false);
                    //FromBackendflag is updated to true as it is addition from backend
                    oRFIDOrderHeader.SetFromBackend(true);
                    //Order Status is updated to Download
                    oRFIDOrderHeader.SetOrderStatus((int)RFIDStatus.Download);
                    //Setting the Audit fields for the new record inserted
                    oRFIDOrderHeader.SetAddWho(GetCurrentLoggedOnUser());
                    oRFIDOrderHeader.SetAddDate(DateTime.Now);
                    /*Invoke RDBMSPersistence.Create, which adds the RFIDOrderHeaderTO to the RFIDORDER table*/
                    oPersistence.Create(oRFIDOrderHeader);
                    //Reading the ID of the record which was added into the RFIDORDER table
                    oListReq.m_sOrderBy = null;
                    oListReq.m_sPageCount = null;
                    // The new row's ID is found again by backend instance and external order key,
                    // so that pair must identify one order. EscapeXml keeps characters in the key
                    // from breaking the filter XML. The instance ID is numeric and is appended as
                    // is.
                    oListReq.m_sFilterXml = "<l><op>and</op><c><n>RFIDOrderHeaderTO.BackendInstanceId</n><op>eq</op><v>" + i_oOrderHeader.m_lInstanceID + "</v></c>" +
                            "<c><n>RFIDOrderHeaderTO.ExternalOrderKey</n><op>eq</op><v>" + EscapeXml(i_oOrderHeader.m_sExternalOrderKey)
                            + "</v></c></l>";  
                    oListReq.m_sSelection = "RFIDOrderHeaderTO.Id";
                    oDSRead = oPersistence.GetList(oListReq);
                    // If no row matches, Rows[0] throws and the exception reaches the caller after
                    // the insert has already been made. If several rows match, the first one
                    // returned is used.
                    lReturnValue = Convert.ToInt32(oDSRead.Tables[0].Rows[0]["Id"]);
                }
                else
                {
                    //Setting the Audit fields for the record being edited
                    oRFIDOrderHeader.SetEditWho(GetCurrentLoggedOnUser());
                    oRFIDOrderHeader.SetEditDate(DateTime.Now);
                    //Setting the RFIDOrderHeader TO with the Id of the record 
                    oRFIDOrderHeader.SetId(i_lID);
                    /*Invoke RDBMSPersistence.Update, which updates the RFIDORDER table with the RFIDOrderHeaderTO*/
                    oPersistence.Update(oRFIDOrderHeader);
                    // On update the ID is returned unchanged, with no check that a row with that
                    // ID exists.
                    lReturnValue = i_lID;
                }
                //return the TO ID to the calling function
            }
            catch(Exception )
            {
                throw;
            }

            return lReturnValue;
        }

        /// <summary>
        /// This method is use to Add/Update a record related to the Line 
        /// done at the backend on RFIDOrderLineTO.
        /// </summary>
        /// <param name="i_lAction"></param>
        /// <param name="i_lID"></param>
        /// <param name="i_lOrderID"></param>
        /// <param name="i_oOrderLine"></param>
        /// <returns></returns>
        private int AddUpdateRFIDOrderLine(int i_lAction, int i_lID, int i_lOrderID, OrderLine i_oOrderLine)
        {
            //creating the RFIDOrderLineTO 
            RFIDOrderLineTO oRFIDOrderLine = new RFIDOrderLineTO();
           
            ListRequest oListReq = new ListRequest();
            DataSet oDSRead = null;
            //variable used to return the ID to the calling method to set it on the RFIDOrderLineTO
            int lReturnValue = 0;
            //used to store the Product ID for ProductURI
            int lProductID = 0;
            //used to store the company ID for coInstId
            int lCompanyID = 0;
            //Enumerator which will be used to remove entries from LineCompHash and ProdHash
            System.Collections.IDictionaryEnumerator oEnumerator = null;

            try
            {
                //setting the TO with the passed intermediate OrderLine class members
                if (i_lAction == 10)
                {
                    // The line number and the owning order are written only on insert, so an
                    // update cannot move a line to another order.
                    oRFIDOrderLine.SetOrderLineNumber(i_oOrderLine.m_sNumber);
                    oRFIDOrderLine.SetOrderID(i_lOrderID);
                }
                oRFIDOrderLine.SetCaseCount(i_oOrderLine.m_lCaseCount);
                oRFIDOrderLine.SetPackSize(i_oOrderLine.m_lPackSize);
                oRFIDOrderLine.SetPalletCount(i_oOrderLine.m_lPalletCount);
                oRFIDOrderLine.SetQuantity(i_oOrderLine.m_dQuan);

                #region Get Company ID using Hashtable
                // Hashtable.ContainsKey throws on a null key, so m_sCompanyCode must not be null
                // here.
                if (m_oLineCompHash.ContainsKey(i_oOrderLine.m_sCompanyCode))
                    lCompanyID = Convert.ToInt32(m_oLineCompHash[i_oOrderLine.m_sCompanyCode].ToString());
                else
                {
                    lCompanyID = GetCompanyId(i_oOrderLine.m_sCompanyCode);
                    
                    //maintain Hashtable for last 100 company codes
                    //so as to reduce the frequence touch on the database.
                    if (m_oLineCompHash.Count > 100)
                    {
                        // The key removed is whichever comes first in Hashtable enumeration.
                        // Hashtable does not keep insertion order, so this is not necessarily the
                        // oldest entry.
                        oEnumerator = (System.Collections.IDictionaryEnumerator)m_oLineCompHash.Keys.GetEnumerator();
                        if(oEnumerator.MoveNext())
                            m_oLineCompHash.Remove(oEnumerator.Current);
                    }
                    // Add throws on a duplicate key. This branch runs only after ContainsKey
                    // returned false for the same key.
                    m_oLineCompHash.Add(i_oOrderLine.m_sCompanyCode, lCompanyID);
                }
                oRFIDOrderLine.SetCompanyId(lCompanyID);
                oRFIDOrderLine.SetExternalLineKey(i_oOrderLine.m_sExternalKey);
                #endregion
                #region Get Product ID using Hashtable

                //Check whether the Prod ID is already present in the hashtable
                if (m_oProdHash.ContainsKey(lCompanyID + "_" + i_oOrderLine.m_sProductCode))
                    lProductID = Convert.ToInt32(m_oProdHash[lCompanyID + "_" + i_oOrderLine.m_sProductCode].ToString());
                else
                {
                    //Once Company Code is available, obtain the Product ID from the database.
                    lProductID = GetProductId(lCompanyID, i_oOrderLine.m_sProductCode);

                    //maintain Hashtable to company code 
                    //so as to reduce the frequence touch on the database.
                    if (m_oProdHash.Count > 100)
                    {
                        oEnumerator = (System.Collections.IDictionaryEnumerator)m_oProdHash.Keys.GetEnumerator();
                        if (oEnumerator.MoveNext())
                            m_oProdHash.Remove(oEnumerator.Current);
                    }
                    m_oProdHash.Add(lCompanyID + "_" + i_oOrderLine.m_sProductCode, lProductID);
                }
                //Updating the TO before performing the add/update action
                oRFIDOrderLine.SetProductId(lProductID);

                #endregion

                if (i_oOrderLine.m_sSegmentID == null)
                    i_oOrderLine.m_sSegmentID = "";
                oRFIDOrderLine.SetSegmentID(i_oOrderLine.m_sSegmentID);

                //Initialize persistence Layer RDBMSPersistence 
                RDBMSPersistence oPersistence = new RDBMSPersistence();

                if (i_lAction == 10)
                {
                    //setting the FromBackend flag to true
                    oRFIDOrderLine.SetFromBackend(true);
                    //Setting the line status to "Download"
                    oRFIDOrderLine.SetLineStatus((int)RFIDStatus.Download);

                    //Setting the Audit fields for the new record inserted
                    oRFIDOrderLine.SetAddWho(GetCurrentLoggedOnUser());
                    oRFIDOrderLine.SetAddDate(DateTime.Now);
                    /*Invoke RDBMSPersistence.Create, which adds the RFIDOrderLineTO to the RFIDORDERLINE table*/
                    oPersistence.Create(oRFIDOrderLine);
                    //Reading the ID of the record which was added into the RFIDORDERLINE table
                    oListReq.m_sOrderBy = null;
                    oListReq.m_sPageCount = null;
                    // The new line's ID is found again by order ID and external line key, so an
                    // external line key must not repeat within one order. If no row matches,
                    // Rows[0] throws after the insert.
                    oListReq.m_sFilterXml = "<l><op>and</op><c><n>RFIDOrderLineTO.OrderID</n><op>eq</op><v>" + i_lOrderID +
                                "</v></c><c><n>RFIDOrderLineTO.ExternalLineKey</n><op>eq</op><v>" +
                                EscapeXml(i_oOrderLine.m_sExternalKey) + "</v></c></l>";
                    oListReq.m_sSelection = "RFIDOrderLineTO.Id";
                    oDSRead = oPersistence.GetList(oListReq);
                    lReturnValue = Convert.ToInt32(oDSRead.Tables[0].Rows[0]["Id"]);
                }
                else
                {
                    //Setting the Audit fields for the record being edited
                    oRFIDOrderLine.SetEditWho(GetCurrentLoggedOnUser());
                    oRFIDOrderLine.SetEditDate(DateTime.Now);
                    //Setting the RFIDOrderLine TO with the Id of the record 
                    oRFIDOrderLine.SetId(i_lID);
                    /*Invoke RDBMSPersistence.Update, which updates the RFIDORDERLINE table with the RFIDOrderLineTO*/
                    oPersistence.Update(oRFIDOrderLine);
                    lReturnValue = i_lID;
                }
                //return the TO ID to the calling function
            }
            catch( Exception )
            {
                throw;
            }

            return lReturnValue;
        }

        /// <summary>
        ///  This method is used to add a container into the ContainerDetailTO table.
        ///  It is to be called from AddUpdateOrder() to add container details at order level
        ///  and from AddUpdateOrderLine() to add to line level
        /// </summary>
        /// <param name="i_lAction"></param>
        /// <param name="i_lID"></param>
        /// <param name="i_lOrderID"></param>
        /// <param name="i_lOrderLineID"></param>
        /// <param name="i_oContainer"></param>
        /// <returns></returns>
        private bool AddUpdateRFIDContainerDetail(int i_lAction, int i_lID, int i_lOrderID, int i_lOrderLineID, com.solralio.scm.rfid.common.ContainerDetail i_oContainer)
        {
            try
            {
                //creating the ContainerDetailTO 
                ContainerDetailTO oContainerDetail = new ContainerDetailTO();

                ListRequest oListReq = new ListRequest();


                //setting the TO with the passed intermediate ContainerDetail class members
                if (i_lAction == 10)
                {
                    // The order, line and host container ID are written only on insert. An update
                    // changes quantity, type, parent and sync data but not ownership.
                    oContainerDetail.SetOrderID(i_lOrderID);
                    oContainerDetail.SetOrderLineID(i_lOrderLineID);
                    if (i_oContainer.m_lContainerID == null)
                        i_oContainer.m_lContainerID = "";
                    oContainerDetail.SetContainerID(i_oContainer.m_lContainerID);
                }
                // "-1" marks a container with no parent. m_sParentID must not be null, because
                // Equals is called on it.
                if (!i_oContainer.m_sParentID.Equals("-1"))
                    oContainerDetail.SetParentId(GetIDFromSyncID(i_oContainer.m_sParentID));
                else
                    oContainerDetail.SetParentId(-1L);

                oContainerDetail.SetQuantity(i_oContainer.m_dQuan);
                oContainerDetail.SetContainerType(i_oContainer.m_lType);

                // A null sync key is stored as an empty string, which also becomes the key that
                // children use to find this container.
                if (i_oContainer.m_sSyncKey == null)
                    i_oContainer.m_sSyncKey = "";
                oContainerDetail.SetSyncId(i_oContainer.m_sSyncKey);
                oContainerDetail.SetIsParent(i_oContainer.m_bParent);
                oContainerDetail.SetParentType(i_oContainer.m_lParentType);
                oContainerDetail.SetHasChildren(i_oContainer.m_bHasChildren);

                //Initialize persistence Layer RDBMSPersistence 
                RDBMSPersistence oPersistence = new RDBMSPersistence();

                //An existing container is updated, otherwise a new one is added
                if (i_lAction == 20)
                {
                    //Set the TO with ID of the container record
                    oContainerDetail.SetId(i_lID);

                    //Setting the Audit fields
                    oContainerDetail.SetEditWho(GetCurrentLoggedOnUser());
                    oContainerDetail.SetEditDate(DateTime.Now);

                    //Update the ContainerDetail 
                    oPersistence.Update(oContainerDetail);

                    // Both branches return true, so a false result never occurs. Failures surface
                    // only as exceptions.
                    return true;
                }
                else
                {
                    //New containers from the backend start with the Download status
                    oContainerDetail.SetStatus((int)RFIDStatus.Download);
                    oContainerDetail.SetFromBackend(true);

                    //Setting the Audit fields for the new record inserted
                    oContainerDetail.SetAddWho(GetCurrentLoggedOnUser());
                    oContainerDetail.SetAddDate(DateTime.Now);

                    //Insert container details into the ContainerDetail 
                    oPersistence.Create(oContainerDetail);
                    return true;
                }

            }
            catch(Exception )
            {
                throw;
            }


        }
        /// <summary>
        /// Returns the ID(UI Pointer) of the Container from a Sync Key (host Container ID)
        /// </summary>
        /// <param name="i_sSyncKey"></param>
        /// <returns></returns>
        private long GetIDFromSyncID(string i_sSyncKey)
        {
            //Initialize persistence Layer RDBMSPersistence 
            RDBMSPersistence oPersistence = new RDBMSPersistence();
            //Create an instance of ListRequest
            ListRequest oListReq = new ListRequest();
            DataSet oDSRead = null;
            //Long to read the returned ID
            int lId = 0;

            oListReq.m_sOrderBy = null;
            oListReq.m_sPageCount = null;
            oListReq.m_sFilterXml = "<c><n>ContainerDetailTO.SyncKey</n><op>eq</op><v>" + EscapeXml(i_sSyncKey) + "</v></c>";
            oListReq.m_sSelection = "ContainerDetailTO.Id";

            oDSRead = oPersistence.GetList(oListReq);

            // No match gives 0 and several matches give the first row returned. Callers cannot
            // tell "not found" apart from an ID of 0.
            if (oDSRead.Tables[0].Rows.Count > 0)
                lId = Convert.ToInt32(oDSRead.Tables[0].Rows[0]["Id"]);
            return lId;

        }


        #endregion Private Methods

        #region Public Method Implementations

        /// <summary>
        /// The PrintData method is used to obtain data based on a particular template for label printing
        /// It fetches the content to displayed for printing by taking Tamplateid and the SQL as parameter
        /// </summary>
        /// <param name="i_iTemplateId"></param>
        /// <param name="i_sSql"></param>
        /// <param name="i_aKeys"></param>
        /// <param name="i_aValues"></param>
        /// <returns></returns>
        public string[] GetPrinterData(int i_iTemplateId, string i_sSql, string[] i_aKeys, string[] i_aValues)
        {
            //Initialize persistence Layer rdbmspersistence 
            RDBMSPersistence oPersistence = new RDBMSPersistence();
            return oPersistence.GetPrinterData(i_iTemplateId, i_sSql, i_aKeys, i_aValues);
           
        }

       
        /// <summary>
        /// This method updates the status of the containers
        /// </summary>
        /// <param name="i_lPrintBy"></param>
        /// <param name="i_sOrderID"></param>
        /// <param name="i_sOrderLineId"></param>
        /// <param name="i_sContainerId"></param>
        /// <returns></returns>
        public int UpdateContainerStatusToPrint(int i_lPrintBy, String i_sOrderID, String i_sOrderLineId, String i_sContainerId)
        {
            //Initialize persistence Layer rdbmspersistence 
            RDBMSPersistence oPersistence = new RDBMSPersistence();
            //Calling the persistence layer to update the records in containerdetail
            return oPersistence.UpdateContainerStatusToPrint(i_lPrintBy, i_sOrderID, i_sOrderLineId, i_sContainerId);
        }

        public long GetLastSerialNumberLong(string i_sTableName, string[][] i_aParameters)
        {
            return 55555;
        }
        /// <summary>
        /// Get the Serial Number
        /// </summary>
        /// <param name="i_sTableName"></param>
        /// <param name="i_aParameters"></param>
        /// <returns></returns>
        public string GetSerialNumber(string i_sTableName, string[][] i_aParameters)
        {
            return "12345";
        }

        /// <summary>
        /// Upadte the Serial Number - Not in use
        /// </summary>
        /// <param name="i_sTableName"></param>
        /// <param name="i_aParameters"></param>
        /// <param name="i_lserialNum"></param>
        public void PutLastSerialNumberLong(string i_sTableName, string[][] i_aParameters, Int64 i_lserialNum)
        {

        }

        /// <summary>
        /// Update the Serial Number - not in use
        /// </summary>
        /// <param name="i_sTableName"></param>
        /// <param name="i_aParameters"></param>
        /// <param name="i_sserialNum"></param>
        public void PutLastSerialNumber(string i_sTableName, string[][] i_aParameters, string i_sserialNum)
        {

        }

        /// <summary>
        /// Update the Serial Number - not in use
        /// </summary>
        /// <param name="i_sTableName"></param>
        /// <param name="i_aParameters"></param>
        /// <param name="i_sSerialNum"></param>
        public void PutLastStringSerialNumber(string i_sTableName, string[][] i_aParameters, string i_sSerialNum)
        {

    }

        /// <summary>
        /// This method updates the container id as well as the container status based on the key and value pair for any
        /// template. The i_aKeys lenth array could vary according to the stoWso or POhit template. 
        /// Based on the number of tags available the records will be updated.
        /// </summary>
        /// <param name="i_aKeys"></param>
        /// <param name="i_aTags"></param>
        /// <param name="i_aHumanRdbltags"></param>
        public void UpdateEPCContainerId(string[] i_aKeys, string[] i_aTags, string[] i_aHumanRdbltags)
        {


            #region Variable Declaration
            //Counter
            int i = 0;
            //Container ID onto which the tag to be set
            Int64 lContainerId = 0;
            //OrderID on to which the Container belongs to
            Int64 lOrderId = 0;
            //OrderLineId on to which the Container belongs to
            Int64 lOrderLineId = 0;
            //Previous OrderLine id
            Int64 lPrevLineId = 0;
            //indicator for whether a specific line is to be updated
            bool bStowsoForce = false;
            // Contains EPC Container ID read from the HHT for the corresponding
            //Container Type
            String sEPCContainerId = "";
            //temp store for container type
            int iContType = 0;
            bool bFromBackend = false;
            //status of the current container
            int iContainerStatus = 0;
            //sets the flag if a specific container is to be updated.
            bool bContSpecific = false;
            #endregion

            #region SQL Query
            //Creates the SQL Query String which will handle posted containers,
            //Status filter is provided in the Where clause
            System.Text.StringBuilder oQueryBuilder = new System.Text.StringBuilder();
            // i_aKeys layout: [0] container type, [1] product ID, [2] company ID, [3] order ID.
            // Then [4] is "Line" or anything else, [5] is a line ID or a container ID to match
            // that, and [7] is a container ID when the array has 8 entries. At least 4 entries are
            // needed, and 6 when more than 4 are given. Convert.ToInt16 throws when [0] is not a
            // number within the short range.
            iContType = Convert.ToInt16(i_aKeys[0]);
            // The first half of the query finds containers attached directly to a line of the
            // given product and company.
            oQueryBuilder.Append("SELECT CONT1.ID,CONT1.CONTAINERID,CONT1.FROMBACKEND,CONT1.STATUS, CONT1.ORDERLINEID");
            oQueryBuilder.Append(" FROM CONTAINERDETAIL CONT1,RFIDORDERLINE");
            oQueryBuilder.Append(" WHERE CONT1.ORDERID = ");
            // Every key is converted to a number before it is appended. Non-numeric keys throw a
            // FormatException before any query runs.
            oQueryBuilder.Append(Convert.ToInt64(i_aKeys[3]));
            oQueryBuilder.Append(" AND RFIDORDERLINE.ORDERID = ");
            oQueryBuilder.Append(Convert.ToInt64(i_aKeys[3]));
            oQueryBuilder.Append(" AND (CONT1.ORDERLINEID <> -1 AND RFIDORDERLINE.ID = CONT1.ORDERLINEID )");
            oQueryBuilder.Append(" AND RFIDORDERLINE.PRODUCTID = ");
            oQueryBuilder.Append(Convert.ToInt64(i_aKeys[1]));
            oQueryBuilder.Append(" AND RFIDORDERLINE.COMPANYID = ");
            oQueryBuilder.Append(Convert.ToInt64(i_aKeys[2]));
            // A container matches either by its own type or as a parent whose PARENTTYPE is the
            // requested type.
            oQueryBuilder.Append(" AND (CONT1.CONTAINERTYPE = ");
            oQueryBuilder.Append(Convert.ToInt64(i_aKeys[0]));
            oQueryBuilder.Append(" OR (CONT1.ISPARENT = 1");
            oQueryBuilder.Append(" AND CONT1.PARENTTYPE = ");
            oQueryBuilder.Append(Convert.ToInt64(i_aKeys[0]));
            oQueryBuilder.Append(" ))");
            // These filters are repeated in the second half because each side of the UNION ALL
            // needs its own WHERE clause. The two halves must be kept in step.
            if (i_aKeys.Length > 4)
            {
                if (i_aKeys[4].Equals("Line"))
                {
                    oQueryBuilder.Append(" AND CONT1.ORDERLINEID = ");
                    oQueryBuilder.Append(Convert.ToInt64(i_aKeys[5]));
                    bStowsoForce = true;
                    lOrderLineId = Convert.ToInt64(i_aKeys[5]);
                }
                else
                {
                    oQueryBuilder.Append(" AND CONT1.ID = ");
                    oQueryBuilder.Append(Convert.ToInt64(i_aKeys[5]));
                    bContSpecific = true;
                }
            }

            // With 8 keys and "Line" in [4], both the line and the specific container filter
            // apply.
            if (i_aKeys.Length == 8 )
            {
                oQueryBuilder.Append(" AND CONT1.ID = ");
                oQueryBuilder.Append(Convert.ToInt64(i_aKeys[7]));
                bContSpecific = true;
            }
            // A request for a specific container also takes containers already at Pick or
            // Validate, so they can be tagged again. Otherwise only containers still at Download
            // are tagged.
            if (bContSpecific)
                oQueryBuilder.Append(" AND CONT1.STATUS IN (" + (int)RFIDStatus.Download + ", "  +
                    (int)RFIDStatus.Pick + ", " + (int)RFIDStatus.Validate + ")");
            else
                oQueryBuilder.Append(" AND CONT1.STATUS = " + (int)RFIDStatus.Download);
            oQueryBuilder.Append(" UNION ALL ");
            oQueryBuilder.Append("SELECT CONT1.ID,CONT1.CONTAINERID,CONT1.FROMBACKEND,CONT1.STATUS, CONT1.ORDERLINEID");
            oQueryBuilder.Append(" FROM CONTAINERDETAIL CONT1,RFIDORDERLINE");
            oQueryBuilder.Append(" WHERE CONT1.ORDERID = ");
            oQueryBuilder.Append(Convert.ToInt64(i_aKeys[3]));
            oQueryBuilder.Append(" AND RFIDORDERLINE.ORDERID = ");
            oQueryBuilder.Append(Convert.ToInt64(i_aKeys[3]));
            oQueryBuilder.Append(" AND (CONT1.ORDERLINEID = -1 AND RFIDORDERLINE.ID = ");
            oQueryBuilder.Append(" (SELECT MIN(CONT2.ORDERLINEID) FROM CONTAINERDETAIL CONT2 WHERE CONT2.PARENTID = CONT1.ID))");
            oQueryBuilder.Append(" AND RFIDORDERLINE.PRODUCTID = ");
            oQueryBuilder.Append(Convert.ToInt64(i_aKeys[1]));
            oQueryBuilder.Append(" AND RFIDORDERLINE.COMPANYID = ");
            oQueryBuilder.Append(Convert.ToInt64(i_aKeys[2]));
            oQueryBuilder.Append(" AND (CONT1.CONTAINERTYPE = ");
            oQueryBuilder.Append(Convert.ToInt64(i_aKeys[0]));
            oQueryBuilder.Append(" OR (CONT1.ISPARENT = 1");
            oQueryBuilder.Append(" AND CONT1.PARENTTYPE = ");
            oQueryBuilder.Append(Convert.ToInt64(i_aKeys[0]));
            oQueryBuilder.Append(" ))");
            if (i_aKeys.Length > 4)
            {
                if (i_aKeys[4].Equals("Line"))
                {
                    oQueryBuilder.Append(" AND CONT1.ORDERLINEID = ");
                    oQueryBuilder.Append(Convert.ToInt64(i_aKeys[5]));
                    bStowsoForce = true;
                    lOrderLineId = Convert.ToInt64(i_aKeys[5]);
                }
                else
                {
                    oQueryBuilder.Append(" AND CONT1.ID = ");
                    oQueryBuilder.Append(Convert.ToInt64(i_aKeys[5]));
                    bContSpecific = true;
                }
            }
            if (i_aKeys.Length == 8)
            {
                oQueryBuilder.Append(" AND CONT1.ID = ");
                oQueryBuilder.Append(Convert.ToInt64(i_aKeys[7]));
                bContSpecific = true;
            }
            if (bContSpecific)
                oQueryBuilder.Append(" AND CONT1.STATUS IN (" + (int)RFIDStatus.Download + ", " +
                    (int)RFIDStatus.Pick + ", " + (int)RFIDStatus.Validate + ")");
            else
                oQueryBuilder.Append(" AND CONT1.STATUS = " + (int)RFIDStatus.Download);
            lOrderId = Convert.ToInt64(i_aKeys[3]);
            #endregion

            //Initialize persistence Layer rdbmspersistence 
            RDBMSPersistence oPersistence = new RDBMSPersistence();
            DataSet oStowsoDS = null;
            //Gets the matching containers from CONTAINERDETAIL
            oStowsoDS = oPersistence.GetDataSetFromQuery(oQueryBuilder.ToString());
            try
            {
                // When nothing matches, no container, line or order is changed and no exception is
                // raised.
                if (oStowsoDS.Tables[0].Rows.Count > 0)
                {
                    // Tags are handed out one per row in the order the rows come back. The loop
                    // stops at the shorter of rows and tags, so extra tags are ignored and extra
                    // containers stay untouched. i_aHumanRdbltags must have at least as many
                    // entries as the tags used.
                    for (; i < oStowsoDS.Tables[0].Rows.Count && i < i_aTags.Length; i++)
                    {
                        //Updates the respective tag based on available tags on the HHT
                        lContainerId = Convert.ToInt64(oStowsoDS.Tables[0].Rows[i]["Id"]);
                        sEPCContainerId = oStowsoDS.Tables[0].Rows[i]["ContainerId"].ToString();
                        bFromBackend = Convert.ToBoolean(oStowsoDS.Tables[0].Rows[i]["FromBackend"]);
                        iContainerStatus = Convert.ToInt16(oStowsoDS.Tables[0].Rows[i]["Status"]);
                        
                        UpdateEPCTag(lContainerId, i_aTags[i], i_aHumanRdbltags[i], sEPCContainerId,
                            Convert.ToInt16(i_aKeys[0]), bFromBackend, bContSpecific);
                        //If Complete line or complete stoWso has been marked as posted
                        //then update the Line and OrderHeader Status as not needed for Container Count MoveUp
                        if (iContainerStatus == (int)RFIDStatus.Download && !bStowsoForce)
                        {
                            //Updates the PrevLine Id to switch in between multiple ordeline id
                            lOrderLineId = Convert.ToInt64(oStowsoDS.Tables[0].Rows[i]["OrderLineId"]);
                            // This only suppresses repeated updates for adjacent rows of the same
                            // line.
                            if (lOrderLineId != lPrevLineId)
                                UpdateOrderLineStatus(lOrderLineId, (int)RFIDStatus.Pick);
                            lPrevLineId = lOrderLineId;
                        }
                    }
                    //Updates the LineId to complete the complete stoWso for the following cases.
                    if (bStowsoForce)
                        UpdateOrderLineStatus(lOrderLineId, (int)RFIDStatus.Pick);
                    // This runs whenever the query found a container, even if i_aTags was empty
                    // and nothing was tagged.
                    UpdateOrderStatus(lOrderId, (int)RFIDStatus.Pick);
                }
            }
            catch (Exception )
            {
                throw;
            }

        }

        /// <summary>
        /// This method updates the EPC tag and human readable tag of a container.
        /// </summary>
        /// <param name="i_lContainerId"></param>
        /// <param name="i_sEPCTag"></param>
        /// <param name="i_sHumanReadableTag"></param>
        /// <param name="i_sHostContainerId"></param>
        /// <param name="i_lContainerType"></param>
        /// <param name="i_bFromBackend"></param>
        /// <param name="i_bContSpecific"></param>
        private void UpdateEPCTag(Int64 i_lContainerId, String i_sEPCTag, String i_sHumanReadableTag, String i_sHostContainerId,
            int i_lContainerType, Boolean i_bFromBackend, Boolean i_bContSpecific)
        {
            //Updates the Container Id, Human Readable Tag and Tells the Application that the container has 
            //Got a Tag
            ContainerDetailTO oContainer = new ContainerDetailTO();
            RDBMSPersistence oPersistence = new RDBMSPersistence();
            oContainer.SetId(i_lContainerId);
            oContainer.SetEpcContainerId(i_sEPCTag);
            oContainer.SetHumanReadableTag(i_sHumanReadableTag);
            // Tagging always sets the container to Pick, whatever status it had before.
            oContainer.SetStatus((int)RFIDStatus.Pick);
            oContainer.SetEditDate(DateTime.Now);
            oContainer.SetEditWho(GetCurrentLoggedOnUser());
            oPersistence.Update(oContainer);

            //Pallets downloaded from host also update the other containers
            //of the same host container
            if (i_bFromBackend && i_lContainerType == (int)RFIDConstants.RFIDContainerType.PALLET)
                UpdateOtherContainers(i_sHostContainerId, i_lContainerType, i_sEPCTag, i_sHumanReadableTag,
                    i_bContSpecific);
        }

        /// <summary>
        /// This method updates highest serial number achieved after a bached upload
        /// </summary>
        /// <param name="i_lProductId"></param>
        /// <param name="i_lSerialNumber"></param>
        public void UpdateProductSerialNumber(Int64 i_lProductId, Int64 i_lSerialNumber)
        {
            //Invoke RDBMSPersistence.Update, which updates the PRODUCT table:
            RDBMSPersistence Persistence = new RDBMSPersistence();
            try
            {
                //Setting the PRODUCTTO with the new values
                ProductTO oProduct = new ProductTO();
                oProduct.SetId(i_lProductId);
                // The value is stored as given; no increment or comparison with the current value
                // is done here.
                oProduct.SetSerialNumberNext(i_lSerialNumber);
                //Setting the Audit fields
                oProduct.SetEditDate(DateTime.Now);
                oProduct.SetEditWho(GetCurrentLoggedOnUser());
                Persistence.Update(oProduct);
            }
            catch(Exception )
            {
                throw;
            }
        }

        /// <summary>
        /// This method updates the next serial reference of a company
        /// </summary>
        /// <param name="i_lCompanyId"></param>
        /// <param name="i_sSerialReference"></param>
        public void UpdateCompanySerialReference(Int64 i_lCompanyId, String i_sSerialReference)
        {
            //Invoke RDBMSPersistence.Update, which updates the COMPANY table:
            RDBMSPersistence Persistence = new RDBMSPersistence();
            try
            {
                //Setting the CompanyTO with the new values
                CompanyTO oCompany = new CompanyTO();
          
                oCompany.SetId(i_lCompanyId);
                oCompany.SetSerialReferenceNext(i_sSerialReference);
                //Setting the Audit fields
                oCompany.SetEditDate(DateTime.Now);
                oCompany.SetEditWho(GetCurrentLoggedOnUser());
                Persistence.Update(oCompany);
            }
            catch(Exception )
            {
                throw;
            }
        }


        /// <summary>
        /// This method updates the status of an Order Line
        /// </summary>
        /// <param name="i_lLineId"></param>
        /// <param name="i_lStatus"></param>
        public void UpdateOrderLineStatus(Int64 i_lLineId, int i_lStatus)
        {
            try
            {
                //Initialize persistence Layer rdbmspersistence 
                RDBMSPersistence Persistence = new RDBMSPersistence();
                //Setting the TO with the new values
                RFIDOrderLineTO oOrderLineTO = new RFIDOrderLineTO();
                oOrderLineTO.SetId(i_lLineId);
                oOrderLineTO.SetLineStatus(i_lStatus);
                //Setting the Audit fields
                oOrderLineTO.SetEditDate(DateTime.Now);
                oOrderLineTO.SetEditWho(GetCurrentLoggedOnUser());
                Persistence.Update(oOrderLineTO);
            }
            catch(Exception )
            {
                throw;
            }
        }

       
        /// <summary>
        /// This method updates the status of an Order 
        /// </summary>
        /// <param name="i_lOrderId"></param>
        /// <param name="i_lStatus"></param>
        public void UpdateOrderStatus(Int64 i_lOrderId, int i_lStatus)
        {
           
            //Initialize persistence Layer rdbmspersistence 
            RDBMSPersistence Persistence = new RDBMSPersistence();
            RFIDOrderHeaderTO oOrderTO = new RFIDOrderHeaderTO();
            //Setting the TO with the new values
            oOrderTO.SetId(i_lOrderId);
            oOrderTO.SetOrderStatus(i_lStatus);
            //Setting the Audit fields
            oOrderTO.SetEditDate(DateTime.Now);
            oOrderTO.SetEditWho(GetCurrentLoggedOnUser());
            Persistence.Update(oOrderTO);
           
        }
        /// <summary>
        /// This is the updated DAL method for UpdateContainerStatusEx() used when containers are scanned
        /// to set their Status.
        /// On closing it also modifies the Order Line and Order Status once all their containers
        /// have been closed or validated accordingly
        /// </summary>
        /// <param name="i_aEpcTags"></param>
        /// <param name="i_lStatus"></param>
        public void UpdateContainerStatusEx(string[] i_aEpcTags, int i_lStatus)
        {
            long lContainerId = 0;		// ID of a container
            Int64 lOrderLineId = 0;
            Int64 lPrevOrderLineId = 0;
            Int64 lOrderId = 0;
            Int64 lPrevOrderId = 0;
            int i;
            int iContainerStatus = 0;
            bool bFlagToSyncWithHost = false;
            bool bCommissionEachesFlag = false;
            bool bPrevFlagToSyncWithHost = false;
            bool bPrevCommissionEachesFlag = false;
            int iPrevContainerStatus = 0;
            DataSet oContainerDataSet;
            //Build the query to fetch the Container ID, coresponding LineID, order ID and the order flags.
            System.Text.StringBuilder oQueryBuilder = new System.Text.StringBuilder();
            oQueryBuilder.Append("SELECT CONTAINERDETAIL.ID, CONTAINERDETAIL.ORDERID, CONTAINERDETAIL.ORDERLINEID, ");
            oQueryBuilder.Append("RFIDORDERHEADER.SYNCWITHHOST, RFIDORDERHEADER.COMMISSIONEACHES ");
            oQueryBuilder.Append("FROM CONTAINERDETAIL, RFIDORDERHEADER WHERE (");
            // Single quotes in a tag are doubled and a null tag becomes an empty string before the
            // tag is placed in the quoted literal.
            for (i = 0; i < i_aEpcTags.Length; i++)
            {
                oQueryBuilder.Append("CONTAINERDETAIL.EPCCONTAINERID = '");
                oQueryBuilder.Append((i_aEpcTags[i] ?? "").Replace("'", "''"));
                if (i != i_aEpcTags.Length - 1)
                    oQueryBuilder.Append("' OR ");
            }
            oQueryBuilder.Append("') ");
            oQueryBuilder.Append("AND RFIDORDERHEADER.ID = CONTAINERDETAIL.ORDERID ");
            // Sorting by order and then by line keeps each line's containers and each order's
            // lines together. The loop below finalizes a line or an order when the ID changes, so
            // without this ordering it would finalize groups early or more than once.
            oQueryBuilder.Append("ORDER BY CONTAINERDETAIL.ORDERID, CONTAINERDETAIL.ORDERLINEID");

            RDBMSPersistence oPersistence = new RDBMSPersistence();
            //Actually calls the query
            oContainerDataSet = oPersistence.GetDataSetFromQuery(oQueryBuilder.ToString());
                
            //If containers are found, iterate through every container and change its status

            if (oContainerDataSet != null && oContainerDataSet.Tables[0].Rows.Count > 0)
            {
                for (i = 0; i < oContainerDataSet.Tables[0].Rows.Count; i++)
                {
                    lOrderId = System.Convert.ToInt64(oContainerDataSet.Tables[0].Rows[i]["ORDERID"].ToString());
                    lOrderLineId = System.Convert.ToInt64(oContainerDataSet.Tables[0].Rows[i][
                        "ORDERLINEID"].ToString());
                    lContainerId = System.Convert.ToInt64(oContainerDataSet.Tables[0].Rows[i]["ID"].ToString());
                    bFlagToSyncWithHost = System.Convert.ToBoolean(oContainerDataSet.Tables[0].Rows[i][
                         "SYNCWITHHOST"]);
                    bCommissionEachesFlag = System.Convert.ToBoolean(oContainerDataSet.Tables[0].Rows[i][
                      "COMMISSIONEACHES"]);
                    //On closing, containers of orders not synchronised with the host get the final status
                    if (i_lStatus == (int)RFIDStatus.Close)
                    {
                        // A close on an order not synchronised with the host gives the container
                        // FINAL_CONTAINER_STATUS. A synchronised order keeps the requested Close
                        // status.
                        if (!bFlagToSyncWithHost)
                            iContainerStatus = FINAL_CONTAINER_STATUS;
                        else
                            iContainerStatus = i_lStatus;
                    }
                   else //otherwise the container takes the requested status
                        iContainerStatus = i_lStatus;
                    //Set the Status of the mainly scanned container with its updated status using a TO Object
                    ContainerDetailTO oContainerDetail = new ContainerDetailTO();
                    oContainerDetail.SetId(lContainerId);
                    oContainerDetail.SetStatus(iContainerStatus);
                    oContainerDetail.SetEditDate(DateTime.Now);
                    oContainerDetail.SetEditWho(GetCurrentLoggedOnUser());
                    oPersistence.Update(oContainerDetail);
                        

                    // The previous-row values are tracked only when closing, so other statuses
                    // update containers and nothing else.
                    if(i_lStatus == (int)RFIDStatus.Close)
                    {
                        //Line and Order Status movement are required only for closing
                        if (lPrevOrderLineId != 0)
                        {
                            // A change of line or order means the previous line is complete within
                            // this batch, so it is finalized with the previous row's flags and
                            // status.
                            if (lPrevOrderLineId != lOrderLineId || lPrevOrderId != lOrderId)
                            { 
                                //Set the each status on closure of the previous line
                                if (lPrevOrderLineId != -1)
                                {
                                    // Each status is updated only for orders that do not
                                    // commission eaches. It uses the status given to the last
                                    // container of that line.
                                    if (!bPrevCommissionEachesFlag)
                                        oPersistence.UpdateEachStatus(lPrevOrderLineId, iPrevContainerStatus);
                                }
                                //Update the Order Line Status  
                                if (!bPrevFlagToSyncWithHost && lPrevOrderLineId != -1)
                                    if(AllChildrenClosed(lPrevOrderLineId))
                                        UpdateOrderLineStatus(lPrevOrderLineId, (int)RFIDStatus.Validate);

                                //Update the Order Status once all lines have been closed
                                if (lPrevOrderId != lOrderId)
                                {
                                    // A synchronised order moves to Validate once none of its
                                    // containers is below Close. An unsynchronised order moves to
                                    // Close once all its lines are closed.
                                    if(bPrevFlagToSyncWithHost)
                                    {
                                        if (AllChildrenValidated(lPrevOrderId))
                                            UpdateOrderStatus(lPrevOrderId, (int)RFIDStatus.Validate);
                                    }
                                    else if (AllLinesClosed(lPrevOrderId))
                                            UpdateOrderStatus(lPrevOrderId, (int)RFIDStatus.Close);
                                }
                            }
                        }
                    //Initialize both to current Id, with the order's flags and status, before next record is evaluated,
                    //next container attached to different line or order will change PrevLineId and PrevOrderId 
                        lPrevOrderLineId = lOrderLineId;
                        lPrevOrderId = lOrderId;
                        bPrevFlagToSyncWithHost = bFlagToSyncWithHost;
                        bPrevCommissionEachesFlag = bCommissionEachesFlag;
                        iPrevContainerStatus = iContainerStatus;
                    }
                }
                // The last group has no following row to trigger it, so it is finalized here. The
                // current values equal those of the last row.
                if (i_lStatus == (int)RFIDStatus.Close)
                {
                    
                    //Set the each status on closure of the last line
                    if (lPrevOrderLineId != -1)
                    {
                        if (!bCommissionEachesFlag)
                            oPersistence.UpdateEachStatus(lPrevOrderLineId, iContainerStatus);
                    }
                    //Update the Order Line Status  
                    if (!bFlagToSyncWithHost && lPrevOrderLineId != -1)
                        if(AllChildrenClosed(lPrevOrderLineId))
                            UpdateOrderLineStatus(lPrevOrderLineId, (int)RFIDStatus.Validate);

                    //Update the Order Status once all lines have been closed
                    if(bFlagToSyncWithHost)
                    {
                        if(AllChildrenValidated(lPrevOrderId))
                            UpdateOrderStatus(lPrevOrderId, (int)RFIDStatus.Validate);
                    }
                    else if (AllLinesClosed(lPrevOrderId))
                        UpdateOrderStatus(lPrevOrderId, (int)RFIDStatus.Close);
                }
            }
        }
        /// <summary>
        /// Returns [0] SyncWithHost and [1] CommissionEaches. Both stay false when the order is not
        /// found or the result is null.
        /// </summary>
        private bool[] GetOrderFlags(Int64 i_lOrderId)
        {
            bool[] bFlags = new bool[2];
            ListRequest oListReq = new ListRequest();
            //Read the flags from RFIDOrderHeader based on the order Id
            oListReq.m_sSelection = "RFIDOrderHeaderTO.SyncWithHost, RFIDOrderHeaderTO.CommissionEaches";
            oListReq.m_sFilterXml = "<c><n>RFIDOrderHeaderTO.Id</n><op>eq</op><v>" + i_lOrderId + "</v></c>";
            RDBMSPersistence Persistence = new RDBMSPersistence();
            System.Data.DataSet ds = Persistence.GetList(oListReq);
            //Set the flags and return
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                bFlags[0] = Convert.ToBoolean(Convert.ToInt32(ds.Tables[0].Rows[0][
                    "SYNCWITHHOST"]));
                bFlags[1] = Convert.ToBoolean(Convert.ToInt32(ds.Tables[0].Rows[0][
                    "COMMISSIONEACHES"]));
            }
            return bFlags;

        }
        /// <summary>
        /// Finds out whether all containers of an order have reached the "Closed" status
        /// </summary>
        /// <param name="i_lOrderId"></param>
        /// <returns></returns>
        private bool AllChildrenValidated(Int64 i_lOrderId)
        {
            ListRequest oListReq = new ListRequest();
            //Read just one record based on the order Id
            oListReq.m_sSelection = "ContainerDetailTO.Id";
            oListReq.m_sPageCount = "1";
            // Only the presence of any container below Close matters, so a single row is enough to
            // decide.
            oListReq.m_sFilterXml = "<l><op>and</op><c><n>ContainerDetailTO.OrderID</n><op>eq</op><v>" + 
                i_lOrderId + "</v></c><c><n>ContainerDetailTO.Status</n><op>lt</op><v>" + 
                ((int)(RFIDStatus.Close)).ToString() + "</v></c></l>";
            RDBMSPersistence Persistence = new RDBMSPersistence();
            System.Data.DataSet ds = Persistence.GetList(oListReq);
            //Check the result and return
            if (ds != null)
            {
                // An order with no containers, or a null result, counts as validated and returns
                // true.
                if (ds.Tables[0].Rows.Count > 0)
                    //Not all containers have been validated
                    return false;
                else
                    return true;
            }
            else return true; // No result returned, the order is treated as validated
        }
        #endregion Public Method Implementations

    } 
}
