/*
 * Sends an order's packed containers to a backend web service in pages and marks the ones the
 * service accepts. Sync first loads the backend instance name and parameters with GetBackendDtls.
 * It then repeatedly calls GetSyncContDtls, which reads up to the configured page size of
 * top-level containers with an Id above a cursor and flattens each one, with its descendants, into
 * web-service Containers. Each page goes to processContainerDetail, and GetSyncedContainers parses
 * the returned XML into the Ids reported successful, which are set to SENT_TO_BACKEND. The cursor
 * passed by ref between Sync and GetSyncContDtls drives the loop and ends it when no containers
 * remain above it.
 */
using System;
using PeltaZo.SyncBackWebService;
using System.Collections;
using System.Xml;
using System.Data;
using System.Text;
using System.Web;

using com.solralio.scm.rfid.common;
using com.solralio.scm.rfid.to;



namespace PeltaZo
{
    public class SyncBack
    {
        /// <summary>
        /// One DataAccess is shared by all methods of an instance.
        /// </summary>
        private DataAccess m_oDataController = null;
        /// <summary>
        /// Set on every web-service proxy that Sync creates, replacing the address the proxy starts
        /// with.
        /// </summary>
        private string m_sSyncBackWebServiceUrl = null;
        /// <summary>
        /// Used as the page size of each container query, so it bounds how many top-level
        /// containers go into one web-service call; their children are added on top of that.
        /// </summary>
        private string m_sSyncBackCycleCount = null;

        public SyncBack(string i_sSyncBackWebServiceUrl, string i_sSyncBackCycleCount)
        {
            try
            {

                m_oDataController = new DataAccess();
                m_sSyncBackWebServiceUrl = i_sSyncBackWebServiceUrl;
                m_sSyncBackCycleCount = i_sSyncBackCycleCount;

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a label key: "lblBckndInstPrblm" when the backend instance or its parameters are
        /// not found, "lblNoCntnrAvlblToSync" when no page ever had containers,
        /// "lblSyncBkNotSuccesful" when fewer entries were confirmed than sent, and
        /// "lblOperationSuccess" otherwise. GetSyncContDtls only fetches when i_lOrderLineId is -1,
        /// so a call for a single line returns "lblNoCntnrAvlblToSync".
        /// </summary>
        public string Sync(long i_lOrderId, long i_lOrderLineId, long i_lBackendInstId)
        {
            bool isDataSet = false;
            int iCountToSync = 0;
            int iCountSynced = 0;
            Hashtable hashSynchd = null;
            ArrayList aBkndDetails = null;
            SyncBackWebService.Containers[] SyncContainersArr = null;
            // Paging cursor: it starts at -1 so the first query takes every Id above -1, and
            // GetSyncContDtls raises it to the last Id of each page.
            long lMaxContainerId = -1;

            try
            {
                //get other attribs
                aBkndDetails = GetBackendDtls(i_lBackendInstId);

                // GetBackendDtls yields exactly three entries (instance, parameter names,
                // parameter values) or null; anything else means the instance cannot be used.
                if (aBkndDetails != null && aBkndDetails.Count == 3)
                {
                    while (true)
                    {
                        //get container record
                        long lPrevMaxContainerId = lMaxContainerId;
                        SyncContainersArr = GetSyncContDtls(i_lOrderId, i_lOrderLineId, -1, ref lMaxContainerId);

                        if (SyncContainersArr != null && SyncContainersArr.Length > 0)
                        {
                            //process this syncback request
                            isDataSet = true;
                        }
                        else if (lMaxContainerId != lPrevMaxContainerId)
                            continue; //none of this cycle's containers is on a validated line: take the next cycle
                        else
                        {
                            // Reached only when the cursor did not move, meaning no qualifying
                            // containers remained above it.
                            if (!isDataSet)
                                return "lblNoCntnrAvlblToSync";

                            // iCountToSync counts every parent and child entry sent, while
                            // iCountSynced counts only the distinct Ids the service marked true,
                            // so any unconfirmed entry leads to this result.
                            if (iCountToSync > iCountSynced)
                                return "lblSyncBkNotSuccesful";

                            return "lblOperationSuccess";
                        }




                        iCountToSync += SyncContainersArr.Length;

                        //call syncback
                        RFIDWebServicesService oSyncBackWebService = new RFIDWebServicesService();
                        oSyncBackWebService.Url = m_sSyncBackWebServiceUrl;

                        // The instance name and the two parallel arrays are passed in the order
                        // GetBackendDtls built them.
                        string sStatus = oSyncBackWebService.processContainerDetail(
                                                            SyncContainersArr,
                                                            aBkndDetails[0].ToString(),
                                                            (string[])aBkndDetails[1],
                                                            (string[])aBkndDetails[2]);
                        // Only results whose Status element is exactly "true" end up in the table,
                        // keyed by RFIDContainerId.
                        hashSynchd = GetSyncedContainers(sStatus);

                        //give feedback on successfully synced
                        //update containers table accordingly
                        if (hashSynchd.Count > 0)
                        {
                            //Update Container Status
                            m_oDataController.UpdateContainerStatus(hashSynchd, (int)RFIDConstants.RFIDContainerStatus.SENT_TO_BACKEND);
                            iCountSynced += hashSynchd.Count;
                        }

                    }
                }

                // Reached only when backend details were not found; the loop itself exits only by
                // return or by an exception.
                return "lblBckndInstPrblm";


            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds one page of web-service entries for an order, listing each qualifying top-level
        /// container followed by its descendants. i_lOrderLineId and i_lContainerId must both be -1
        /// and i_lOrderId must not be, otherwise null is returned with the cursor untouched. On a
        /// non-empty page lMaxContainerId is set to the page's last Id even if null is then
        /// returned, which Sync uses to step past pages with no usable rows.
        /// </summary>
        public SyncBackWebService.Containers[] GetSyncContDtls(long i_lOrderId, long i_lOrderLineId, long i_lContainerId, ref long lMaxContainerId)
        {
            DataSet dsRFIDOrderHeaderTO = null;
            DataSet dsContainerDetailTO = null;
            DataSet dsRFIDOrderLineTO = null;
            DataSet dsContainerDetail = null;
            SyncBackWebService.Containers syncContnrOb = null;
            SyncBackWebService.Containers[] aSyncContnrOb = null;

            ListRequest oListRequest = new ListRequest();

            try
            {
                // The header is queried before the parameter check, so this query runs even when
                // the method then returns null.
                oListRequest.m_sSelection = "RFIDOrderHeaderTO.*";
                oListRequest.m_sFilterXml = "<c><n>RFIDOrderHeaderTO.Id</n><op>eq</op><v>" + i_lOrderId + "</v></c>";
                dsRFIDOrderHeaderTO = m_oDataController.GetData(oListRequest);

                if (i_lOrderId != -1 && i_lOrderLineId == -1 && i_lContainerId == -1)
                {
                    oListRequest.m_sSelection = "RFIDOrderLineTO.Id,RFIDOrderLineTO.OrderLineNumber,RFIDOrderLineTO.Quantity,RFIDOrderLineTO.ProductId,RFIDOrderLineTO.ProductName,ProductTO.ProductCode";
                    // Only VALIDATED lines are loaded. Containers on other lines are still fetched
                    // below, but they never become entries.
                    oListRequest.m_sFilterXml = "<l><op>and</op><c><n>RFIDOrderLineTO.OrderID</n><op>eq</op><v>" + i_lOrderId + "</v></c><c><n>RFIDOrderLineTO.LineStatus</n><op>eq</op><v>" + (int)RFIDConstants.RFIDOrderLineStatus.VALIDATED + "</v></c></l>";
                    dsRFIDOrderLineTO = m_oDataController.GetData(oListRequest);

                    oListRequest.m_sSelection = "ContainerDetailTO.*";

                    // The page holds containers of the order that are PACKED, top-level (ParentId
                    // -1) and above the cursor. The Id-above-cursor condition together with the
                    // ascending order lets repeated calls walk the whole set without repeats.
                    oListRequest.m_sFilterXml = "<l><op>and</op><c><n>ContainerDetailTO.OrderID</n><op>eq</op><v>" + i_lOrderId.ToString() +
                                                            "</v></c><c><n>ContainerDetailTO.Status</n><op>eq</op><v>" + (int)RFIDConstants.RFIDContainerStatus.PACKED +
                                                            "</v></c><c><n>ContainerDetailTO.ParentId</n><op>eq</op><v>" + -1 +
                                                            "</v></c><c><n>ContainerDetailTO.Id</n><op>gt</op><v>" + lMaxContainerId + "</v></c></l>";

                    oListRequest.m_sPageCount = m_sSyncBackCycleCount;
                    oListRequest.m_sOrderBy = "ContainerDetailTO.Id asc";

                    dsContainerDetailTO = m_oDataController.GetData(oListRequest);

                    // Cleared so the reused request object carries no page size into any later
                    // use.
                    oListRequest.m_sPageCount = null;
                }
                else
                    return null;


                if (dsContainerDetailTO == null || dsContainerDetailTO.Tables[0].Rows.Count == 0)
                    return null;


                //get highest RFID container ID to be used for next iteration, while fetching records
                lMaxContainerId = Convert.ToInt64(dsContainerDetailTO.Tables[0].Rows[dsContainerDetailTO.Tables[0].Rows.Count - 1]["Id"]);

                //get basic header details
                string sOrderNumber = null;
                // Both the order number and the segment id stay null when the header row is not
                // found, and entries are still built with those nulls.
                if (dsRFIDOrderHeaderTO != null && dsRFIDOrderHeaderTO.Tables[0].Rows.Count > 0)
                    sOrderNumber = dsRFIDOrderHeaderTO.Tables[0].Rows[0]["OrderNumber"].ToString();

                string sSegmentId = null;
                if (dsRFIDOrderHeaderTO != null && dsRFIDOrderHeaderTO.Tables[0].Rows.Count > 0)
                    sSegmentId = dsRFIDOrderHeaderTO.Tables[0].Rows[0]["SegmentId"].ToString();

                oListRequest.m_sSelection = "ContainerDetailTO.ContainerId";
                string sParent = "";

                DataRow[] drNonOrderSpecificRows = null;

                ArrayList aSyncContnrOb_List = new ArrayList();

                //Non order specific containers


                drNonOrderSpecificRows = dsContainerDetailTO.Tables[0].Select("OrderLineId=-1");
                // Top-level containers not tied to a line (OrderLineId -1) are listed first, ahead
                // of all line containers, whatever their Ids.
                if (drNonOrderSpecificRows.Length > 0)
                {
                    for (int l = 0; l < drNonOrderSpecificRows.Length; l++)
                    {
                        //fill 1st level for each container
                        syncContnrOb = new SyncBackWebService.Containers();
                        // parentFlag true marks a top-level entry; its children follow it directly
                        // in the list with parentFlag false.
                        syncContnrOb.parentFlag = true;
                        syncContnrOb.orderNumber = sOrderNumber;
                        syncContnrOb.parentID = drNonOrderSpecificRows[l]["ContainerId"].ToString();
                        syncContnrOb.uom = Convert.ToInt32(drNonOrderSpecificRows[l]["ContainerType"]);
                        syncContnrOb.quantity = Convert.ToDouble(drNonOrderSpecificRows[l]["Quantity"]);
                        syncContnrOb.EPCContainerID = Convert.ToString(drNonOrderSpecificRows[l]["HumanReadableTag"]);
                        syncContnrOb.syncID = Convert.ToString(drNonOrderSpecificRows[l]["SyncKey"]);
                        syncContnrOb.containerID = drNonOrderSpecificRows[l]["ContainerId"].ToString();
                        syncContnrOb.RFIDContainerID = Convert.ToInt64(drNonOrderSpecificRows[l]["Id"]);
                        syncContnrOb.segmentId = sSegmentId;

                        aSyncContnrOb_List.Add(syncContnrOb);
                        

                        //Fill Children
                        StringBuilder sb = new StringBuilder();
                        sParent = drNonOrderSpecificRows[l]["Id"].ToString();


                        // For a pallet the query takes two levels, the pallet's children and their
                        // children, sorted by ContainerType. For any other container it takes only
                        // the direct children, in no stated order. The inner join keeps only rows
                        // whose parent row exists.
                        if (Convert.ToInt32(drNonOrderSpecificRows[l]["ContainerType"]) == (int)RFIDConstants.RFIDContainerType.PALLET)
                        {
                            sb.Append("SELECT a.*,b.SyncKey as parentSyncKey FROM CONTAINERDETAIL a inner join containerdetail b on a.parentid = b.id WHERE a.PARENTID = ");
                            sb.Append(sParent);
                            sb.Append(" OR a.PARENTID IN (SELECT ID FROM CONTAINERDETAIL WHERE PARENTID = ");
                            sb.Append(sParent);
                            sb.Append(")");
                            sb.Append(" ORDER BY a.CONTAINERTYPE");
                        }
                        else
                        {
                            sb.Append("SELECT a.*,b.SyncKey as parentSyncKey FROM CONTAINERDETAIL a inner join containerdetail b on a.parentid = b.id WHERE a.PARENTID = ");
                            sb.Append(sParent);
                        }

                        // Get the Container Details for children
                        dsContainerDetail = m_oDataController.GetDataBySQL(sb.ToString());
                        // When GetDataBySQL returns null, the container is listed without
                        // children.
                        if (dsContainerDetail != null)
                        {
                            for (int i = 0; i < dsContainerDetail.Tables[0].Rows.Count; i++)
                            {
                                syncContnrOb = new SyncBackWebService.Containers();
                                syncContnrOb.parentFlag = false;
                                syncContnrOb.orderNumber = sOrderNumber;
                                // Child entries put their own ContainerId into parentID,
                                // containerID and unitShipCse alike.
                                syncContnrOb.parentID = dsContainerDetail.Tables[0].Rows[i]["ContainerId"].ToString();
                                syncContnrOb.uom = Convert.ToInt32(dsContainerDetail.Tables[0].Rows[i]["ContainerType"]);
                                syncContnrOb.quantity = Convert.ToDouble(dsContainerDetail.Tables[0].Rows[i]["Quantity"]);
                                syncContnrOb.EPCContainerID = Convert.ToString(dsContainerDetail.Tables[0].Rows[i]["HumanReadableTag"]);
                                syncContnrOb.syncID = Convert.ToString(dsContainerDetail.Tables[0].Rows[i]["SyncKey"]);
                                syncContnrOb.containerID = dsContainerDetail.Tables[0].Rows[i]["ContainerId"].ToString();
                                syncContnrOb.RFIDContainerID = Convert.ToInt64(dsContainerDetail.Tables[0].Rows[i]["Id"]);
                                syncContnrOb.segmentId = sSegmentId;

                                // IF it's a case, this is setting a 
                                // tag for case position indicators for
                                // those that are mixed flow
                                syncContnrOb.unitShipCse = dsContainerDetail.Tables[0].Rows[i]["ContainerId"].ToString();

                                aSyncContnrOb_List.Add(syncContnrOb);
                            }//end for
                        }//end if
                    }//end for
                }//end if


                //order and order line specific containers
                for (int i = 0; i < dsRFIDOrderLineTO.Tables[0].Rows.Count; i++)
                {
                    string sOrderLineNumber = dsRFIDOrderLineTO.Tables[0].Rows[i]["OrderLineNumber"].ToString();
                    // A fractional line quantity is rounded to a whole number by Convert.ToInt64
                    // (halves to even) before it is stored as a double, so 12.5 becomes 12.
                    double iOrderLineQuantity = Convert.ToInt64(dsRFIDOrderLineTO.Tables[0].Rows[i]["Quantity"]);

                    //fill 1st level for each order line
                    drNonOrderSpecificRows = dsContainerDetailTO.Tables[0].Select("OrderLineId=" + Convert.ToInt64(dsRFIDOrderLineTO.Tables[0].Rows[i]["Id"]));

                    // Only the page's top-level containers whose OrderLineId matches this
                    // validated line are taken; drNonOrderSpecificRows is reused here to hold
                    // these line rows.
                    for (int l = 0; l < drNonOrderSpecificRows.Length; l++)
                    {
                        syncContnrOb = new SyncBackWebService.Containers();
                        syncContnrOb.parentFlag = true;
                        syncContnrOb.orderNumber = sOrderNumber;
                        syncContnrOb.orderLineNumber = sOrderLineNumber;
                        syncContnrOb.parentID = drNonOrderSpecificRows[l]["ContainerId"].ToString();
                        syncContnrOb.uom = Convert.ToInt32(drNonOrderSpecificRows[l]["ContainerType"]);
                        syncContnrOb.quantity = Convert.ToDouble(drNonOrderSpecificRows[l]["Quantity"]);
                        syncContnrOb.orderLineQuantity = iOrderLineQuantity;
                        syncContnrOb.EPCContainerID = Convert.ToString(drNonOrderSpecificRows[l]["HumanReadableTag"]);
                        syncContnrOb.syncID = Convert.ToString(drNonOrderSpecificRows[l]["SyncKey"]);
                        // productId comes from the ProductCode selected from ProductTO in the line
                        // query, not from the line's ProductId column.
                        syncContnrOb.productId = dsRFIDOrderLineTO.Tables[0].Rows[i]["ProductCode"].ToString();
                        syncContnrOb.unitShipCse = drNonOrderSpecificRows[l]["ContainerId"].ToString();
                        syncContnrOb.RFIDContainerID = Convert.ToInt64(drNonOrderSpecificRows[l]["Id"]);
                        syncContnrOb.segmentId = sSegmentId;

                        aSyncContnrOb_List.Add(syncContnrOb);



                        //Fill Children
                        StringBuilder sb = new StringBuilder();
                        sParent = drNonOrderSpecificRows[l]["Id"].ToString();


                        if (Convert.ToInt32(drNonOrderSpecificRows[l]["ContainerType"]) == (int)RFIDConstants.RFIDContainerType.PALLET)
                        {
                            sb.Append("SELECT a.*,b.SyncKey as parentSyncKey FROM CONTAINERDETAIL a inner join containerdetail b on a.parentid = b.id WHERE a.PARENTID = ");
                            sb.Append(sParent);
                            sb.Append(" OR a.PARENTID IN (SELECT ID FROM CONTAINERDETAIL WHERE PARENTID = ");
                            sb.Append(sParent);
                            sb.Append(")");
                            sb.Append(" ORDER BY a.CONTAINERTYPE");
                        }
                        else
                        {
                            sb.Append("SELECT a.*,b.SyncKey as parentSyncKey FROM CONTAINERDETAIL a inner join containerdetail b on a.parentid = b.id WHERE a.PARENTID = ");
                            sb.Append(sParent);
                        }

                        // Get the Container Details for children
                        dsContainerDetail = m_oDataController.GetDataBySQL(sb.ToString());
                        if (dsContainerDetail != null)
                        {
                            for (int x = 0; x < dsContainerDetail.Tables[0].Rows.Count; x++)
                            {
                                syncContnrOb = new SyncBackWebService.Containers();
                                syncContnrOb.parentFlag = false;
                                syncContnrOb.orderNumber = sOrderNumber;
                                syncContnrOb.orderLineNumber = sOrderLineNumber;
                                syncContnrOb.parentID = dsContainerDetail.Tables[0].Rows[x]["ContainerId"].ToString();
                                syncContnrOb.uom = Convert.ToInt32(dsContainerDetail.Tables[0].Rows[x]["ContainerType"]);
                                syncContnrOb.quantity = Convert.ToDouble(dsContainerDetail.Tables[0].Rows[x]["Quantity"]);
                                syncContnrOb.EPCContainerID = Convert.ToString(dsContainerDetail.Tables[0].Rows[x]["HumanReadableTag"]);
                                syncContnrOb.syncID = Convert.ToString(dsContainerDetail.Tables[0].Rows[x]["SyncKey"]);
                                // Unlike the children of non-line containers, containerID here is
                                // the top-level container's ContainerId, while parentID and
                                // unitShipCse carry the child's own.
                                syncContnrOb.containerID = drNonOrderSpecificRows[l]["ContainerId"].ToString();
                                syncContnrOb.orderLineQuantity = iOrderLineQuantity;
                                syncContnrOb.RFIDContainerID = Convert.ToInt64(dsContainerDetail.Tables[0].Rows[x]["Id"]);
                                syncContnrOb.segmentId = sSegmentId;
                                syncContnrOb.orderLineNumber = sOrderLineNumber;
                                syncContnrOb.unitShipCse = dsContainerDetail.Tables[0].Rows[x]["ContainerId"].ToString();
                                syncContnrOb.productId = dsRFIDOrderLineTO.Tables[0].Rows[i]["ProductCode"].ToString();

                                aSyncContnrOb_List.Add(syncContnrOb);
                            }//end for
                        }//end if
                    }//end for
                }//end for

                // The ArrayList is copied into a typed array for the proxy call. A page whose rows
                // all belong to non-validated lines gives an empty list and null, with the cursor
                // already advanced.
                if (aSyncContnrOb_List.Count > 0)
                {
                    aSyncContnrOb = new SyncBackWebService.Containers[aSyncContnrOb_List.Count];
                    int n = 0;
                    foreach (SyncBackWebService.Containers sc in aSyncContnrOb_List)
                        aSyncContnrOb[n++] = sc;
                    return aSyncContnrOb;
                }

                return null;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns [instance value, parameter names, parameter values] for the backend instance, or
        /// null when the instance row or its parameters are not found. Sync relies on this order
        /// and on the count of three.
        /// </summary>
        public ArrayList GetBackendDtls(long i_lBackendInstId)
        {
            try
            {
                ArrayList aReturn = new ArrayList();
                DataSet dsBackendInstance = null;
                string[] aParamNames = null;
                string[] aParamValues = null;

                ListRequest oListRequest = new ListRequest();

                //get bkend inst name
                oListRequest.m_sSelection = "BackendInstanceTO.Instance";
                oListRequest.m_sFilterXml = "<c><n>BackendInstanceTO.Id</n><op>eq</op><v>" + i_lBackendInstId + "</v></c>";
                dsBackendInstance = m_oDataController.GetData(oListRequest);
                // Without an instance row, no parameters are looked up.
                if (dsBackendInstance.Tables[0].Rows.Count == 0)
                    return null;
                // Stored as the raw column value; Sync calls ToString on it.
                aReturn.Add(dsBackendInstance.Tables[0].Rows[0]["Instance"]);


                //get param name and vlaue
                oListRequest.m_sSelection = "BackendInstanceTO.Id,BackendInstanceTO.ParamName,BackendInstParamTO.ParamValue";
                dsBackendInstance = null;
                // The filter from the instance query is still set on the reused request, so this
                // query is limited to the same instance Id.
                dsBackendInstance = m_oDataController.GetData(oListRequest);
                if (dsBackendInstance != null && dsBackendInstance.Tables[0].Rows.Count > 0)
                {
                    // Names and values are parallel arrays: index i of each comes from the same
                    // row.
                    aParamNames = new string[dsBackendInstance.Tables[0].Rows.Count];
                    aParamValues = new string[dsBackendInstance.Tables[0].Rows.Count];
                    for (int i = 0; i < dsBackendInstance.Tables[0].Rows.Count; i++)
                    {
                        aParamNames[i] = dsBackendInstance.Tables[0].Rows[i]["ParamName"].ToString();
                        aParamValues[i] = dsBackendInstance.Tables[0].Rows[i]["ParamValue"].ToString();
                    }
                }

                // An instance with no parameter rows is treated as not found, and null is
                // returned.
                if (aParamNames != null)
                {
                    aReturn.Add(aParamNames);
                    aReturn.Add(aParamValues);
                    return aReturn;
                }

                return null;

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Parses the service's status XML, where each child of the root is one result whose child
        /// elements are read by name. A result whose Status is exactly "true" is added with its
        /// RFIDContainerId as key and a two-slot array of SyncID and CaseID as value. Slots stay
        /// null when those elements are absent or blank, and Error or unknown elements are ignored.
        /// A second successful result with an Id already in the table makes Hashtable.Add throw.
        /// </summary>
        private Hashtable GetSyncedContainers(string i_sStatusXml)
        {
            XmlElement oRootElement = null;
            XmlNodeList oRowNodeList = null;

            int iRowCount = 0;
            int iElementCount = 0;

            Hashtable hashSyncedUp = new Hashtable();

            long lContainerId = 0;
            XmlDocument oDOM = new XmlDocument();
            // With no resolver, LoadXml does not fetch external resources referenced by the status
            // XML.
            oDOM.XmlResolver = null;
            bool status = false;


            try
            {
                // An empty or malformed string makes LoadXml throw an XmlException, which
                // propagates to Sync.
                oDOM.LoadXml(i_sStatusXml);

                // get a node list of the doc root
                oRootElement = oDOM.DocumentElement;
                oRowNodeList = oRootElement.ChildNodes;

                if (oRowNodeList.Count > 0)
                {
                    XmlNodeList oElementNodeList = null;
                    while (oRowNodeList.Count > iRowCount)
                    {
                        oElementNodeList = oRowNodeList.Item(iRowCount).ChildNodes;
                        iElementCount = 0;
                        status = false;
                        // A new array per result, so each table value holds only that result's
                        // SyncID and CaseID.
                        string[] acaseid = new string[2];
                        if (oElementNodeList.Count > 0)
                        {
                            while (oElementNodeList.Count > iElementCount)
                            {
                                switch (oElementNodeList.Item(iElementCount).Name)
                                {
                                    case "RFIDContainerId":
                                        lContainerId = Convert.ToInt64(oElementNodeList.Item(iElementCount).InnerText);
                                        break;
                                    case "Status":
                                        // The comparison is exact and case-sensitive, so "True" or
                                        // " true" counts as failure.
                                        if (oElementNodeList.Item(iElementCount).InnerText.Equals("true"))
                                            status = true;
                                        break;
                                    case "Error":
                                        break;
                                    case "SyncID":
                                        if (oElementNodeList.Item(iElementCount).InnerText.Trim().Length != 0)
                                            acaseid[0] = oElementNodeList.Item(iElementCount).InnerText;
                                        break;
                                    case "CaseID":
                                        if (oElementNodeList.Item(iElementCount).InnerText.Trim().Length != 0)
                                            acaseid[1] = oElementNodeList.Item(iElementCount).InnerText;
                                        break;
                                }
                                iElementCount++;
                            }
                        }

                        if (status)
                        {
                            hashSyncedUp.Add(lContainerId, acaseid);
                        }
                        iRowCount++;
                    }
                }

                return hashSyncedUp;
            }
            catch
            {
                throw;
            }
        }
    }
}
