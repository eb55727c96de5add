/*
 * Commissions RFID tags for a whole order, one order line or a single container. Encode first runs
 * CheckQuantities, which checks container quantities against the order lines and reports whether
 * the order allows eaches. EncodeContainer then checks that child containers share one product
 * (SGTIN) or one company (SSCC), runs one aggregate count query, and walks its rows one order line
 * at a time. Serial numbers start from DataAccess.AutoIncrementProduct or AutoIncrementCompany and
 * advance through the pallet, case and each batches in that order. A static flag read once from
 * the registry chooses between local Encode objects with a container update, and a web service
 * request built in EncodeTag.
 */
using System;
using System.Text;
using com.solralio.scm;
using com.solralio.scm.rfid;
using com.solralio.scm.rfid.common;
using com.solralio.scm.rfid.to;
using System.Resources;
using System.Data;
using System.Web.Services;
using PeltaZo.CommissioningWebService;
using DORVODOREncode;
using Microsoft.Win32;


namespace PeltaZo
{
    /// <summary>
    /// Every public result is a string: empty on success, otherwise a resource label key such as
    /// lblSGTINNotPossible, or the error text returned by DataAccess.
    /// </summary>
    public class Commission
    {
        /// <summary>
        /// Runs once, before the class is first used, and fixes the registry flag for the process.
        /// The flag is -1 when the subkey under HKEY_LOCAL_MACHINE can't be opened, otherwise its
        /// installed value as an int.
        /// </summary>
        static Commission()
        {
            // Default for a missing subkey. EncodeContainer tests only for 1, so -1 and 0 both
            // send requests through the web service in EncodeTag.
            iGlobeRangerExists = -1;
            Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey registryKeyGlobeRanger = localMachine.OpenSubKey(@"SOFTWARE\DORVODOR Global\DORVODOR RFID 2.0\InstalledComponents\GlobeRanger\");
            if (registryKeyGlobeRanger != null)
            {
                // GetValue returns null for a missing value, and Convert.ToInt32(null) yields 0. A
                // non-numeric value throws, and a throw in a static constructor leaves the type
                // unusable.
                iGlobeRangerExists = Convert.ToInt32(registryKeyGlobeRanger.GetValue("installed"));
                registryKeyGlobeRanger.Close();
            }
        }
        /// <summary>
        /// Static and public, so all instances share one value. EncodeContainer reads it on every
        /// call.
        /// </summary>
        public static int iGlobeRangerExists;
        /// <summary>
        /// Assigned to the Url of the encoding web service proxy in EncodeTag.
        /// </summary>
        string m_sEncodingWebServiceUrl = null;
        /// <summary>
        /// Passed unchanged as the second argument of InvokeEPCEncodingRequestEventAdapter.
        /// </summary>
        string m_sCommissioningService = null;
        /// <summary>
        /// Single data gateway for this instance: raw SQL through GetDataBySQL, the database type,
        /// serial numbering and status updates.
        /// </summary>
        private DataAccess m_oDataController = null;
        /// <summary>
        /// Initializes the instance of RFID Business object
        /// </summary>

        public Commission(string i_sEncodingWebServiceUrl, string i_sCommissioningService)
        {
            m_oDataController = new DataAccess();
            m_sEncodingWebServiceUrl = i_sEncodingWebServiceUrl;
            m_sCommissioningService = i_sCommissioningService;
        }

        /// <summary>
        /// Validates an order before encoding and, through the ref flag, reports whether the order
        /// header allows commissioning eaches. Returns an empty string when the query returns a row
        /// and lblQuantityNotProper when it returns none. Returns lblCannotCommissionEaches when
        /// the data set is null, or when a given container is a non-parent each on an order that
        /// doesn't allow eaches. Pass -1 for the line or container to leave that filter out.
        /// </summary>
        private string CheckQuantities(long i_lOrderId, long i_lOrderLineId, long i_lContainerid, ref bool i_bCanCommissionEaches)
        {
            string strOrderLine = "";
            string strColumns = "";
            string strTables = "";
            string strConditions = "";

            // This restricts only the inner count of over-filled lines; the header row itself is
            // still picked by order id alone.
            if (i_lOrderLineId != -1)
                strOrderLine = " and RFIDOrderline.Id = " + i_lOrderLineId ;

            // With a container, its ContainerDetail row is cross joined to the header so
            // ContainerType and IsParent come back in the same row. If that Id has no row, nothing
            // is returned and the method reports lblQuantityNotProper.
            if (i_lContainerid != -1)
            {
                strColumns = "RFIDOrderHeader.CommissionEaches,ContainerDetail.ContainerType,ContainerDetail.IsParent" ;
                strTables = " RFIDOrderHeader,ContainerDetail ";
                strConditions = " RFIDOrderHeader.Id = " + i_lOrderId + " and ContainerDetail.Id = " + i_lContainerid ;
            }
            else
            {
                strColumns = "RFIDOrderHeader.CommissionEaches";
                strTables = " RFIDOrderHeader " ;
                strConditions = " RFIDOrderHeader.Id = " + i_lOrderId;
            }

            System.Text.StringBuilder sbQuery = new System.Text.StringBuilder();
            sbQuery.Append("select " + strColumns + " from " + strTables + "where " + strConditions);
            // The row comes back only if no order line is over-filled, meaning its Quantity is
            // below the summed Quantity of its containers. A container counts when it is top level
            // (ParentId -1) or its parent is an order-level container (OrderLineId -1) of the same
            // order. Example: Quantity 10, a top-level case of 6 and a case of 5 under an
            // order-level pallet sum to 11. Since 10 < 11 the count is 1, so lblQuantityNotProper
            // is returned. A line with no containers gives a null sum and is not counted.
            sbQuery.Append(" and (");
            sbQuery.Append("\t (select count(*) from RFIDOrderLine where");
            sbQuery.Append("\tRFIDOrderLine.OrderId = " + i_lOrderId + strOrderLine + " and RFIDOrderLine.Quantity < (");
            sbQuery.Append("\t select sum(CD1.Quantity) from containerdetail CD1 where");
            sbQuery.Append("\t CD1.OrderId = RFIDOrderLine.OrderId and CD1.OrderLineId = RFIDOrderLine.Id and (CD1.ParentId = -1 or (");
            sbQuery.Append("\tCD1.ParentId <> -1 and exists (select Id ");
            sbQuery.Append(" from ContainerDetail CD2 ");
            sbQuery.Append(" where CD2.Id = CD1.ParentId ");
            sbQuery.Append(" and CD2.OrderId=" + i_lOrderId + " and CD2.OrderLineId = -1 ) ) )");
            sbQuery.Append(" ) ) = 0 ) ");

            DataSet dsOrder = null;
            // The result is checked for null below; a null is reported as
            // lblCannotCommissionEaches rather than as a quantity error.
            dsOrder = m_oDataController.GetDataBySQL(sbQuery.ToString());

            if (dsOrder != null)
            {
                if (dsOrder.Tables[0].Rows.Count > 0)
                {
                    // Only the value 1 enables eaches; a DBNull CommissionEaches makes
                    // Convert.ToInt32 throw.
                    if (Convert.ToInt32(dsOrder.Tables[0].Rows[0]["CommissionEaches"]) != 1)
                        i_bCanCommissionEaches = false;
                    else
                        i_bCanCommissionEaches = true;

                    // The eaches rule applies only to a single named container of the each type
                    // that isn't itself a parent. A DBNull IsParent counts as not a parent.
                    if ((i_lContainerid != -1) && (Convert.ToInt32(dsOrder.Tables[0].Rows[0]["ContainerType"]) == ContainerType.Each))
                        if (dsOrder.Tables[0].Rows[0]["IsParent"] == System.DBNull.Value || Convert.ToInt32(dsOrder.Tables[0].Rows[0]["IsParent"]) == 0)
                            if (!i_bCanCommissionEaches)
                                return "lblCannotCommissionEaches";
                }
                else
                    return "lblQuantityNotProper";

                // An empty string tells Encode that the checks passed and that the ref flag has
                // been set.
                return "";
            }
            else
                return "lblCannotCommissionEaches";
            
        }

        /// <summary>
        /// Encodes An Order,OrderLine or A Particular Container
        /// </summary>
        /// <param name="i_lOrderID">OrderID</param>
        /// <param name="i_lLineID">OrderLineID</param>
        /// <param name="i_lContainerID">ContainerID</param>
        /// <param name="i_EncodeType">Type of Encoding</param>
        public string Encode(long i_lOrderID, long i_lLineID, long i_lContainerID, string i_EncodeType)
        {
            string strRetVal = "";
            // Stays false unless CheckQuantities finds CommissionEaches = 1. It then decides
            // whether each containers join the counts in EncodeContainer.
            bool bCanCommissionEaches = false;

            try
            {

                // Must run first: besides validating quantities, it fills bCanCommissionEaches,
                // which EncodeContainer needs.
                string strCheck = CheckQuantities(i_lOrderID, i_lLineID, i_lContainerID, ref bCanCommissionEaches);

                // Any non-empty label returns before EncodeContainer, so no numbering call or tag
                // request is made.
                if (strCheck != "")
                    return strCheck;

                strRetVal = EncodeContainer(i_lOrderID, i_lLineID, i_lContainerID, i_EncodeType, bCanCommissionEaches);
                return strRetVal;

            }
            catch
            {
                // Rethrows with the original stack trace; nothing is translated or cleaned up
                // here.
                throw;
            }
        }

        /// <summary>
        /// Calls Encoding methods for necessary containers
        /// </summary>
        /// <param name="i_lOrderID">OrderId</param>
        /// <param name="i_lLineID">OrderLineId</param>
        /// <param name="i_lContainerID">ContainerId</param>
        /// <param name="i_sEncodeType">"SSCC or SGTIN"</param>
        private string EncodeContainer(long i_lOrderID, long i_lLineID, long i_lContainerID, string i_sEncodeType, bool bCommissionEaches)
        {
            string strSQL;                                  //SQl query string
            DataSet dtsEncode;                              //Encoding container
            DataSet dtsCompany;                     //For getting company 

            int lProdId = 0;                                //Product id
            int lCompanyId = 0;                             //Company id

            long lunitsUsed = 0;                            //Total Encode SSCC or Item Reference
            string strSerialRefPart2 = "";                  //Serial reference
            string strSerialReference = "";
            string sRequestId = "";                         //Request Id
            string sFilterValue = "";                       //Filter value
            string sItemRef = "";                           //Item reference
            string sItemRef96 = "";
            string sItemRef64 = "";

            string sEncodingRequest = "";                   //Encoding Request

            int lCompPrefixIndex = 0;                       //Company Prefix index
            string sCompanyPrefix = "";                     //Company Prefix


            string strRetVal = "";
            // Indicator digits from AutoIncrementProduct; GetFilterAndItemRef prepends the one
            // matching the container type to the item reference.
            int lPalletIndDigit = 0, lCaseIndDigit = 0, lEachIndDigit = 0;              //Indicator digits (0,1,9)
            // Per-line tag counts for types 5, 10 and 15, filled from the query rows with
            // DataTable.Compute and reset for each line.
            long lUnitsCases = 0, lUnitsPallets = 0, lUnitEaches = 0;                   //Count
            string sErrorMessages = "";
            int iUnitsUsed = 0;
            // Next SGTIN serial number. It starts at AutoIncrementProduct's o_value and grows by
            // each batch size.
            long lValue = 0;
            // True when this line is the first of a new product (SGTIN) or company (SSCC), which
            // is when a new serial range is requested.
            bool bValue = false;

            // Set for both SGTIN types. It selects product grouping with numeric serial
            // increments; false selects company grouping with padded string increments.
            bool bSameProductFlag = false;


            // Last product and company whose numbering was set up. Starting at 0 makes the first
            // row with any nonzero id trigger the setup.
            long lQueryProductId = 0;
            long lQueryCompanyId = 0;
            // Last order line processed, starting at -1; a row is handled only when its LID
            // differs from it.
            long lQueryOrderLineId = -1;
            // Result of the last numbering call. For later lines of the same product or company it
            // keeps its earlier value.
            bool bDoneEncoding = false;
            string strCaseSelect = "";
            string strParentSelect = "";
            string strSelectWhere = "";
            long lOrderLineId = 0;

            int iContainerType = 0;

            // Dialect pieces for the subquery that takes one child's ORDERLINEID to attach an
            // order-level container to an order line.
            string strFirstRowQuery = "";
            string strFetchRows = "";

            object oSum = null;

           
            try
            {
                // For a whole order or line, each matching order-level container must pass the
                // product or company check. That means containers that are pallets, or parents of
                // pallet type, that are still Created and have children.
                if (i_lContainerID == -1)
                {
                    System.Text.StringBuilder sbHierarchy = new System.Text.StringBuilder();

                    sbHierarchy.Append("SELECT CONT1.ID");
                    sbHierarchy.Append(" FROM CONTAINERDETAIL CONT1");
                    sbHierarchy.Append(" WHERE CONT1.ORDERID = " + i_lOrderID);
                    sbHierarchy.Append(" AND CONT1.ORDERLINEID = -1 ");
                    sbHierarchy.Append(" AND (CONT1.CONTAINERTYPE = " + ContainerType.Pallet);
                    sbHierarchy.Append(" OR (CONT1.ISPARENT = 1");
                    sbHierarchy.Append(" AND CONT1.PARENTTYPE = " + ContainerType.Pallet);
                    sbHierarchy.Append(" ))");
                    sbHierarchy.Append(" AND CONT1.STATUS = " + ContainerDetailStatus.Created);
                    sbHierarchy.Append(" AND CONT1.HASCHILDREN = 1");

                    if (i_lLineID != -1)
                    {
                        sbHierarchy.Append(" AND CONT1.ORDERLINEID = " + i_lLineID);
                    }

                    DataSet dsHierarchy = null;
                    dsHierarchy = m_oDataController.GetDataBySQL(sbHierarchy.ToString());

                    if (dsHierarchy != null)
                    {
                        long lContainerId = 0;
                        if (dsHierarchy.Tables[0].Rows.Count > 0)
                            for (int i = 0; i < dsHierarchy.Tables[0].Rows.Count; i++)
                            {

                                lContainerId = Convert.ToInt64(dsHierarchy.Tables[0].Rows[i]["ID"].ToString());

                                // SGTIN needs one product per container, so mixed products abort
                                // with lblSGTINNotPossible; every other type is checked for a
                                // single company instead. The first failing container ends the
                                // whole call.
                                if (i_sEncodeType.Equals("SGTIN64") || i_sEncodeType.Equals("SGTIN96"))
                                {
                                    if (!AllChildrenSameProduct(lContainerId))
                                        return "lblSGTINNotPossible";
                                }
                                else
                                {
                                    if (!AllChildrenSameCompany(lContainerId))
                                        return "lblSSCCNotPossible";
                                }
                            }
                    }
                }
                else
                {
                    // A named container is checked directly, whatever its status or order line.
                    if (i_sEncodeType.Equals("SGTIN64") || i_sEncodeType.Equals("SGTIN96"))
                    {
                        if (!AllChildrenSameProduct(i_lContainerID))
                            return "lblSGTINNotPossible";
                    }
                    else
                    {
                        if (!AllChildrenSameCompany(i_lContainerID))
                            return "lblSSCCNotPossible";
                    }
                }

                // Builds the filter shared by all four union parts of the count query. Each piece
                // starts with AND and ends in a space so the pieces concatenate.
                if (i_lLineID != -1)
                    strSelectWhere = "AND CONT1.ORDERLINEID =" + i_lLineID + " ";

                if (i_lContainerID != -1)
                    strSelectWhere = strSelectWhere + "AND CONT1.ID =" + i_lContainerID + " ";

                // A whole order or line picks up only Created containers. A named container is
                // also taken when Commissioned or Printed, so it can be encoded again.
                if (i_lContainerID == -1)
                {
                    strSelectWhere = strSelectWhere + "AND CONT1.STATUS = " + ContainerDetailStatus.Created + " ";
                }
                else
                {
                    strSelectWhere = strSelectWhere + "AND ((CONT1.STATUS = " + ContainerDetailStatus.Created + ") OR ";
                    strSelectWhere = strSelectWhere + "(CONT1.STATUS = " + ContainerDetailStatus.Commissioned + ") OR ";
                    strSelectWhere = strSelectWhere + "(CONT1.STATUS = " + ContainerDetailStatus.Printed + ")) ";
                }

                // Type 15 joins the counted types only when the order allows eaches; otherwise
                // those containers never reach the counts.
                if (bCommissionEaches)
                {
                    strCaseSelect = " OR CONT1.CONTAINERTYPE = 15 ";
                    strParentSelect = " OR CONT1.PARENTTYPE = 15 ";
                }


                // The first-row syntax differs by database: Oracle uses ROWNUM = 1, DB2 uses fetch
                // first 1 rows only, and any other type gets TOP 1, which SQL Server accepts.
                string sDBType = m_oDataController.GetDBType();
                if (sDBType.ToLower().Equals("oracle"))
                {
                    strFirstRowQuery = " ORDERLINEID ";
                    strFetchRows = " AND ROWNUM = 1 ";
                }
                else if (sDBType.ToLower().Equals("db2"))
                {
                    strFirstRowQuery = " ORDERLINEID ";
                    strFetchRows = " fetch first 1 rows only ";

                }
                else
                {
                    strFirstRowQuery = " TOP 1 ORDERLINEID ";
                    strFetchRows = "";
                }
                
                strSQL = "select SUM(C) CNT,X, CID, PID,LID from (" +
                                "(" +
                                    "\tselect count(*) C, CONT1.CONTAINERTYPE X,RFIDORDERLINE.COMPANYID CID,RFIDORDERLINE.PRODUCTID PID,RFIDORDERLINE.ID LID" +
                                    " from \tCONTAINERDETAIL CONT1,RFIDORDERLINE" +
                                    " where \tCONT1.ORDERID =  " + i_lOrderID +
                                    " AND RFIDORDERLINE.ORDERID = " + i_lOrderID +
                                    " AND CONT1.ORDERLINEID <> -1 " +
                                    " AND RFIDORDERLINE.ID = CONT1.ORDERLINEID " +
                                    strSelectWhere +
                                    "AND (CONT1.CONTAINERTYPE = 5 OR CONT1.CONTAINERTYPE = 10 " + strCaseSelect +
                                    " ) group by CONT1.CONTAINERTYPE,RFIDORDERLINE.ID,RFIDORDERLINE.COMPANYID,RFIDORDERLINE.PRODUCTID" +
                                ") union all (" +
                                    "\tselect count(*) C, CONT1.PARENTTYPE x,RFIDORDERLINE.COMPANYID CID,RFIDORDERLINE.PRODUCTID PID,RFIDORDERLINE.ID LID" +
                                    " from \tCONTAINERDETAIL CONT1,RFIDORDERLINE" +
                                    " where \tCONT1.ORDERID =  " + i_lOrderID +
                                    " AND RFIDORDERLINE.ORDERID =  " + i_lOrderID +
                                    " AND CONT1.ORDERLINEID <> -1 " +
                                    " AND RFIDORDERLINE.ID = CONT1.ORDERLINEID " +
                                    strSelectWhere +
                                    "AND CONT1.ISPARENT = 1 " +
                                    " AND (CONT1.PARENTTYPE = 5 OR CONT1.PARENTTYPE = 10 " + strParentSelect +
                                    " ) group by CONT1.PARENTTYPE,RFIDORDERLINE.ID,RFIDORDERLINE.COMPANYID,RFIDORDERLINE.PRODUCTID" +
                                ") union all (" +
                                    "\tselect count(*) C, CONT1.CONTAINERTYPE X,RFIDORDERLINE.COMPANYID CID,RFIDORDERLINE.PRODUCTID PID,RFIDORDERLINE.ID LID" +
                                    " from \tCONTAINERDETAIL CONT1,RFIDORDERLINE" +
                                    " where \tCONT1.ORDERID =  " + i_lOrderID +
                                    " AND RFIDORDERLINE.ORDERID = " + i_lOrderID +
                                    " AND CONT1.ORDERLINEID = -1  " + strSelectWhere +
                                    "AND RFIDORDERLINE.ID = ( SELECT " + strFirstRowQuery + " FROM CONTAINERDETAIL CONT2 WHERE CONT2.PARENTID = CONT1.ID " + strFetchRows + " ) " +
                                    "AND (CONT1.CONTAINERTYPE = 5 OR CONT1.CONTAINERTYPE = 10 " + strCaseSelect +
                                    " ) group by CONT1.CONTAINERTYPE,RFIDORDERLINE.ID,RFIDORDERLINE.COMPANYID,RFIDORDERLINE.PRODUCTID" +
                                ") union all (" +
                                    "\tselect count(*) C, CONT1.PARENTTYPE X,RFIDORDERLINE.COMPANYID CID,RFIDORDERLINE.PRODUCTID PID, RFIDORDERLINE.ID LID" +
                                    " from \tCONTAINERDETAIL CONT1,RFIDORDERLINE" +
                                    " where \tCONT1.ORDERID =  " + i_lOrderID +
                                    " AND RFIDORDERLINE.ORDERID = " + i_lOrderID +
                                    " AND CONT1.ORDERLINEID = -1  " + strSelectWhere +
                                    "AND RFIDORDERLINE.ID = ( SELECT " + strFirstRowQuery + " FROM CONTAINERDETAIL CONT2 WHERE CONT2.PARENTID = CONT1.ID " + strFetchRows + " ) " +
                                    "AND CONT1.ISPARENT = 1 " +
                                    " AND (CONT1.PARENTTYPE = 5 OR CONT1.PARENTTYPE = 10 " + strParentSelect +
                                    " ) group by CONT1.PARENTTYPE,RFIDORDERLINE.ID ,RFIDORDERLINE.COMPANYID,RFIDORDERLINE.PRODUCTID" +
                                     ")) Y  " +
                                "GROUP BY CID,PID,X,LID ORDER BY CID,PID,LID";

                dtsEncode = m_oDataController.GetDataBySQL(strSQL);

                if (i_sEncodeType.Equals("SGTIN64") || i_sEncodeType.Equals("SGTIN96"))
                    bSameProductFlag = true;
                else
                    bSameProductFlag = false;

                if (dtsEncode != null)
                {
                    if (dtsEncode.Tables[0].Rows.Count > 0)
                    {
                        // Rows are walked in CID, PID, LID order. Only the first row of each order
                        // line does any work, and that line's other types are read from the whole
                        // table through Compute.
                        for (int i = 0; i < dtsEncode.Tables[0].Rows.Count; i++)
                        {
                            // CNT of this row only; it is replaced below by a product or company
                            // total when a new range is requested.
                            lunitsUsed = Convert.ToInt32(dtsEncode.Tables[0].Rows[i][0]);
                            lProdId = Convert.ToInt32(dtsEncode.Tables[0].Rows[i]["PID"]);
                            lCompanyId = Convert.ToInt32(dtsEncode.Tables[0].Rows[i]["CID"]);
                            iContainerType = Convert.ToInt32(dtsEncode.Tables[0].Rows[i]["X"]);
                            lOrderLineId = Convert.ToInt32(dtsEncode.Tables[0].Rows[i]["LID"]);

                            // A new order line starts here; every later row with the same LID is
                            // skipped.
                            if (lQueryOrderLineId != lOrderLineId)
                            {
                                bValue = false;
                                lQueryOrderLineId = lOrderLineId;

                                if (bSameProductFlag == true)
                                {
                                    if (lQueryProductId != lProdId)
                                    {
                                        bValue = true;
                                        lunitsUsed = Convert.ToInt64(dtsEncode.Tables[0].Compute("SUM(CNT)", "PID=" + lProdId));
                                        lQueryProductId = lProdId;
                                    }

                                    // Company prefix and index are loaded only when the company
                                    // changes, and are reused for the following lines of that
                                    // company.
                                    if (lQueryCompanyId != lCompanyId)
                                    {
                                        strSQL = "select COMPANYPREFIXINDEX,COMPANYPREFIX FROM COMPANY WHERE ID=" + lCompanyId;
                                        dtsCompany = m_oDataController.GetDataBySQL(strSQL);

                                        if (dtsCompany.Tables[0].Rows[0][0] != System.DBNull.Value)
                                            lCompPrefixIndex = Convert.ToInt32(dtsCompany.Tables[0].Rows[0][0]);
                                        else
                                        {
                                            // A missing prefix index is fatal only for SGTIN64,
                                            // whose request names the company by index; SGTIN96
                                            // carries on with 0.
                                            if (i_sEncodeType.Equals("SGTIN64"))
                                                return "lblNoCompPrefixIndex";
                                            else lCompPrefixIndex = 0;
                                        }

                                        // A missing prefix ends the call with lblNoCompPrefix for
                                        // both SGTIN types.
                                        if (dtsCompany.Tables[0].Rows[0][1] != System.DBNull.Value)
                                            sCompanyPrefix = Convert.ToString(dtsCompany.Tables[0].Rows[0][1]);
                                        else
                                            return "lblNoCompPrefix";

                                        lQueryCompanyId = lCompanyId;
                                    }

                                }
                                else if (lQueryCompanyId != lCompanyId)
                                {
                                    // SSCC numbering is per company, so the first line of a new
                                    // company requests a count covering all rows with that CID.
                                    bValue = true;
                                    lunitsUsed = Convert.ToInt64(dtsEncode.Tables[0].Compute("SUM(CNT)", "CID=" + lCompanyId));
                                    lQueryCompanyId = lCompanyId;
                                }

                                if ((i_sEncodeType == "SGTIN96") || (i_sEncodeType == "SGTIN64"))
                                {
                                    if (bValue == true)
                                    {
                                        // Called with the product total. Its o_value becomes the
                                        // first serial number, and its item references and
                                        // indicator digits feed GetFilterAndItemRef.
                                        ProductForCommision poEncoding = m_oDataController.AutoIncrementProduct(lProdId, sCompanyPrefix, lunitsUsed, i_sEncodeType, bCommissionEaches);

                                        bDoneEncoding = poEncoding.bRetValue;

                                        if (bDoneEncoding)
                                        {
                                            sItemRef96 = poEncoding.sItemRef96;
                                            sItemRef64 = poEncoding.sItemRef64;
                                            lPalletIndDigit = poEncoding.lPalletIndicatorDigit;
                                            lCaseIndDigit = poEncoding.lCaseIndicatorDigit;
                                            lEachIndDigit = poEncoding.lEachIndicatorDigit;
                                            lValue = poEncoding.o_value;



                                        }
                                        else
                                            sErrorMessages = poEncoding.o_error;


                                        // A failed call returns the DataAccess error text before
                                        // any request for this line; requests already sent for
                                        // earlier lines stay sent.
                                        if (bDoneEncoding == false)
                                            return sErrorMessages;
                                    }
                                    // Later lines of the same product skip the call and start from
                                    // lValue, which the batches below have already moved forward.
                                    strSerialReference = lValue.ToString();
                                }
                                else if ((i_sEncodeType == "SSCC96") || (i_sEncodeType == "SSCC64"))
                                {
                                    // Fills the prefix index, prefix, iUnitsUsed and padded serial
                                    // part through ref. On later lines of the same company it
                                    // isn't called, and bDoneEncoding keeps its earlier value.
                                    if (bValue == true)
                                        bDoneEncoding = m_oDataController.AutoIncrementCompany(lCompanyId, lunitsUsed, i_sEncodeType, ref lCompPrefixIndex, ref sCompanyPrefix, ref iUnitsUsed, ref strSerialRefPart2, ref sErrorMessages);

                                    if (bDoneEncoding == false)
                                        return sErrorMessages;
                                }
                                // The SSCC serial reference is iUnitsUsed as text followed by the
                                // padded part; for example, 1 and 0000100 give 10000100.
                                if (i_sEncodeType == "SSCC64" || i_sEncodeType == "SSCC96")
                                    strSerialReference = iUnitsUsed.ToString() + strSerialRefPart2;

                                lUnitsPallets = 0; lUnitsCases = 0; lUnitEaches = 0;
                                // Compute returns DBNull when no row matches, so a missing type
                                // leaves its count at 0 and its batch is skipped.
                                oSum = dtsEncode.Tables[0].Compute("SUM(CNT)", "LID= " + lOrderLineId + " AND X=5");
                                if (oSum != DBNull.Value) lUnitsPallets = Convert.ToInt64(oSum);

                                oSum = dtsEncode.Tables[0].Compute("SUM(CNT)", "LID= " + lOrderLineId + " AND X=10");
                                if (oSum != DBNull.Value) lUnitsCases = Convert.ToInt64(oSum);

                                // Each counts are read only when allowed; the query already leaves
                                // type 15 out otherwise.
                                if (bCommissionEaches)
                                {
                                    oSum = dtsEncode.Tables[0].Compute("SUM(CNT)", "LID= " + lOrderLineId + " AND X=15");
                                    if (oSum != DBNull.Value) lUnitEaches = Convert.ToInt64(oSum);
                                }
                                // The request id is product_company_order, plus _Line_ and
                                // _Container_ parts when those are given. Each batch prefixes its
                                // type, e.g. 10_42_3_900_Line_7.
                                sRequestId = lProdId + "_" + lCompanyId + "_" + i_lOrderID;
                                if (i_lLineID != -1)
                                    sRequestId = sRequestId + "_Line_" + i_lLineID;
                                if (i_lContainerID != -1)
                                    sRequestId = sRequestId + "_Container_" + i_lContainerID;

                                // When the registry flag is 1, tags are encoded locally through
                                // Encode objects and written back with UpdateEPCContainerId;
                                // otherwise each batch goes to the web service.
                                if (iGlobeRangerExists == 1)
                                {
                                    Encode oPalletEncode = null;
                                    Encode oCaseEncode = null;
                                    Encode oEachEncode = null;
                                    // Batches run pallets, cases, then eaches, each starting at
                                    // the serial the previous batch left. SGTIN adds the batch
                                    // size to lValue; SSCC advances the padded part with
                                    // GetNextSerialReference.
                                    if (lUnitsPallets != 0)
                                    {
                                        oPalletEncode = new Encode();
                                        strRetVal = GetFilterAndItemRef(i_sEncodeType, ContainerType.Pallet, lPalletIndDigit, lCaseIndDigit, lEachIndDigit, sItemRef64, sItemRef96, sCompanyPrefix, ref sFilterValue, ref sItemRef);
                                        oPalletEncode.EncodeTag(i_sEncodeType, lUnitsPallets, sCompanyPrefix, lCompPrefixIndex, sItemRef, strSerialReference, ContainerType.Pallet);
                                        if (bSameProductFlag == true)
                                            lValue += lUnitsPallets;
                                        else
                                            strSerialRefPart2 = GetNextSerialReference(strSerialRefPart2, lUnitsPallets);
                                        // Recomputed for SGTIN and then overwritten for SSCC, so
                                        // both types carry the next start into the following
                                        // batch.
                                        strSerialReference = lValue.ToString();
                                        if (i_sEncodeType == "SSCC64" || i_sEncodeType == "SSCC96")
                                            strSerialReference = iUnitsUsed.ToString() + strSerialRefPart2;

                                    }
                                    if (lUnitsCases != 0)
                                    {
                                        oCaseEncode = new Encode();
                                        strRetVal = GetFilterAndItemRef(i_sEncodeType, ContainerType.Case, lPalletIndDigit, lCaseIndDigit, lEachIndDigit, sItemRef64, sItemRef96, sCompanyPrefix, ref sFilterValue, ref sItemRef);
                                        oCaseEncode.EncodeTag(i_sEncodeType, lUnitsCases, sCompanyPrefix, lCompPrefixIndex, sItemRef, strSerialReference, ContainerType.Case);
                                        if (bSameProductFlag == true)
                                            lValue += lUnitsCases;
                                        else
                                            strSerialRefPart2 = GetNextSerialReference(strSerialRefPart2, lUnitsCases);
                                        strSerialReference = lValue.ToString();
                                        if (i_sEncodeType == "SSCC64" || i_sEncodeType == "SSCC96")
                                            strSerialReference = iUnitsUsed.ToString() + strSerialRefPart2;
                                    }
                                    if (lUnitEaches != 0)
                                    {
                                        oEachEncode = new Encode();
                                        strRetVal = GetFilterAndItemRef(i_sEncodeType, ContainerType.Each, lPalletIndDigit, lCaseIndDigit, lEachIndDigit, sItemRef64, sItemRef96, sCompanyPrefix, ref sFilterValue, ref sItemRef);
                                        oEachEncode.EncodeTag(i_sEncodeType, lUnitEaches, sCompanyPrefix, lCompPrefixIndex, sItemRef, strSerialReference, ContainerType.Each);
                                        if (bSameProductFlag == true)
                                            lValue += lUnitEaches;
                                        else
                                            strSerialRefPart2 = GetNextSerialReference(strSerialRefPart2, lUnitEaches);
                                        strSerialReference = lValue.ToString();
                                        if (i_sEncodeType == "SSCC64" || i_sEncodeType == "SSCC96")
                                            strSerialReference = iUnitsUsed.ToString() + strSerialRefPart2;
                                    }
                                    // Receives the three Encode objects, null for types with no
                                    // tags, together with the order, line and container ids and
                                    // the first-row syntax pieces.
                                    m_oDataController.UpdateEPCContainerId(iContainerType, lProdId, lCompanyId, i_lOrderID, lOrderLineId, i_lContainerID, strFirstRowQuery, strFetchRows, i_lLineID, lUnitsPallets, lUnitsCases, lUnitEaches, oPalletEncode, oCaseEncode, oEachEncode);
                                }
                                else
                                {
                                    // For SSCC96, the serial reference and company prefix must
                                    // total 17 characters; this is checked once per line, before
                                    // its first batch.
                                    if ((i_sEncodeType == "SSCC96") && ((strSerialReference.Trim().Length + sCompanyPrefix.Trim().Length) != 17))
                                        return "lblSerialReference";

                                    //the 64 bit requests name the company by its prefix index
                                    string sRequestCompanyPrefix = sCompanyPrefix;
                                    // The stored prefix still goes to GetFilterAndItemRef, so the
                                    // SGTIN96 length check uses the prefix, not the index.
                                    if (i_sEncodeType == "SGTIN64" || i_sEncodeType == "SSCC64")
                                        sRequestCompanyPrefix = lCompPrefixIndex.ToString();

                                    if (lUnitsPallets != 0)
                                    {
                                        sEncodingRequest = "5_" + sRequestId;
                                        strRetVal = GetFilterAndItemRef(i_sEncodeType, ContainerType.Pallet, lPalletIndDigit, lCaseIndDigit, lEachIndDigit, sItemRef64, sItemRef96, sCompanyPrefix, ref sFilterValue, ref sItemRef);
                                        // A non-empty label such as lblItemReference stops before
                                        // this batch is sent; batches already sent stay sent.
                                        if (strRetVal.Trim().Length > 0)
                                            return strRetVal;

                                        // EncodeTag returns an empty string or throws, so
                                        // strRetVal is empty after a sent batch.
                                        strRetVal = EncodeTag(i_sEncodeType, sEncodingRequest, lUnitsPallets, sRequestCompanyPrefix, sItemRef, strSerialReference, sFilterValue);
                                        if (bSameProductFlag == true)
                                            lValue += lUnitsPallets;
                                        else
                                            strSerialRefPart2 = GetNextSerialReference(strSerialRefPart2, lUnitsPallets);
                                        strSerialReference = lValue.ToString();
                                        if (i_sEncodeType == "SSCC64" || i_sEncodeType == "SSCC96")
                                            strSerialReference = iUnitsUsed.ToString() + strSerialRefPart2;
                                    }
                                    if (lUnitsCases != 0)
                                    {
                                        sEncodingRequest = "10_" + sRequestId;
                                        strRetVal = GetFilterAndItemRef(i_sEncodeType, ContainerType.Case, lPalletIndDigit, lCaseIndDigit, lEachIndDigit, sItemRef64, sItemRef96, sCompanyPrefix, ref sFilterValue, ref sItemRef);
                                        if (strRetVal.Trim().Length > 0)
                                            return strRetVal;

                                        strRetVal = EncodeTag(i_sEncodeType, sEncodingRequest, lUnitsCases, sRequestCompanyPrefix, sItemRef, strSerialReference, sFilterValue);
                                        if (bSameProductFlag == true)
                                            lValue += lUnitsCases;
                                        else
                                            strSerialRefPart2 = GetNextSerialReference(strSerialRefPart2, lUnitsCases);
                                        strSerialReference = lValue.ToString();
                                        if (i_sEncodeType == "SSCC64" || i_sEncodeType == "SSCC96")
                                            strSerialReference = iUnitsUsed.ToString() + strSerialRefPart2;
                                    }
                                    if (lUnitEaches != 0)
                                    {
                                        sEncodingRequest = "15_" + sRequestId;
                                        strRetVal = GetFilterAndItemRef(i_sEncodeType, ContainerType.Each, lPalletIndDigit, lCaseIndDigit, lEachIndDigit, sItemRef64, sItemRef96, sCompanyPrefix, ref sFilterValue, ref sItemRef);
                                        if (strRetVal.Trim().Length > 0)
                                            return strRetVal;

                                        strRetVal = EncodeTag(i_sEncodeType, sEncodingRequest, lUnitEaches, sRequestCompanyPrefix, sItemRef, strSerialReference, sFilterValue);
                                        if (bSameProductFlag == true)
                                        {
                                            lValue += lUnitEaches;
                                        }
                                        else
                                            strSerialRefPart2 = GetNextSerialReference(strSerialRefPart2, lUnitEaches);

                                        strSerialReference = lValue.ToString();
                                        if (i_sEncodeType == "SSCC64" || i_sEncodeType == "SSCC96")
                                            strSerialReference = iUnitsUsed.ToString() + strSerialRefPart2;
                                    }
                                }
                            }
                        }

                        // Statuses are set only on the local path. A given line becomes InProcess,
                        // a whole order marks all its lines, and the order itself always becomes
                        // InProcess. A named container with no line updates no line status.
                        if (iGlobeRangerExists == 1)
                        {
                            if ((i_lLineID != -1 && i_lContainerID == -1) || (i_lLineID != -1 && i_lContainerID != -1))
                                m_oDataController.UpdateOrderLineStatus(i_lLineID, OrderLineStatus.InProcess);
                            if (i_lLineID == -1 && i_lContainerID == -1)
                                m_oDataController.UpdateOrderLineStatusBasedOnOrder(i_lOrderID, OrderLineStatus.InProcess);

                            m_oDataController.UpdateOrderStatus(i_lOrderID, OrdStatus.InProcess);
                        }
                        // Returns strRetVal as the last batch left it, or empty if no batch ran.
                        return strRetVal;
                    }
                    else
                        return "";
                }
                else
                    return "";

            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Adds a quantity to a numeric serial string and left-pads with zeros to the input's
        /// length. Example: 000123 plus 5 is 128, padded to 000128. A result with more digits, such
        /// as 999 plus 2, comes back longer as 1001 with no truncation. An empty or non-numeric
        /// input makes Convert.ToInt64 throw.
        /// </summary>
        private string GetNextSerialReference(string i_sSerialReference, long i_lQuantity)
        {
            int nDigit = 0;
            long lSerialRef = 0;
            string sSerial = "";

            lSerialRef = Convert.ToInt64(i_sSerialReference);
            lSerialRef = lSerialRef + i_lQuantity;
            sSerial = lSerialRef.ToString();
            nDigit = sSerial.Length;
            if (nDigit < i_sSerialReference.Length)
            {
                nDigit = i_sSerialReference.Length - nDigit;
                for (int i = 0; i < nDigit; i++)
                    sSerial = "0" + sSerial;
            }
            return sSerial;
        }

        /// <summary>
        /// Sets the filter label and, for SGTIN types, the item reference: the container type's
        /// indicator digit followed by the 64- or 96-bit item reference. Any type other than pallet
        /// or case is treated as each. Returns lblItemReference when an SGTIN96 item reference and
        /// company prefix don't total 13 characters, otherwise an empty string. For SSCC only the
        /// filter is set, and io_sItemRef keeps whatever it held.
        /// </summary>
        private string GetFilterAndItemRef(string i_sEncodeType, int i_nContainerType, int i_lPalletIndDigit, int i_lCaseIndDigit, int i_lEachIndDigit, string i_sItemRef64, string i_sItemRef96, string i_sCompPrefix, ref string io_sFilterValue, ref string io_sItemRef)
        {
            switch (i_sEncodeType)
            {
                case "SGTIN64":
                    if (i_nContainerType == ContainerType.Pallet)
                    {
                        io_sItemRef = i_lPalletIndDigit.ToString() + i_sItemRef64;
                        io_sFilterValue = "All Others";
                    }
                    else if (i_nContainerType == ContainerType.Case)
                    {
                        io_sItemRef = i_lCaseIndDigit.ToString() + i_sItemRef64;
                        io_sFilterValue = "Standard Trade Item Grouping";
                    }
                    else
                    {
                        io_sItemRef = i_lEachIndDigit.ToString() + i_sItemRef64;
                        io_sFilterValue = "Retail Consumer Trade Item";
                    }
                    break;
                case "SGTIN96":
                    if (i_nContainerType == ContainerType.Pallet)
                    {
                        io_sItemRef = i_lPalletIndDigit.ToString() + i_sItemRef96;
                        io_sFilterValue = "All Others";
                    }
                    else if (i_nContainerType == ContainerType.Case)
                    {
                        io_sItemRef = i_lCaseIndDigit.ToString() + i_sItemRef96;
                        io_sFilterValue = "Standard Trade Item Grouping";
                    }
                    else
                    {
                        io_sItemRef = i_lEachIndDigit.ToString() + i_sItemRef96;
                        io_sFilterValue = "Retail Consumer Trade Item";
                    }
                    // Example: a 7-character prefix needs a 5-character item reference, since a
                    // single indicator digit makes it 6, and 6 + 7 = 13. SGTIN64 has no such
                    // check.
                    if ((io_sItemRef.Trim().Length + i_sCompPrefix.Trim().Length) != 13)
                        return "lblItemReference";
                    break;
                // Both SSCC types share one filter value and leave the item reference untouched.
                case "SSCC64":
                case "SSCC96":
                    io_sFilterValue = "Logistical or Shipping Unit";
                    break;
            }

            return "";
        }

        /// <summary>
        /// Builds one encoding request event for a batch and sends it through the web service proxy
        /// at m_sEncodingWebServiceUrl. SGTIN requests carry four attributes: company prefix or
        /// index, item reference, serial number and filter. SSCC requests carry three: company
        /// prefix or index, container number and filter. It always returns an empty string; any
        /// failure surfaces as an exception.
        /// </summary>
        private string EncodeTag(string i_sEncodingType, string i_sRequestID, long i_lQuantity, string i_sCompanyPrefix, string i_sItemReference, string i_sSerialNumber, string i_sFilterValue)
        {
            try
            {
                int i = 0;
                // The array size must match the attributes filled below, or index i would run past
                // the end.
                if (i_sEncodingType.Equals("SGTIN96") || i_sEncodingType.Equals("SGTIN64"))
                    i = 4;
                else
                    i = 3;

                EpcEncodingRequestEvent objEpcEncodingRequest = new EpcEncodingRequestEvent();
                objEpcEncodingRequest.EventAttributeCollection = new EpcEncodingRequestEventNameValue[i];
                objEpcEncodingRequest.EventAttributeCollection[0] = new EpcEncodingRequestEventNameValue();
                objEpcEncodingRequest.EventAttributeCollection[1] = new EpcEncodingRequestEventNameValue();
                objEpcEncodingRequest.EventAttributeCollection[2] = new EpcEncodingRequestEventNameValue();
                if (i_sEncodingType.Equals("SGTIN96") || i_sEncodingType.Equals("SGTIN64"))
                    objEpcEncodingRequest.EventAttributeCollection[3] = new EpcEncodingRequestEventNameValue();

                objEpcEncodingRequest.EpcEncodingRequestEventCreateDateTime = System.DateTime.UtcNow;
                objEpcEncodingRequest.TdsLibrary = "TDS 1.27";
                objEpcEncodingRequest.RequestId = i_sRequestID;
                objEpcEncodingRequest.Quantity = i_lQuantity;
                objEpcEncodingRequest.EncodingType = i_sEncodingType;

                i = 0;
                // The 96-bit types send the prefix itself and the 64-bit types its index; the
                // caller has already put the matching value in i_sCompanyPrefix.
                if (i_sEncodingType.Equals("SGTIN96") || i_sEncodingType.Equals("SSCC96"))
                    objEpcEncodingRequest.EventAttributeCollection[i].Name = "CompanyPrefix";
                else
                    objEpcEncodingRequest.EventAttributeCollection[i].Name = "CompanyPrefixIndex";

                objEpcEncodingRequest.EventAttributeCollection[i].Value = i_sCompanyPrefix;
                if (i_sEncodingType.Equals("SGTIN96") || i_sEncodingType.Equals("SGTIN64"))
                {
                    i++;
                    objEpcEncodingRequest.EventAttributeCollection[i].Name = "ItemReference";
                    objEpcEncodingRequest.EventAttributeCollection[i].Value = i_sItemReference;
                }
                i++;
                if (i_sEncodingType.Equals("SGTIN96") || i_sEncodingType.Equals("SGTIN64"))
                    objEpcEncodingRequest.EventAttributeCollection[i].Name = "SerialNumber";
                else
                    objEpcEncodingRequest.EventAttributeCollection[i].Name = "ContainerNumber";
                objEpcEncodingRequest.EventAttributeCollection[i].Value = i_sSerialNumber;
                // After this increment, i is 3 for SGTIN and 2 for SSCC, the last slot of the
                // array sized above.
                i++;
                objEpcEncodingRequest.EventAttributeCollection[i].Name = "FilterValue";
                objEpcEncodingRequest.EventAttributeCollection[i].Value = i_sFilterValue;

                EpcEncodingRequestEventWebService objEpcEncodingRequestEvent = new EpcEncodingRequestEventWebService();
                objEpcEncodingRequestEvent.Url = m_sEncodingWebServiceUrl;

                // Its result is not read, so only an exception tells the caller the request
                // failed.
                objEpcEncodingRequestEvent.InvokeEPCEncodingRequestEventAdapter(objEpcEncodingRequest, m_sCommissioningService);
            }
            catch
            {
                throw;
            }

            return "";
        }

        /// <summary>
        /// Returns false when the container's direct children (matching PARENTID) belong to more
        /// than one product through their order lines. Children without a matching order line drop
        /// out of the join. A container with no children counts as uniform and returns true.
        /// Grandchildren are not checked.
        /// </summary>
        private bool AllChildrenSameProduct(long i_lContainerId)
        {
            try
            {
                System.Text.StringBuilder sbQuery = new System.Text.StringBuilder();
                DataSet oDataSet = new DataSet();

                sbQuery.Append("SELECT RFIDORDERLINE.PRODUCTID FROM ");
                sbQuery.Append("CONTAINERDETAIL, RFIDORDERLINE ");
                sbQuery.Append("WHERE CONTAINERDETAIL.PARENTID = " + i_lContainerId);
                sbQuery.Append(" AND CONTAINERDETAIL.ORDERLINEID = RFIDORDERLINE.ID ");
                sbQuery.Append("GROUP BY RFIDORDERLINE.PRODUCTID");

                oDataSet = m_oDataController.GetDataBySQL(sbQuery.ToString());

                // One row per distinct product, so more than one row means mixed products.
                if (oDataSet.Tables[0].Rows.Count > 1)
                    return false;

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The same check as AllChildrenSameProduct, grouped by company; it runs before SSCC
        /// encoding, where numbering is per company.
        /// </summary>
        private bool AllChildrenSameCompany(long i_lContainerId)
        {
            try
            {
                System.Text.StringBuilder sbQuery = new System.Text.StringBuilder();
                DataSet oDataSet = new DataSet();

                sbQuery.Append("SELECT RFIDORDERLINE.COMPANYID FROM ");
                sbQuery.Append("CONTAINERDETAIL, RFIDORDERLINE ");
                sbQuery.Append("WHERE CONTAINERDETAIL.PARENTID = " + i_lContainerId);
                sbQuery.Append(" AND CONTAINERDETAIL.ORDERLINEID = RFIDORDERLINE.ID ");
                sbQuery.Append("GROUP BY RFIDORDERLINE.COMPANYID");

                oDataSet = m_oDataController.GetDataBySQL(sbQuery.ToString());

                if (oDataSet.Tables[0].Rows.Count > 1)
                    return false;

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns false only when the container exists, is an each, is not a parent, and its
        /// order's CommissionEaches isn't 1. Any other case, including no data, gives true. It
        /// reads through GetData with a ListRequest filtered on ContainerDetailTO.Id instead of raw
        /// SQL, applying the same eaches rule as CheckQuantities.
        /// </summary>
        private bool CanCommissionEaches(long i_lContainerId)
        {
            ListRequest oListRequest = new ListRequest();
            oListRequest.m_sSelection = "ContainerDetailTO.ContainerType,ContainerDetailTO.IsParent,ContainerDetailTO.ParentType,ContainerDetailTO.OrderNumber,RFIDOrderHeaderTO.CommissionEaches";
            oListRequest.m_sFilterXml = "<c><n>ContainerDetailTO.Id</n><op>eq</op><v>" + i_lContainerId + "</v></c>";

            DataSet dsContainerDetail = null;
            dsContainerDetail = m_oDataController.GetData(oListRequest);

            if (dsContainerDetail != null)
                if (dsContainerDetail.Tables[0].Rows.Count > 0)
                    if (Convert.ToInt32(dsContainerDetail.Tables[0].Rows[0]["ContainerType"]) == ContainerType.Each)
                        if (dsContainerDetail.Tables[0].Rows[0]["IsParent"] == System.DBNull.Value || Convert.ToInt32(dsContainerDetail.Tables[0].Rows[0]["IsParent"]) == 0)
                            if (Convert.ToInt32(dsContainerDetail.Tables[0].Rows[0]["CommissionEaches"]) != 1)
                                return false;

            return true;
        }
    }


}
