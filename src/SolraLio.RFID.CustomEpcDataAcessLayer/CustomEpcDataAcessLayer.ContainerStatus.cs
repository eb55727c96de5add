using System;
using System.Text;
using System.Collections;
using com.solralio.scm.rfid.to;
using System.Data;
using com.solralio.scm.rfid.common;
using com.solralio.scm.rfid.persistence.rdbmspersistence;


namespace com.solralio.scm.rfid.data.CustomEpcDataAcessLayer
{
	public partial class CustomEpcDataAcessLayer : ICustomEpcDataAccessLayer, Globeranger.ExpansionPacks.EPC.Data.IDataAccessLayer, IDisposable, Globeranger.ExpansionPacks.EPC.Data.ISerialNumberAccessLayer
	{
		// Cache categories
		public enum CacheName{Company = 10, Product = 20, LineComp = 30 };

		/// <summary>
		/// These are static, so every instance in the process shares them.
		/// </summary>
		private static Hashtable m_oCompHash = new Hashtable();
		private static Hashtable m_oLineCompHash = new Hashtable();
		private static Hashtable m_oProdHash = new Hashtable();
		private static DateTime m_oProdHashLastCleared = System.DateTime.Now;
		private static DateTime m_oCompHashLastCleared = System.DateTime.Now;
		private static DateTime m_oLineCompHashLastCleared = System.DateTime.Now;
		static private object thisLock = new Object();



		#region DataAccess Methods
	    /// <summary>
        /// This method determines whether all the lines of this order are closed.
	    /// </summary>
		private bool AllLinesClosed(long i_lOrderId)
		{
			// One row is enough: any line of the order whose status is not 15 means not all are
			// closed. A null result counts as all closed.
			ListRequest oGetListRequest = new ListRequest();
			oGetListRequest.m_sSelection = "RFIDOrderLineTO.Id";
			oGetListRequest.m_sPageCount = "1";
			oGetListRequest.m_sFilterXml = "<l><op>and</op><c><n>RFIDOrderLineTO.OrderID</n><op>eq</op><v>" + i_lOrderId + "</v></c><c><n>RFIDOrderLineTO.LineStatus</n><op>ne</op><v>15</v></c></l>";
			RDBMSPersistence oPersistence = new RDBMSPersistence();
			DataSet oDataSet = oPersistence.GetList(oGetListRequest);
			if (oDataSet == null)
				return true;
			else if (oDataSet.Tables[0].Rows.Count > 0)
				return false;
			else
				return true;
		}

	    /// <summary>
        /// This method determines whether all the children of this Line are closed.
	    /// </summary>
		private bool AllChildrenClosed(long i_lOrderLineId)
		{
			// One row is enough: any container of the line whose status is not 25 means not all
			// are closed. A null result counts as all closed.
			ListRequest oGetListRequest = new ListRequest();
			oGetListRequest.m_sSelection = "ContainerDetailTO.Id";
			oGetListRequest.m_sPageCount = "1";
			oGetListRequest.m_sFilterXml = "<l><op>and</op><c><n>ContainerDetailTO.OrderLineID</n><op>eq</op><v>" + i_lOrderLineId + "</v></c><c><n>ContainerDetailTO.Status</n><op>ne</op><v>25</v></c></l>";
			RDBMSPersistence oPersistence = new RDBMSPersistence();
			DataSet oDataSet = oPersistence.GetList(oGetListRequest);
			if (oDataSet == null)
				return true;
			else if (oDataSet.Tables[0].Rows.Count > 0)
				return false;
			else
				return true;

		}

		//ISSN 65235
		//this method update all containers which were fueled (status="pend fulfil" ) when user was scanning the staging lane.
		private void UpdateOtherContainers(string i_sContainerId, int i_lContainerType, string i_sEpctag, string i_sHumanReadableTag, bool i_bContainerSpecific)
		{
			int i = 0; //ISSN 31424
			long lId = 0;
			long lPreviousOrderId = 0;
			long lFirstOrderId = 0;
			long lPreviousOrderLineId = 0;
			long lFirstOrderLineId = 0;
			int iPreviousStatus = 0;
			ListRequest oGetListRequest = new ListRequest();
			oGetListRequest.m_sSelection = "ContainerDetailTO.Id, ContainerDetailTO.OrderID, ContainerDetailTO.OrderLineID, ContainerDetailTO.Status";
			// Without container-specific mode, only containers at status 5 are taken; with it, any
			// status below 20 is taken. Both filters also require the same container id and type.
			if (!i_bContainerSpecific)
				oGetListRequest.m_sFilterXml = "<l><op>and</op><c><n>ContainerDetailTO.ContainerID</n><op>eq</op><v>" + i_sContainerId + "</v></c><c><n>ContainerDetailTO.Status</n><op>eq</op><v>5</v></c><c><n>ContainerDetailTO.ContainerType</n><op>eq</op><v>" + i_lContainerType + "</v></c></l>";
			else
				oGetListRequest.m_sFilterXml = "<l><op>and</op><c><n>ContainerDetailTO.ContainerID</n><op>eq</op><v>" + i_sContainerId + "</v></c><c><n>ContainerDetailTO.Status</n><op>lt</op><v>20</v></c><c><n>ContainerDetailTO.ContainerType</n><op>eq</op><v>" + i_lContainerType + "</v></c></l>";
			//ISSN 31424 a Rfid order and rfid orderline were not updated when TASK_LANE_MANAGE which min_ship_level = 15 was initiated.
			oGetListRequest.m_sOrderBy = "ContainerDetailTO.OrderID,ContainerDetailTO.OrderLineID";
			RDBMSPersistence oPersistence = new RDBMSPersistence();
			DataSet oDataSet = oPersistence.GetList(oGetListRequest);
			if (oDataSet != null)
				if (oDataSet.Tables[0].Rows.Count > 0)
				{
					// The sort by OrderID then OrderLineID keeps rows of one line together, which
					// the change test below relies on. The starting ids of 0 make the first
					// Download row count as a change unless its ids are 0.
					for (i = 0; i < oDataSet.Tables[0].Rows.Count; i++)
					{
						// Result columns come back upper-case. STATUS is parsed as Int16, so a
						// value beyond its range throws OverflowException.
						lId = Convert.ToInt64(oDataSet.Tables[0].Rows[i]["ID"].ToString());
						lPreviousOrderId = Convert.ToInt64(oDataSet.Tables[0].Rows[i]["ORDERID"].ToString());
						lPreviousOrderLineId = Convert.ToInt64(oDataSet.Tables[0].Rows[i]["ORDERLINEID"].ToString());
						iPreviousStatus = Convert.ToInt16(oDataSet.Tables[0].Rows[i]["STATUS"].ToString());


						// Every matched container gets the scanned EPC tag, its readable form and
						// status Pick, whatever status it had before.
						ContainerDetailTO oContainer = new ContainerDetailTO();
						oContainer.SetId(lId);
						oContainer.SetEpcContainerId(i_sEpctag);
						oContainer.SetHumanReadableTag(i_sHumanReadableTag);
						oContainer.SetStatus((int)RFIDStatus.Pick);
						oContainer.SetEditDate(DateTime.Now);
						oContainer.SetEditWho(GetCurrentLoggedOnUser());
						oPersistence.Update(oContainer);
				        if (iPreviousStatus == (int)RFIDStatus.Download)
				        {
				            if (lPreviousOrderLineId != lFirstOrderLineId || lPreviousOrderId != lFirstOrderId)
				            {
				                UpdateOrderLineStatus(lPreviousOrderLineId, (int)RFIDStatus.Pick);
				                if (lPreviousOrderId != lFirstOrderId)
				                    UpdateOrderStatus(lPreviousOrderId, (int)RFIDStatus.Pick);
				            }
				        }
				        lFirstOrderId = lPreviousOrderId;
						lFirstOrderLineId = lPreviousOrderLineId;


					}
				}
		}




		#endregion

		public void UpdateContainerStatus(string[] i_aEpcTags, int i_lStatus)
		{


			long lOrderId = 0,
				 lLineId = 0;

			object oRecordsAffected = 0;

			int i,
				iStatus = 0;

			bool bIsFulfillment = false,
				 bIsPack = false;

			StringBuilder query = new StringBuilder();
			int lRowStart = 0;
			int lRowEnd = 100;
			int iSets = 0;
			ADODB.Connection oADO = null;
			bool[] oFlags;
			ArrayList oOrderIds = new ArrayList();
			ArrayList oLineIds = new ArrayList();
			string sEditWho = GetCurrentLoggedOnUser();
			bool bLookedUpStatus = false;
			string sSQL = "";
			// This is the ceiling of Length / 100. With 250 tags there are 3 sets: tags 0–99,
			// 100–199 and 200–249. An empty array gives 0 sets, so no order is found and the
			// method returns before any update.
			iSets = (i_aEpcTags.Length + 99) / 100;
			RDBMSPersistence oDBPersistence = new RDBMSPersistence();
			//ISSN 31820 - performs well but uses an bulk update. Each set of 100 epctags is updated at a time 
			//since we don't want the where clause to exceed a certain number of characters.
			for (int j = 0; j < iSets; j++)
			{
				query.Length = 0;
				// This cuts the last set at the array end. With 250 tags the third pass would run
				// to 300 and is cut to 250.
				if (i_aEpcTags.Length < lRowEnd)//ISSN 31820 - the number of elements start going beyond epctag array 
					lRowEnd = i_aEpcTags.Length;	//so this puts a stop(#of rows to be updated) to the element they can reach.

				query.Append("SELECT ORDERID, ORDERLINEID, STATUS, EDITWHO,EDITDATE ");
				query.Append("FROM CONTAINERDETAIL WHERE (");
				//going to do batch update for every 100 containers
				for (i = lRowStart; i < lRowEnd; i++)
				{
					query.Append("EPCCONTAINERID = '");
					// A null tag matches as an empty string. Single quotes are doubled so the tag
					// stays one SQL literal.
					query.Append((i_aEpcTags[i] ?? "").Replace("'", "''"));
					if (i != lRowEnd - 1)
						query.Append("' OR ");
				}
				query.Append("') ");

				query.Append("ORDER BY ORDERID, ORDERLINEID");

				//ISSN 31820 - performs well but uses an bulk update. Each set of 100 epctags is updated at a time 
				//since we don't want the where clause to exceed a certain number of characters.
				lRowStart = lRowEnd;
				lRowEnd = lRowEnd + 100;

				// Batch update connection
				try
				{
					oADO = GetADODBConnection(oDBPersistence);
					ADODB.Recordset rs = new ADODB.RecordsetClass();

					// This uses a client cursor with batch optimistic locking. Field changes stay
					// in the recordset until UpdateBatch writes them back together.
					rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
					rs.Open(query.ToString(), oADO, ADODB.CursorTypeEnum.adOpenForwardOnly, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);

					if (rs.RecordCount > 0)
						rs.MoveFirst();

					while (!rs.EOF)
					{
						lOrderId = Convert.ToInt64(rs.Fields["ORDERID"].Value);
						lLineId = Convert.ToInt64(rs.Fields["ORDERLINEID"].Value);

						if (!oOrderIds.Contains(lOrderId))
							oOrderIds.Add(lOrderId);
						
						if (!oLineIds.Contains(lLineId))
							oLineIds.Add(lLineId);


						// Order flags are read once, from the first container found across all
						// sets. Every tag in the call then gets the status chosen for that order.
						if (!bLookedUpStatus)
						{
								oFlags = GetOrderFlags(lOrderId);
								bIsFulfillment = oFlags[0];
								bIsPack		   = oFlags[1];
								bLookedUpStatus=true;

								// Orders that are not fulfillment always get
								// FINAL_CONTAINER_STATUS, whatever status was passed in.
								if (!bIsFulfillment)
									iStatus = FINAL_CONTAINER_STATUS;
								else
									iStatus = i_lStatus;
						}

						// No longer need to retrieve the container with a "Select *" - just update the status field
						rs.Fields["STATUS"].Value = iStatus;
						rs.Fields["EDITDATE"].Value = System.DateTime.Now;
						rs.Fields["EDITWHO"].Value = sEditWho;

						rs.MoveNext();

					}

					rs.UpdateBatch(ADODB.AffectEnum.adAffectAll);
					rs.Close();
					oADO.Close();
				}
				catch (Exception e)
				{
					// The connection is closed before the exception is passed on. A fresh
					// connection is opened for each set and for each update below.
					if (oADO != null && oADO.State == (int)ADODB.ObjectStateEnum.adStateOpen)
						oADO.Close();
					throw e;
				}
			}

			// no scanned tag is a known container: nothing to update
			if (oOrderIds.Count == 0)
				return;

			//if it is a tote
			if (!bIsPack)
			{
				// For non-pack orders, other containers of the same orders with type 15 and status
				// 5 move to the same status. Example: orders 7 and 9 give "WHERE (ORDERID = 7 OR
				// ORDERID = 9) AND CONTAINERTYPE = 15 AND STATUS = 5". This runs before the header
				// update, which counts containers below 20.
				sSQL = "UPDATE CONTAINERDETAIL SET STATUS = " + iStatus.ToString() + " WHERE (";
				for (i = 0; i < oOrderIds.Count; i++)
				{
					sSQL = sSQL + "ORDERID = " + oOrderIds[i].ToString();
					if (i != (oOrderIds.Count - 1))
						sSQL += " OR ";
				}
				sSQL += ") AND CONTAINERTYPE = 15 AND STATUS = 5"; 
				try
				{
					oADO = GetADODBConnection(oDBPersistence);
					oADO.Execute(sSQL, out oRecordsAffected, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
					oADO.Close();
				}
				catch (Exception e)
				{
					if (oADO.State == (int)ADODB.ObjectStateEnum.adStateOpen)
						oADO.Close();
					throw e;
				}
			}	
			
			if (!bIsFulfillment)
			{
				// if all containers for the line are complete, complete the line
				// containers of no line (-1) are left out; ID = -1 matches no line
				sSQL = "UPDATE RFIDORDERLINE SET LINESTATUS = 15 WHERE (ID = -1";
				for (i = 0; i < oLineIds.Count; i++)
					if (!oLineIds[i].ToString().Equals("-1"))
					{
						sSQL = sSQL + " OR ID = " + oLineIds[i].ToString();
					}
				// A listed line is set to 15 only when none of its containers is below status 20.
				// This must run before the header update, which checks that every line of the
				// order is 15.
				sSQL += ") AND NOT EXISTS (SELECT ID FROM CONTAINERDETAIL WHERE ORDERID = RFIDORDERLINE.ORDERID AND ORDERLINEID = RFIDORDERLINE.ID AND STATUS < 20)";

				try
				{
					oADO = GetADODBConnection(oDBPersistence);
					oADO.Execute(sSQL, out oRecordsAffected, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
					oADO.Close();
				}
				catch (Exception e)
				{
					if (oADO.State == (int)ADODB.ObjectStateEnum.adStateOpen)
						oADO.Close();
					throw e;
				}
			}	// fulfillment

			
			// Fulfillment orders close on their containers (none below 20) and get 15. Other
			// orders close on their lines (all at 15) and get 20.
			if (bIsFulfillment)
			{
				// if all lines for the order are complete, complete the order
				sSQL = "UPDATE RFIDORDERHEADER SET ORDERSTATUS = 15 WHERE (" ;
				for (i = 0; i < oOrderIds.Count; i++)
				{
					sSQL = sSQL + "ID = " + oOrderIds[i].ToString();
					if (i != (oOrderIds.Count - 1))
						sSQL += " OR ";
				}
				sSQL += ") AND NOT EXISTS (SELECT ID FROM CONTAINERDETAIL WHERE ORDERID = RFIDORDERHEADER.ID AND STATUS < 20)";
			}
			else
			{
				// if all lines for the order are complete, complete the order
				sSQL = "UPDATE RFIDORDERHEADER SET ORDERSTATUS = 20 WHERE (";
				for (i = 0; i < oOrderIds.Count; i++)
				{
					sSQL = sSQL + "ID = " + oOrderIds[i].ToString();
					if (i != (oOrderIds.Count - 1))
						sSQL += " OR ";
				}
				sSQL += ") AND NOT EXISTS (SELECT ID FROM RFIDORDERLINE WHERE ORDERID = RFIDORDERHEADER.ID AND LINESTATUS <> 15)";
			}

			try
			{
				oADO = GetADODBConnection(oDBPersistence);
				oADO.Execute(sSQL, out oRecordsAffected, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
				oADO.Close();
			}
			catch (Exception e)
			{
				if (oADO.State == (int)ADODB.ObjectStateEnum.adStateOpen)
					oADO.Close();
				throw e;
			}

		}

		//ISSN 31820 - new
		//we connect through adodb. This time we are connecting directly
		//to the database using info provided in the config to have more control
		//of the recordset.
		private ADODB.Connection GetADODBConnection(RDBMSPersistence oPersistence)
		{
			// This opens a new connection on every call, with the credentials from the persistence
			// layer. The caller owns it and must close it.
			ADODB.Connection oADO = new ADODB.Connection();
			oADO.Open(oPersistence.GetConnectionString(), oPersistence.GetUserId(), oPersistence.GetPassword(), (int) ADODB.ConnectModeEnum.adModeUnknown);

			return oADO;
		}
	}
	

}
