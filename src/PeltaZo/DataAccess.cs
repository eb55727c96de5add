/*
 * Reads and updates container-detail, order and order-line records through one shared
 * RDBMSPersistence instance, mostly by passing calls straight through and rethrowing any exception
 * unchanged. Queries are ListRequest objects whose filter is a small XML tree: an <l> list joins
 * <c> conditions with an <op>, and each condition holds a name, an operator and a value.
 * UpdateContainerStatus writes a new status for each container and then closes order lines and the
 * order once AllChildrenClosed finds no open containers left. UpdateEPCContainerId does not go
 * through the persistence layer for its main write. It opens an ADODB connection from the
 * persistence's connection settings, assigns encoded tags to the matching rows in one batch, and
 * then pushes pallet tags back through the persistence layer.
 */
namespace PeltaZo
{
    using System;
  	using System.Collections;
    using System.Text;
    using System.Security.Principal;

	using ADODB;
    using DORVODOREncode;
    using System.Data;

	using com.solralio.scm.rfid.common;
    using com.solralio.scm.rfid.to;
    using com.solralio.scm.rfid.persistence.rdbmspersistence;

	public class DataAccess
	{
		/// <summary>
		/// Every method uses this instance. Save and DeleteChildRowsAndUpdate set it to null after
		/// they succeed, so either of them must be the last persistence call made on this
		/// DataAccess.
		/// </summary>
		private RDBMSPersistence oPersistence;

		public DataAccess()
		{
			oPersistence = new RDBMSPersistence();
		}

		public void InitializeConnection(Hashtable i_oConnectionAttributes)
		{
			try
			{
				// Called on the RDBMSPersistence type itself, so the connection attributes are not
				// applied to the oPersistence instance.
				RDBMSPersistence.Initialize(i_oConnectionAttributes);
			}
			catch 
			{
				// The bare throw rethrows the original exception with its stack trace intact. The
				// same try/catch pattern repeats in the methods below and adds no handling of its
				// own.
				throw;
			}
		}

		/// <summary>
		/// Count, quantity and list queries all take the same ListRequest shape (selection, filter
		/// XML, ordering, page count), as UpdateContainerStatus builds it below.
		/// </summary>
		public long GetCount(ListRequest oReq)
		{
			try
			{
				return oPersistence.GetCount(oReq);
			}
			catch 
			{
				throw;
			}
		}

		public double GetQuantity(ListRequest oReq)
		{
			try
			{
				return oPersistence.GetQuantity(oReq);
			}
			catch 
			{
				throw;
			}
		}

		public DataSet GetData(ListRequest i_oRequest)
		{
			try
			{
				return oPersistence.GetList(i_oRequest);
			}
			catch 
			{
				throw;
			}
		}

		/// <summary>
		/// Builds a container TO that carries only the id, quantity and has-children flag, and
		/// hands it to Update. UpdateContainer below does the same and also sets the order line id.
		/// </summary>
		public void UpdateContainerQuantity(long i_lId, double i_dQuantity, bool i_bHasChildren)
		{
			try
			{
				ContainerDetailTO oContainerTO = new ContainerDetailTO();
				oContainerTO.SetId(i_lId);
				oContainerTO.SetQuantity(i_dQuantity);
				oContainerTO.SetHasChildren(i_bHasChildren);

				oPersistence.Update(oContainerTO);
			}
			catch 
			{
				throw;
			}
		}

		public void UpdateContainer(long i_lId, double i_dQuantity, bool i_bHasChildren, long i_lOrderLineId)
		{
			try
			{
				ContainerDetailTO oContainerTO = new ContainerDetailTO();
				oContainerTO.SetId(i_lId);
				oContainerTO.SetQuantity(i_dQuantity);
				oContainerTO.SetHasChildren(i_bHasChildren);
				oContainerTO.SetOrderLineID(i_lOrderLineId);

				oPersistence.Update(oContainerTO);
			}
			catch 
			{
				throw;
			}
		}


		public void Save(DataSet i_oChangedDataSet, string i_sSql)
		{
			try
			{
				// Writes the changed rows of the DataSet using the given SQL. The field is cleared
				// only when this call succeeds; on an exception it is left as it was.
				oPersistence.UpdateDataSet(i_oChangedDataSet, i_sSql);
				oPersistence = null;
			}
			catch 
			{
				throw;
			}
		}

		public void DeleteChildRowsAndUpdate(DataSet i_oChangedDs, long[] i_alIds, string[] as_Query)
		{
			try
			{
				// On success the persistence instance is dropped, as in Save.
				oPersistence.DeleteChildRowsAndUpdate(i_oChangedDs, i_alIds, as_Query);
				oPersistence = null;
			}
			catch 
			{
				throw;
			}
		}

		public DataSet GetDataBySQL(string i_sSQL)
		{
			try
			{

				return oPersistence.GetDataSetFromQuery(i_sSQL);
			}
			catch 
			{
				throw;
			}
		}

		/// <summary>
		/// The parameter names and values each arrive as one string; how they are split and matched
		/// is left to the persistence layer.
		/// </summary>
		public DataSet GetDataBySQL(string i_sSQL, string i_sParameterNames, string i_sParameterValues)
		{
			try
			{
				return oPersistence.GetDataSetFromQuery(i_sSQL, i_sParameterNames,
					i_sParameterValues);
			}
			catch 
			{
				throw;
			}
		}
        
        public string GetCurrentLoggedOnUser()
        {
            
            WindowsIdentity oIdentity = null;
            try
            {                
                oIdentity = WindowsIdentity.GetCurrent();
                
                return oIdentity.Name;
            }
            catch 
            {
                throw;
            }
            finally
            {
                // Disposing in finally is safe because Name has already been copied into the
                // return value before the identity is released.
                if (oIdentity != null)
                    oIdentity.Dispose();
            }
            
        }

		/// <summary>
		/// Inserts a new container record with status Created and FromBackend false, stamped with
		/// the local time and the current Windows user as its creator.
		/// </summary>
		public void CreateContainer(long i_lOrderId, long i_lOrderLineId, string i_sContainerId,
									long i_lParentId, double i_dQuantity, 
									int i_iContainerType, bool i_bHasChildren)
		{
			try			
			{
				ContainerDetailTO oContainerTO = new ContainerDetailTO();
				
    			oContainerTO.SetOrderID(i_lOrderId);
				oContainerTO.SetOrderLineID(i_lOrderLineId);
				oContainerTO.SetContainerID(i_sContainerId);
				oContainerTO.SetParentId(i_lParentId);
				oContainerTO.SetQuantity(i_dQuantity);
				oContainerTO.SetContainerType(i_iContainerType);
				oContainerTO.SetStatus(ContainerDetailStatus.Created);
				oContainerTO.SetHasChildren(i_bHasChildren);
				oContainerTO.SetFromBackend(false);

				oContainerTO.SetAddDate(DateTime.Now);
				oContainerTO.SetAddWho(GetCurrentLoggedOnUser());
				
				oPersistence.Create(oContainerTO);
			}
			catch 
			{
				throw;
			}

		}

		/// <summary>
		/// i_oContainers maps container ids, boxed as long, to string arrays: element 0 is a sync
		/// id and element 1 is a container id. Each container listed there that is found in the
		/// database gets i_lStatus, and affected order lines and the order are then closed if
		/// nothing open remains.
		/// </summary>
		public void UpdateContainerStatus(Hashtable i_oContainers, int i_lStatus)
		{
			long lContainerId = 0;
			long lOrderLineId = 0;
			long lPrevOrderLineId = 0;
			long lOrderId = 0;
			int iCount = 0;
	
			DataSet		data = null;

			StringBuilder sbFilterXml = new StringBuilder();
			ListRequest oReq = new ListRequest();

			String[] asEPCTags = null;

			try
			{
				// Builds one OR list with an Id equality condition per key. For example, keys 5
				// and 9 produce <l><op>or</op><c>…Id eq 5…</c><c>…Id eq 9…</c></l>.
				sbFilterXml.Append("<l><op>or</op>");
				// The loop variable is typed long, so any key that is not a boxed long throws
				// InvalidCastException.
				foreach(long key in i_oContainers.Keys) 
				{
					sbFilterXml.Append("<c><n>");
					sbFilterXml.Append("ContainerDetailTO.Id");
					sbFilterXml.Append("</n><op>eq</op>");
					sbFilterXml.Append("<v>");
					sbFilterXml.Append(key);
					sbFilterXml.Append("</v></c>");
				}
				sbFilterXml.Append("</l>");

				oReq.m_sFilterXml = sbFilterXml.ToString();
							
				oReq.m_sSelection = "ContainerDetailTO.Id, ContainerDetailTO.OrderID, ContainerDetailTO.OrderLineID";
				// Sorting by order and then by line keeps each order line's rows together, which
				// the previous-line tracking below depends on.
				oReq.m_sOrderBy = "ContainerDetailTO.OrderID,ContainerDetailTO.OrderLineID";
				data = GetData(oReq);
            			
				if (data != null && data.Tables[0].Rows.Count > 0)
				{
					for(iCount = 0; iCount < data.Tables[0].Rows.Count; iCount++)
					{
	
						// The result columns are read as ID, ORDERID and ORDERLINEID, not by the
						// TO property names used in the selection.
						lContainerId = System.Convert.ToInt64(data.Tables[0].Rows[iCount]["ID"].ToString());
						lOrderId = System.Convert.ToInt64(data.Tables[0].Rows[iCount]["ORDERID"].ToString());
						lOrderLineId = System.Convert.ToInt64(data.Tables[0].Rows[iCount]["ORDERLINEID"].ToString());

						ContainerDetailTO oContainerTO = new ContainerDetailTO();
        				
						oContainerTO.SetId(lContainerId);
						oContainerTO.SetStatus(i_lStatus);

						if (i_oContainers.ContainsKey(lContainerId))
						{
							asEPCTags = (String[]) i_oContainers[lContainerId];
							// The sync id and container id are replaced only when element 0 is
							// non-blank, and element 1 must then exist.
							if (asEPCTags[0] != null && asEPCTags[0].Trim().Length > 0)
							{
								oContainerTO.SetSyncId(asEPCTags[0]);
								oContainerTO.SetContainerID(asEPCTags[1]);
							}
						}

						oContainerTO.SetFromBackend(true);
				        oContainerTO.SetEditDate(DateTime.Now);
						oContainerTO.SetEditWho(GetCurrentLoggedOnUser());

						oPersistence.Update(oContainerTO);

						if (lPrevOrderLineId != 0 && lOrderLineId != lPrevOrderLineId)
						{
							if (this.AllChildrenClosed(lPrevOrderLineId, false) == true)
								UpdateOrderLineStatus(lPrevOrderLineId, OrderLineStatus.Closed);
						}
			
						lPrevOrderLineId = lOrderLineId;
   
					}
		
					if (this.AllChildrenClosed(lPrevOrderLineId, false) == true)
						UpdateOrderLineStatus(lPrevOrderLineId, OrderLineStatus.Closed);

					// Only the order id from the last row is checked. Given the sort, this is the
					// highest OrderID among the selected containers.
					if (this.AllChildrenClosed(lOrderId, true) == true)
						UpdateOrderStatus(lOrderId, OrdStatus.Closed);
				}
			}
			catch 
			{
				throw;
			}
		}

		/// <summary>
		/// Looks for any container of the order (when i_bOrder is true) or of the order line whose
		/// status is not Closed. Any row returned means false. An empty result, including an order
		/// or line with no containers, means true, and so does a null DataSet.
		/// </summary>
		private bool AllChildrenClosed(long i_lID, bool i_bOrder)
		{
			try
			{
				ListRequest oReq = new ListRequest();
			
				oReq.m_sSelection = "ContainerDetailTO.Id";
				if (i_bOrder)
	               oReq.m_sFilterXml  = "<l><op>and</op><c><n>ContainerDetailTO.OrderID</n><op>eq</op><v>" + i_lID + "</v></c><c><n>ContainerDetailTO.Status</n><op>ne</op><v>" + ContainerDetailStatus.Closed +      "</v></c></l>";
				else
	               oReq.m_sFilterXml  = "<l><op>and</op><c><n>ContainerDetailTO.OrderLineID</n><op>eq</op><v>" + i_lID + "</v></c><c><n>ContainerDetailTO.Status</n><op>ne</op><v>" + ContainerDetailStatus.Closed +      "</v></c></l>";
				// Only whether any row comes back matters, so a single page is requested.
				oReq.m_sPageCount = "1";

				DataSet data;
				data = oPersistence.GetList(oReq);
				if (data != null)
				{
					if (data.Tables[0].Rows.Count > 0)
						return false;	// this line is not yet 'CLOSED'
					else
						return true;	// all containers for order line are 'CLOSED'
				}
				else
					return true;     //no data result found
			}
			catch
			{
				throw;
			}

		}

		/// <summary>
		/// Returns true when at least one container exists for the given order and line. The query
		/// runs through a new DataAccess with its own RDBMSPersistence, not through this instance's
		/// field.
		/// </summary>
		public bool ContainerDetailsExist(long i_lOrderId, long i_lOrderLineId)
		{
			DataSet oData = null;
			ListRequest oReq = new ListRequest();
			oReq.m_sSelection  = "ContainerDetailTO.Id";
			oReq.m_sFilterXml  = "<l><op>and</op><c><n>ContainerDetailTO.OrderID</n><op>eq</op><v>" + i_lOrderId + "</v></c>"+
				"<c><n>ContainerDetailTO.OrderLineID</n><op>eq</op><v>" + i_lOrderLineId + "</v></c></l>";
			oReq.m_sPageCount = "1";

			try
			{
				DataAccess oDataAccess = new DataAccess();
				oData = oDataAccess.GetData(oReq);

				if (oData != null)
				{
					if (oData.Tables[0].Rows.Count > 0)
						return true;
					else
						return false;
				}
				else
					return false;
			}
			catch 
			{
				throw;
			}

		}
		
		public ProductForCommision AutoIncrementProduct(long i_lProductID, string i_sCompPrefix, long i_lCount, string i_sEncodeType, bool i_bCommissionEaches)
		{
           return oPersistence.AutoIncrementProduct(i_lProductID, i_sCompPrefix, i_lCount, i_sEncodeType, i_bCommissionEaches);
		}

		/// <summary>
		/// The ref arguments are passed straight through, so whatever the persistence layer writes
		/// into them reaches the caller.
		/// </summary>
		public bool AutoIncrementCompany(long i_lCompanyID, long i_lCount, string i_sEncodeType, ref int lCompPrefixIndex, ref string sCompPrefix, ref int lExtensionDigit, ref string o_value, ref string o_error)
		{
            return oPersistence.AutoIncrementCompany(i_lCompanyID, i_lCount, i_sEncodeType, ref lCompPrefixIndex, ref sCompPrefix, ref lExtensionDigit, ref o_value, ref o_error);
		}

		/// <summary>
		/// Delegates the tag update to the persistence layer, unlike the longer
		/// UpdateEPCContainerId overload below, which does the work itself over ADODB.
		/// </summary>
		public void UpdateEPCContainerID(long i_lContainerType, long i_lProductID, long i_lCompanyID, long i_lOrderID, long i_lLineID, long i_lContainerID, string[] i_asEPCTags, string[] i_asHumanTags)
		{
			try
			{
                oPersistence.UpdateEPCContainerId(i_lContainerType, i_lProductID, i_lCompanyID, i_lOrderID, i_lLineID, i_lContainerID, i_asEPCTags, i_asHumanTags);
			}
			catch
			{
				throw;
			}


		}

		public void UpdateOrderLineStatusBasedOnOrder(long i_lOrderId, int i_lStatus)
		{
            // This method and the two status setters below have no try/catch, so exceptions
            // propagate the same way as from the wrapped methods.
            oPersistence.UpdateOrderLineStatusBasedOnOrderId(i_lOrderId, i_lStatus);
		}

		public void UpdateOrderStatus(long i_lOrderId, int i_lStatus)
		{
			oPersistence.UpdateOrderStatus(i_lOrderId,i_lStatus);
		}

		public void UpdateOrderLineStatus(long i_lOrderLineId, int i_lStatus)
		{
			oPersistence.UpdateOrderLineStatus(i_lOrderLineId,i_lStatus);
		}

		/// <summary>
		/// Opens a new ADODB connection with the persistence layer's connection string, user and
		/// password. The caller owns the connection and must close it.
		/// </summary>
		private ADODB.Connection GetADODBConnection()
		{
			ADODB.Connection oADODBConnection = new ADODB.ConnectionClass();

            oADODBConnection.Open(oPersistence.GetConnectionString(), oPersistence.GetUserId(), oPersistence.GetPassword(), 0);

			return oADODBConnection;
		}

        public string GetDBType()
        {
            return oPersistence.GetDBType();
        }

        /// <summary>
        /// Assigns pre-encoded EPC and human-readable tags to the container rows of one order and
        /// line, in the order the query returns them, marks each row Commissioned, and saves all
        /// rows in one batch. Pallets that came from the backend then have their tags written again
        /// through UpdateEPCTag, keyed by container id. sSelect and sWhere are spliced into a
        /// correlated subquery over child rows.
        /// </summary>
        public void UpdateEPCContainerId(long i_lContainerType, long i_lProductID, long i_lCompanyID, 
            long i_lOrderID, long i_lLineID, long i_lContainerID,
            string sSelect, string sWhere,long i_lOriginalLineId, 
            long i_lPalletCount, long i_lCaseCount, long i_lEachCount,
            Encode i_PalletEncode, Encode i_CaseEncode, Encode i_EachEncode)
        {
            
            long lContainerId = 0;
            long lPalletIndex = 0;
            long lCaseIndex = 0;
            long lEachIndex = 0;

            string sContainerId = "";
            string sSqlString = "";
            string sLineFilter = "";
            string sWhereStatement = "";
            int lType = 0;

            bool bSingleRowUpdate = false;
            bool bFromBackend = false;

            string sHexaDecimalTag = "";
            string sHumanTag = "";

            Hashtable htbTags = new Hashtable();
            string [] asTags = null;

            ADODB.Connection oADODBConnection = null;

            
            // This adds a second ORDERLINEID condition that uses i_lLineID. In the union's second
            // branch, which requires ORDERLINEID = -1, that branch then returns rows only if
            // i_lLineID is itself -1.
            if (i_lOriginalLineId != -1)
               sLineFilter = "AND CONT1.ORDERLINEID =" + i_lLineID + " ";

            // A specific container id limits the query to that one row and marks the later pallet
            // tag update as single-row.
            if (i_lContainerID != -1)
            {
                sLineFilter = sLineFilter + "AND CONT1.ID =" + i_lContainerID + " ";
                bSingleRowUpdate = true;
            }

            //Just update the row that we added.
            if (i_lContainerID == -1)
            {
                sLineFilter = sLineFilter +
                    "AND CONT1.STATUS = " + ContainerDetailStatus.Created + " ";
            }
            else
            {
                sLineFilter = sLineFilter +
                    "AND ((CONT1.STATUS = " + ContainerDetailStatus.Created + ") OR " +
                    "(CONT1.STATUS = " + ContainerDetailStatus.Commissioned + ") OR " +
                    "(CONT1.STATUS = " + ContainerDetailStatus.Printed + ")) ";
            }

            
            sWhereStatement = "";

            // Adds one clause for each non-zero count. A row matches a clause if it has that
            // container type, or if it is a parent whose PARENTTYPE is that type. For example,
            // pallet count 2, case count 5 and each count 0 give (pallet clause) OR (case clause).
            if (i_lPalletCount != 0)
            {
                sWhereStatement = " ( CONT1.CONTAINERTYPE = " + ContainerType.Pallet + " OR " + 
                    " (CONT1.ISPARENT = 1 " + 
                    " AND CONT1.PARENTTYPE = " + ContainerType.Pallet + ")) ";

                if (i_lCaseCount != 0)
                    sWhereStatement = sWhereStatement + " OR ";
            }

            if (i_lCaseCount != 0)
            {
                sWhereStatement = sWhereStatement + " ( CONT1.CONTAINERTYPE = " + ContainerType.Case + " OR " +
                    " (CONT1.ISPARENT = 1 " +
                    " AND CONT1.PARENTTYPE = " + ContainerType.Case + ")) ";

                if (i_lEachCount != 0)
                    sWhereStatement = sWhereStatement + " OR ";
            }

            if (i_lEachCount != 0)
                sWhereStatement = sWhereStatement + " ( CONT1.CONTAINERTYPE = " + ContainerType.Each + " OR " +
                    " (CONT1.ISPARENT = 1 " +
                    " AND CONT1.PARENTTYPE = " + ContainerType.Each + ")) ";

            // Wrapping the clauses in AND (…) keeps the type OR-list from loosening the order and
            // status filters.
            sWhereStatement = " AND (" + sWhereStatement + ")";

            
            // The first branch takes rows on the line itself. The second takes rows with
            // ORDERLINEID -1 whose children, found through CONT2.PARENTID = CONT1.ID and reduced
            // by sSelect/sWhere, yield i_lLineID. That subquery must return a single value.
            sSqlString =
                "select CONT1.ID,CONT1.CONTAINERID,CONT1.FROMBACKEND,CONT1.CONTAINERTYPE, " +
                "CONT1.STATUS,CONT1.HUMANREADABLETAG,CONT1.EPCCONTAINERID " +
                "from \tCONTAINERDETAIL CONT1 " +
                "where \tCONT1.ORDERID =  " + i_lOrderID + 
                " AND CONT1.ORDERLINEID = " + i_lLineID + " " +
                sLineFilter +
                sWhereStatement +
                " union all " +
                "select CONT1.ID,CONT1.CONTAINERID,CONT1.FROMBACKEND,CONT1.CONTAINERTYPE, " +
                "CONT1.STATUS,CONT1.HUMANREADABLETAG,CONT1.EPCCONTAINERID " +
                "from \tCONTAINERDETAIL CONT1 " +
                "where \tCONT1.ORDERID =  " + i_lOrderID +
                " AND CONT1.ORDERLINEID = -1  " +												
                sLineFilter +
                sWhereStatement +
                " AND " + i_lLineID + " = " +
                "(SELECT " + sSelect + " FROM CONTAINERDETAIL CONT2 " +
                "WHERE CONT2.PARENTID = CONT1.ID " + sWhere + " )";
                
            
            try
            {
                
                oADODBConnection = this.GetADODBConnection();

                ADODB.Recordset oRecordset = new ADODB.RecordsetClass();

                // A client-side cursor gives an accurate RecordCount. Together with
                // batch-optimistic locking, it lets all the edits be held locally and sent at once
                // by UpdateBatch.
                oRecordset.CursorLocation =
                    CursorLocationEnum.adUseClient;

                oRecordset.Open(
                    sSqlString,
                    oADODBConnection,
                    CursorTypeEnum.adOpenForwardOnly,
                    LockTypeEnum.adLockBatchOptimistic, 0);

                
                //Update the newly added container.
                if (oRecordset.RecordCount > 0)
                {
                    oRecordset.MoveFirst();

                    while (oRecordset.EOF == false)
                    {
                    
                        lContainerId =
                            System.Convert.ToInt64(oRecordset.Fields["ID"].Value);

                        sContainerId =
                            System.Convert.ToString(oRecordset.Fields["CONTAINERID"].Value);

                        bFromBackend =
                            System.Convert.ToBoolean(oRecordset.Fields["FROMBACKEND"].Value);

                        // Tag indexes follow row order within each type. For example, rows pallet,
                        // case, case take pallet tag 0 and then case tags 0 and 1. Each Encode
                        // must therefore hold at least as many tags as there are rows of its type.
                        lType = System.Convert.ToInt16(oRecordset.Fields["CONTAINERTYPE"].Value);

                        if (lType == ContainerType.Pallet)
                        {
                            oRecordset.Fields["EPCCONTAINERID"].Value =
                                i_PalletEncode.HexaDecimalTags[lPalletIndex];

                            oRecordset.Fields["HUMANREADABLETAG"].Value =
                                i_PalletEncode.HumanReadableTags[lPalletIndex];

                            sHexaDecimalTag =
                                    i_PalletEncode.HexaDecimalTags[lPalletIndex];

                            sHumanTag =
                                i_PalletEncode.HumanReadableTags[lPalletIndex];

                            ++lPalletIndex;
                        }

                        if (lType == ContainerType.Case)
                        {
                            oRecordset.Fields["EPCCONTAINERID"].Value =
                                i_CaseEncode.HexaDecimalTags[lCaseIndex];

                            oRecordset.Fields["HUMANREADABLETAG"].Value =
                                i_CaseEncode.HumanReadableTags[lCaseIndex];


                            sHexaDecimalTag =
                                i_CaseEncode.HexaDecimalTags[lCaseIndex];

                            sHumanTag =
                                i_CaseEncode.HumanReadableTags[lCaseIndex];

                            ++lCaseIndex;

                        }

                        if (lType == ContainerType.Each)
                        {
                            oRecordset.Fields["EPCCONTAINERID"].Value =
                                i_EachEncode.HexaDecimalTags[lEachIndex];

                            oRecordset.Fields["HUMANREADABLETAG"].Value =
                                i_EachEncode.HumanReadableTags[lEachIndex];

                            sHexaDecimalTag =
                                i_EachEncode.HexaDecimalTags[lEachIndex];

                            sHumanTag =
                                i_EachEncode.HumanReadableTags[lEachIndex];							

                            ++lEachIndex;
                        }
                                            

                        // Every returned row is set to Commissioned, including rows whose type
                        // matched none of the three branches above.
                        oRecordset.Fields["STATUS"].Value =
                            ContainerDetailStatus.Commissioned;

                        // Backend pallets are collected once per CONTAINERID string. If several
                        // rows share an id, the first row's tags are kept and later rows are
                        // ignored.
                        if (bFromBackend == true && lType == ContainerType.Pallet)
                        {
                            if (htbTags.ContainsKey(sContainerId) == false)
                            {
                                asTags = new String[2];
								
                                asTags[0]= sHexaDecimalTag;
                                asTags[1]= sHumanTag;
								
                                htbTags.Add(sContainerId, asTags);
                            }
                        }




                        oRecordset.MoveNext();
                    }

                    // Nothing reaches the database before this call; all edited rows are sent
                    // together.
                    oRecordset.UpdateBatch(AffectEnum.adAffectAll);
                }

                // Both the recordset and the connection are closed before the follow-up
                // persistence calls, so those calls do not run while this connection is open.
                oRecordset.Close();
                oADODBConnection.Close();

                if (htbTags.Count > 0)
                {
                    foreach (DictionaryEntry oDictionaryEntry in htbTags)
                    {
						
                        asTags = (String[])oDictionaryEntry.Value;
						
                        // Each collected backend pallet is passed with its container id as the key
                        // and the single-row flag worked out from the filter above.
                        oPersistence.UpdateEPCTag(0, asTags[0],asTags[1], oDictionaryEntry.Key.ToString(), ContainerType.Pallet, true, bSingleRowUpdate);
                    }
                }

            }
            catch 
            {
                // On failure the ADODB connection is closed if it is still open, and the exception
                // is then rethrown unchanged.
                if (oADODBConnection != null && oADODBConnection.State == (int)ObjectStateEnum.adStateOpen)
                    oADODBConnection.Close();
                throw;
            }





        }
	
	}
}
