using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Text;
using System.Diagnostics;
using com.solralio.scm.rfid.common;

namespace PeltaZo
{
	/// <summary>
	/// Summary description for Validate.
	/// </summary>
	public class Validate
	{
		private DataAccess m_oDataController = null;
		private string m_sFilePath = null;

		/// <summary>
		/// Parameterised constructor
		/// </summary>
		/// <param name="i_sFilePath">Filepath to store validation files</param>
		public Validate(string i_sFilePath)
		{
			m_oDataController = new DataAccess();
			m_sFilePath = i_sFilePath;
		}//End of Function - Validate
		
		/// <summary>
		/// Function to check if all children are commissioned
		/// </summary>
		/// <param name="i_lPalletId">Pallet Identity</param>
		/// <returns>true if all children are commissioned else false</returns>
		public bool AllChildrenCommissioned(long i_lPalletId)
		{
			// Looks only at direct children of the pallet that are still in Created status. Eaches
			// are excluded unless the order commissions eaches, because otherwise they stay
			// Created. Grandchildren are not checked.
			bool blnCommissionEaches = false;
			string strFilter = "";
			ListRequest loReq = new ListRequest();

			//Get CommissionEaches flag from Order
			blnCommissionEaches = CommissionEaches(i_lPalletId);
			
			//Check Pallet
			loReq.m_sSelection = "ContainerDetailTO.Id";
			strFilter = "<l><op>and</op><c><n>ContainerDetailTO.ParentId</n>" +
				"<op>eq</op><v>" + i_lPalletId + "</v></c><c>" +
				"<n>ContainerDetailTO.Status</n>" +
				"<op>eq</op><v>" + ContainerDetailStatus.Created + "</v></c>";
			
			//if commission eaches not selected then exclude eaches since they will stay in created status
			if(blnCommissionEaches == false)
			{
				strFilter+="<c><n>ContainerDetailTO.ContainerType</n>" +
					"<op>ne</op><v>" + ContainerType.Each + "</v></c>";
			}//End of If Condition - blnCommissionEaches == false - to filter out eaches			

			strFilter+="</l>";
			
			loReq.m_sFilterXml = strFilter;
			// One row is enough to answer, so only one is fetched.
			loReq.m_sPageCount = "1";
			
			try
			{
				DataSet loData = m_oDataController.GetData(loReq);
				// A null result counts as all commissioned.
				if(loData != null)
				{
					if(loData.Tables[0].Rows.Count > 0)
						return false;
					else
						return true;
				}
				else
					return true;
			}
			catch
			{
				throw;
			}
		}//End of Function - AllChildrenCommissioned
		
		/// <summary>
		/// Function to check if Eaches are order entry after cases or commission each after commissioning
		/// </summary>
		/// <param name="i_lContainerId">Container Identity</param>
		/// <returns>true - if flag is set to check eaches else false</returns>
		private bool CommissionEaches(long i_lContainerId)
		{
			// Joins the container to its order. No matching row gives false. A DBNull flag makes
			// Convert.ToBoolean throw.
			bool blnCommissionEaches = false;
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT RFIDORDERHEADER.COMMISSIONEACHES ");
			sb.Append("FROM RFIDORDERHEADER,CONTAINERDETAIL ");
			sb.Append("WHERE RFIDORDERHEADER.ID = CONTAINERDETAIL.ORDERID ");
			sb.Append("AND CONTAINERDETAIL.ID = ");
            sb.Append(i_lContainerId);
            DataSet loData = m_oDataController.GetDataBySQL(sb.ToString());
			if(loData != null && loData.Tables[0].Rows.Count > 0)
				blnCommissionEaches = Convert.ToBoolean(loData.Tables[0].Rows[0]["CommissionEaches"]);
        
            return blnCommissionEaches;
		}//End of Function - CommissionEaches
				
		/// <summary>
		/// Function to generate validation files for each pallet (All cases and their eaches)
		/// </summary>
		/// <param name="i_lPalletId">Pallet Identity</param>
		/// <param name="i_bCommissionEaches">Boolean flag to differentiate Cases & their Eaches</param>
		public void GenerateValidationFile(long i_lPalletId, bool i_bCommissionEaches)
		{
			int iRowCount = 0;
			string strEPC = "";
			
			//Get all child container information
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT EPCCONTAINERID FROM CONTAINERDETAIL WHERE (ID = ");
			sb.Append(i_lPalletId);
			sb.Append(") OR (PARENTID = ");
			sb.Append(i_lPalletId);
			
			try
			{
				// The closing parenthesis depends on the branch. With eaches, for pallet 50: (ID =
				// 50) OR (PARENTID = 50) OR (PARENTID IN cases of 50). Without eaches: (ID = 50)
				// OR (PARENTID = 50 AND CONTAINERTYPE <> Each). The pallet itself is listed in
				// both.
				if(i_bCommissionEaches == true)
				{	
					sb.Append(")");
					sb.Append(" OR (PARENTID IN (SELECT ID FROM CONTAINERDETAIL WHERE PARENTID = "
						+ i_lPalletId + " AND CONTAINERTYPE = "
						+ ContainerType.Case + "))");
				}//End of If Condition - CommissionEaches - Need to explode Eaches 
				else
				{
					sb.Append(" AND CONTAINERTYPE <> "
						+ ContainerType.Each + ")");					
				}//End of Else Condition - CommissionEaches 
	
				sb.Append(" ORDER BY CONTAINERTYPE");
				
				DataAccess oDataController = new DataAccess();
				DataSet loContainers = null;
				
				loContainers = oDataController.GetDataBySQL(sb.ToString());
				
				if(loContainers != null)
				{
					iRowCount = loContainers.Tables[0].Rows.Count;
					if(iRowCount > 0)
					{
						// The builder is reused for the XML once the query has been sent.
						sb.Remove(0, sb.Length);
						sb.Append("<OrderEntry><TagList>");
						for(int iCount=0; iCount<iRowCount; iCount++)
						{
							strEPC = loContainers.Tables[0].Rows[iCount]["EPCCONTAINERID"].ToString();
							sb.Append("<TagID>");
							sb.Append(strEPC);
							sb.Append("</TagID>");
						}//End of For Loop - Container Records
						sb.Append("</TagList></OrderEntry>");
				
						XmlDocument xmlDoc = new XmlDocument();
						// EPC values are appended unescaped, so they must contain no markup
						// characters or LoadXml throws.
						xmlDoc.LoadXml(sb.ToString());
				
						if(m_sFilePath != null)
						{
							if(Directory.Exists(m_sFilePath) == false) //If the directory not exists
							{
								try
								{
									Directory.CreateDirectory(m_sFilePath);
								}
								catch(Exception e)
								{
									throw e;
								}
							}//End of If Conition - Not Exists

							// One file per pallet. Regenerating overwrites it.
							string strFileName = Path.Combine(m_sFilePath, "Container_" + i_lPalletId.ToString() + ".xml");
							xmlDoc.Save(strFileName);
						}//End of If Condition - m_sFilePath != null 
						else		//Save in the default path
							xmlDoc.Save(@"c:\Container_" + i_lPalletId.ToString() + ".xml");

					}//End of If Condition (RowCount > 0) - no records to process		
				}//End of If Condition (loContainers != null) - no data to process
			}//end of try
			catch
			{
				throw;
			}
		}//End of Function - GenerateValidationFile
		
		/// <summary>
		/// Delete and create the folder to store valiation files
		/// </summary>
		public void DelAndCreateFolder()
		{
			try
			{
				// Deletes the folder with everything in it, then recreates it empty. Call this
				// before generating a fresh set of files.
				if(m_sFilePath == null || m_sFilePath == "")
					throw new Exception("Specify the directory path to store validation files");
				
				if(Directory.Exists(m_sFilePath) == true)
				{
					Directory.Delete(m_sFilePath, true);
					Directory.CreateDirectory(m_sFilePath);
				}//End of If Condition - Folder exists
				else //Create the directory 
					Directory.CreateDirectory(m_sFilePath);
			}//End of try
			catch
			{
				throw;
			}	
		}//End of Function
	}//End of Class
}
