/*
 * Looks up a backend instance's name, order type and parameters through DataAccess, then asks a
 * sync-back web service for a partial synchronization with that backend. GetBackendDtls packs its
 * results into an ArrayList at fixed positions, and GetOrdersFromBcknd unpacks them by index.
 */
namespace PeltaZo
{
    using System;
    using System.Collections;
    using System.Data;

    using com.solralio.scm.rfid.common;
    using com.solralio.scm.rfid.to;


 
    /// <summary>
    /// Summary description for ImportOrders.
    /// </summary>
    public class ImportOrders
    {
        /// <summary>
        /// Both URLs must be set for GetOrdersFromBcknd to call the service; if either is null, no
        /// call is made.
        /// </summary>
        private System.String m_sCatalogWebServiceUrl = null;
        private System.String m_sSyncBackWebServiceUrl = null;

        private DataAccess m_oDataController = null;

        public ImportOrders(System.String i_sCtlgWebSrvUrl, System.String i_sSyncBkWebSrvUrl)
        {
            try
            {
                m_sCatalogWebServiceUrl = i_sCtlgWebSrvUrl;
                m_sSyncBackWebServiceUrl = i_sSyncBkWebSrvUrl;
                m_oDataController = new DataAccess();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns false when no backend details are found or a URL is missing. Otherwise it
        /// returns whatever partialSynchronize returns.
        /// </summary>
        public bool GetOrdersFromBcknd(long i_lBackendInstanceId)
        {
            try
            {
                bool lreturnVal = false;

                System.Collections.ArrayList loArrlBack = null;
                loArrlBack = GetBackendDtls(i_lBackendInstanceId);

                if (loArrlBack != null)
                {
                    SyncBackWebService.RFIDWebServicesService loSrv = new PeltaZo.SyncBackWebService.RFIDWebServicesService();

                    if (m_sCatalogWebServiceUrl != null && m_sSyncBackWebServiceUrl != null)
                    {
                        loSrv.Url = this.m_sSyncBackWebServiceUrl;
                        // The ArrayList positions are: 0 is the instance name, 1 the parameter
                        // names, 2 the parameter values, and 3 the order type.
                        lreturnVal = loSrv.partialSynchronize(true, true, true, (System.Int32)loArrlBack[3], i_lBackendInstanceId, loArrlBack[0].ToString(), (System.String[])loArrlBack[1], (System.String[])loArrlBack[2], m_sCatalogWebServiceUrl);
                    }
                }
                return lreturnVal;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns null when no instance row matches the id or no parameter rows come back, so
        /// callers get either a complete four-entry list or nothing.
        /// </summary>
        public ArrayList GetBackendDtls(long i_lBackendInstId)
        {
            try
            {
                System.Collections.ArrayList loBackendData = new System.Collections.ArrayList();
                
                System.Int32 liOrdType = 30;
                
                System.Data.DataSet loDataSet = null;

                System.String[] loParamNames = null;
                System.String[] loParamValues = null;

                com.solralio.scm.rfid.common.ListRequest listRequest = new com.solralio.scm.rfid.common.ListRequest();
                listRequest.m_sSelection = "BackendInstanceTO.Instance,BackendInstanceTO.OrderType";
                // A single condition, not wrapped in an <l> list. The second query below reuses
                // this same filter.
                listRequest.m_sFilterXml = "<c><n>BackendInstanceTO.Id</n><op>eq</op><v>" + i_lBackendInstId + "</v></c>";
                loDataSet = m_oDataController.GetData(listRequest);
                // loDataSet is used here without a null check, unlike the second query's result.
                if (loDataSet.Tables[0].Rows.Count == 0)
                    return null;
                
                loBackendData.Add(loDataSet.Tables[0].Rows[0]["Instance"]);
                liOrdType = System.Convert.ToInt32(loDataSet.Tables[0].Rows[0]["OrderType"]);

                // Only the selection changes. It now includes BackendInstParamTO.ParamValue, and
                // one row comes back per parameter, filling the parallel name and value arrays
                // below.
                listRequest.m_sSelection = "BackendInstanceTO.Id,BackendInstanceTO.ParamName,BackendInstParamTO.ParamValue";
                loDataSet = null;
                loDataSet = m_oDataController.GetData(listRequest);
                if (loDataSet != null && loDataSet.Tables[0].Rows.Count > 0)
                {
                    loParamNames = new System.String[loDataSet.Tables[0].Rows.Count];
                    loParamValues = new System.String[loDataSet.Tables[0].Rows.Count];

                    for (System.Int32 liCtr = 0; liCtr < loDataSet.Tables[0].Rows.Count; liCtr++)
                    {
                        loParamNames[liCtr] = loDataSet.Tables[0].Rows[liCtr]["ParamName"].ToString();
                        loParamValues[liCtr] = loDataSet.Tables[0].Rows[liCtr]["ParamValue"].ToString();
                    }
                }
                if (loParamNames != null)
                {
                    loBackendData.Add(loParamNames);
                    loBackendData.Add(loParamValues);
                }
                else
                    return null;
                // The order type is added last, so it sits at index 3 only because the two
                // parameter arrays were added first.
                loBackendData.Add(liOrdType);
                return loBackendData;
            }
            catch
            {
                throw;
            }

        }

    }
}
