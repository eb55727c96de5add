using System;
using System.Collections;
using System.Data.OleDb;
using System.Security.Principal;
using System.Reflection;
using System.Data;
using System.Xml;
using com.solralio.scm.rfid.to;
using com.solralio.scm.rfid.common;
using System.Text;
using System.Text.RegularExpressions;

namespace com.solralio.scm.rfid.persistence.rdbmspersistence
{
	/// <summary>
	/// Summary description for RDBMSPersistence.
	/// </summary>
	public class RDBMSPersistence 
	{		
		private static object thisLock = new Object();
        public static Hashtable m_oTemplateLabelDetails = new Hashtable(); 
        static private Connection m_oConnection = null;
        
		public RDBMSPersistence()
		{
		}

        /*
         * To Initialize the database connection.
         * Input: ConnectionTO - a transfer object which contains database connection entries.
         */
        public void Initialize(ConnectionTO i_oConnectionTO)
        {
        }
		
		/// <summary>
		/// To Initialize the database connection.
		/// </summary>
		/// <param name="i_oConnectionAttributes">a transfer object which contains database connection entry.</param>
		public static void Initialize(Hashtable i_oConnectionAttributes)
		{
			if (m_oConnection == null) 
			{
				lock (thisLock) 
				{
					if (m_oConnection == null) 
					{
						m_oConnection = new Connection();
						m_oConnection.Initialize(i_oConnectionAttributes);
					}
				}
			}
		}
				
        /*
         * This function will execute select statement
         * Input: ListRequest - object contains attribute about select statement. 
         *          
         * Example: select col1, col2 from table/view where condition
         *      Selection = col1, col2  //contains column names
         *      FilterXml = where condition
         * Output: Resultset as DataSet
         */
        public DataSet GetList(ListRequest i_oListRequest)
		{
			ArrayList oParameterValues = new ArrayList();
			string sSelectSql = null;
			OleDbConnection oConnection;
			OleDbCommand oCommand;
			OleDbDataAdapter oDataAdapter;
			DataSet oDataSet =  new DataSet();
			sSelectSql = GetSelect(i_oListRequest,oParameterValues);
			oConnection = GetConnection();
			oCommand = new OleDbCommand(sSelectSql, oConnection);
			ListAddParameters(oCommand,oParameterValues);
			oDataAdapter = new OleDbDataAdapter(oCommand);
			string sFrom = null;
			string[] asSelects = SplitString(i_oListRequest.m_sSelection,',');
			GetFrom(ref sFrom,SplitString(asSelects[0],'.'));
            oDataAdapter.Fill(oDataSet,sFrom);            
			return oDataSet;
		}
		
		/*
         * This sub function will remove classname from "orderby" field and handles "." operator 
         * leading into sql error
         * Ex: select *from data order by Table.column will get converted to
         *      select *from data order by Table_.column
         * Input: OrderBy statement. 
         *          
         * Output: String containing orderby field
         */
		private string ProcessOrderBy(string i_sOrderBy)
		{
			string sReplace = i_sOrderBy;			
			if (!Regex.IsMatch(i_sOrderBy, @"^\w+\.\w+(\s+(asc|desc))?\s*(,\w+\.\w+(\s+(asc|desc))?\s*)*$", RegexOptions.IgnoreCase))
				throw new ArgumentException("Invalid order by: " + i_sOrderBy);
			// split the selection values on the basis of ","
			string[] asSelects = SplitString(i_sOrderBy,',');
			for(int iCnt=0;iCnt< asSelects.Length;iCnt++)
			{
				string sNew = null;
				string[] asStringValues = SplitString(asSelects[iCnt],' ');
				if (TableMapping.oMapping.Contains(asStringValues[0].Trim()))
				{
					string sValue  = (string)TableMapping.oMapping[asStringValues[0]];
					string[] asValues = SplitString(sValue,'.');
					sNew = asValues[0].Substring(0,asValues[0].Length-2)+"."+asValues[1];
				}
				else
				{
					string[] asValues = SplitString(asStringValues[0],'.');					
					sNew = asValues[0].Substring(0,asValues[0].Length-2)+"."+asValues[1];
				}
				sReplace = sReplace.Replace(asStringValues[0],sNew);
			}
			return sReplace;
		}
		
		/*
         * This helper function will split the i_sValoue string with specified
         * delimiter i_cDelimiter
         * Input: string and delimiter by which is to be splitted.
         * Output: string[] containing the splitted elements.
         */
		private string[] SplitString(string i_sValue, char i_cDelimiter)
		{
			string sValue = i_sValue;
			char[] cDelimiter = {i_cDelimiter};
			return sValue.Split(cDelimiter);
		}

		/*
         * This helper function will take the table name from the class name
         * by removing its "TO" suffix.
         * Input: reference to the table name, class name splitted on ".".
         * Output: table name in i_sFrom.
         */
		private void GetFrom(ref string i_sFrom, string[] i_sValues)
		{
			i_sFrom = i_sValues[0].Substring(0,i_sValues[0].Length-2);
		}
		
         /* 
         * This function will letup the join logic
         * Input: string value and attribute value.
         * string value will contain join attribute. e.g table2.keyAttrib=table1.keyAttrib
         * attribute value will contain  the table name. e.g; table1
         * Output: string which will be updated with join and on clause.
         */
		private string CreateJoin(string[] i_sValues, string i_sFrom)
		{
			return " inner join "+ i_sValues[0].Substring(0,i_sValues[0].Length-2)+
			" on " + i_sFrom + "." + i_sValues[2] + " = "+ i_sValues[0].Substring(0,i_sValues[0].Length-2)+"." + i_sValues[3];
		}		
		

        /* 
         * This function will letup the join logic
         * Input: string value, attribute value and jointype (eg. Left Outer join,
         * inner join)
         * string value will contain join attribute. e.g table2.keyAttrib=table1.keyAttrib
         * attribute value will contain  the table name. e.g; table1
         * Output: string which will be updated with join and on clause.
         */
		private string CreateJoin(string[] i_sValues, string i_sFrom, string i_sJoinType)
		{
			if (!Regex.IsMatch(i_sJoinType.Trim(), @"^((inner|(left|right|full)(\s+outer)?)\s+)?join$", RegexOptions.IgnoreCase))
				throw new ArgumentException("Invalid join type: " + i_sJoinType);
			return " " + i_sJoinType.Trim() + " "+ i_sValues[0].Substring(0,i_sValues[0].Length-2)+
				" on " + i_sFrom + "." + i_sValues[2] + " = "+ i_sValues[0].Substring(0,i_sValues[0].Length-2)+"." + i_sValues[3];
		}

        /*
         * This helper function will removes the class attrib from the field
         * Input: Field along with class attrib. e.g LPNTO.LPN
         *          condition class will contain LPNTO.
         * Output: String will contain the modified field.  e.g LPN.
         */
		private string GetFieldName(string i_sField)		
		{
			string[] values = SplitString(i_sField,'.');
			return values[0].Substring(0,values[0].Length-2)+"."+values[1];
		}
		
        /*
         * This function will convert the data recievd from remote request
         * in "ListRequest" Object model, into standard SQL format. Will call 
         * several internal function.
         * Input: ListRequest - contains attribute about select statement
         * Output: String will contain the sql generated.
         */
		private string GetSelect(ListRequest i_oRequest, ArrayList i_oParameterValues)
		{
            string sAssociation = null;
			string sFrom = null;
			string sWhere = null;
            string sOrderClause = null;
            string sSelectSql = null;
            string sJoin = null;
			string[] asSelects = SplitString(i_oRequest.GetSelection(),',');
			if(asSelects.Length >0)
			{	
			GetFrom(ref sFrom ,SplitString(asSelects[0],'.'));
			for(int iCnt=0;iCnt< asSelects.Length;iCnt++)
			{
				if(TableMapping.oMapping.Contains(asSelects[iCnt].Trim()))
				{
					string sFromCond = null;
					string sValue  = (string)TableMapping.oMapping[asSelects[iCnt].Trim()];
					string[] asValues = SplitString(sValue,'.');
					GetFrom(ref sFromCond ,SplitString(asSelects[iCnt],'.'));
					if (sAssociation == null)
						sAssociation = GetFieldName(sValue);
					else
						sAssociation = sAssociation +","+ GetFieldName(sValue);
					if (sJoin == null)
                    {
                        if(i_oRequest.m_sJoinType == null)
						    sJoin = CreateJoin(asValues,sFromCond);
                        else
                        {
                            sJoin = CreateJoin(asValues,sFromCond,i_oRequest.m_sJoinType);
                        }
                    }
					else
                    {
                        if (i_oRequest.m_sJoinType == null)
						    sJoin = sJoin + CreateJoin(asValues,sFromCond);
                        else
                        {
							sJoin = sJoin + CreateJoin(asValues,sFromCond,i_oRequest.m_sJoinType);
                        }
                    }
				}
				else
				{
					if (sAssociation == null)
						sAssociation = GetFieldName(asSelects[iCnt]);
					else
						sAssociation = sAssociation +","+ GetFieldName(asSelects[iCnt]);
				}
			}									
			}
			if(i_oRequest.m_sFilterXml != null)
				sWhere = " where " + ProcessFilter(i_oRequest.m_sFilterXml,i_oParameterValues);
			if(i_oRequest.m_sOrderBy != null)
			{
				sOrderClause =i_oRequest.m_sOrderBy;
			    sOrderClause = " order by " + ProcessOrderBy(sOrderClause);
			}
			if(i_oRequest.m_sPageCount == null)
                sSelectSql = "select "+ sAssociation+" from "+ sFrom +" "+ sJoin + sWhere + sOrderClause;
            else
			{	
				int iPageCount = Convert.ToInt32(i_oRequest.m_sPageCount);
    			switch(m_oConnection.GetDBType().ToLower())
				{
					case "oracle":
                        sSelectSql = "select * from (select "+ sAssociation+" from "+ sFrom +" "+ sJoin + sWhere + " " + sOrderClause + ") where (rownum <= '"+iPageCount+"')";
						break;
					case "db2":
						sSelectSql = "select "+ sAssociation+" from "+ sFrom +" "+ sJoin + sWhere + sOrderClause + " fetch first "+iPageCount+" rows only";
						break;
					default:
						sSelectSql = "select top "+ iPageCount+" "+ sAssociation+" from "+ sFrom +" "+ sJoin + sWhere + sOrderClause;						
						break;
				}
			}
			return sSelectSql;
		}
		
        /*
         * This helper function will convert the XML Filter into SQL where
         * clause and is responsible for populating it like (CLASS.ATTRIB = 10)
         * This in turn loops through the nodes and call several member function
         * to complete the job. 
         * Input: Filter in XML format.
         * Output: Filter in SQL format.
         */		
		private string ProcessFilter(string i_sFilterString, ArrayList i_oParameterValues)
		{
			string sQueryString = null;
			XmlDocument oXmlDoc = new XmlDocument();
			oXmlDoc.XmlResolver = null;
			oXmlDoc.LoadXml(i_sFilterString);
			// Get the Parent Node
			if (oXmlDoc.HasChildNodes)
			{			
				foreach (XmlNode oChildNode in oXmlDoc.ChildNodes) 
				{
					if (oChildNode.Name.Equals("l"))
						sQueryString = sQueryString + "(" + ProcessLogical(oChildNode, i_oParameterValues)+")";
					else
						if (oChildNode.Name.Equals("c"))
						sQueryString = sQueryString + ProcessCondition(oChildNode, i_oParameterValues);
				}
			}
			oXmlDoc = null;
			return sQueryString;	
		}
		
        /*
         * This helper function will process "Logical" opertor. Recursive 
         * it will call itself and together with callingHelper function 
         * will process the entire structured XML.
         * Input: xmlNode which will contain the xml node being processed, 
         *          list which will be updated progresivly with each sql element.
         */
		private string ProcessLogical(XmlNode oNode, ArrayList i_oParameterValues)
		{
			string sOperator =null;
			string sSqlString =null; 
			sOperator = oNode.FirstChild.InnerText;
			sSqlString  ="";
			foreach (XmlNode oChildNode in oNode.ChildNodes) 
			{
				if (oChildNode.Name.Equals("l"))
				{
					if (sSqlString.Equals(""))
						sSqlString = sSqlString + "(" + ProcessLogical(oChildNode, i_oParameterValues)+")";
					else
						sSqlString = sSqlString  + sOperator+ "(" + ProcessLogical(oChildNode, i_oParameterValues) + ")";
                    
				}
				else
					if (oChildNode.Name.Equals("c"))
					if (sSqlString.Equals(""))
						sSqlString = ProcessCondition(oChildNode, i_oParameterValues);
					else
						sSqlString = sSqlString  + sOperator+ ProcessCondition(oChildNode, i_oParameterValues);				
			}
			return sSqlString;
		}
						
        /*
         * This helper function will process "Condition" opertor. 
         * It will update the where clause progresivly with each element.
         * Input: xmlNode which will contain the xml node being processed, 
         *          list which will be updated progresivly with each sql element.
         * Output: String will contain processed where condition.
         */
		private string ProcessCondition(XmlNode oNode, ArrayList i_oParameterValues)
		{	
			string sOperator = null;
			string sName = null;
			string sValue = null;
			foreach(XmlNode oChildNode in oNode.ChildNodes)
			{
				switch(oChildNode.Name)
				{
					case "op":
						switch(oChildNode.InnerText)
						{
							case "ne":
								sOperator = "<>";
								break;
							case "eq":
								sOperator = "=";
								break;
							case "lt":
								sOperator = "<";
								break;
							case "gt":
								sOperator = ">";
								break;
							case "le":	
								sOperator = "<=";
								break;
							case "ge":	
								sOperator = ">=";
								break;						
						}
						break;
					case "n":
						sName = oChildNode.InnerText;
						break;
					case "v":
                        sValue = oChildNode.InnerText;
                        break;
				}
			}
			ConvertDatatype(ref sName, sValue, i_oParameterValues);
			return "(" + GetFieldName(sName)+ sOperator + "?)";
		}
			
     /* This helper function will convert the datatype of the value with
      * respect to name recievd
      * Input: Name and value of condition
      * IOut: List - will be updated with local values.
      */
		private void ConvertDatatype(ref string i_sName, string i_sValue, ArrayList i_oParameterValues)
		{
			Type oTypeReturn = GetReturnType(ref i_sName);
			ArrayList oParameterValues = new ArrayList();
			switch(oTypeReturn.Name)
			{
				case "Int32":
					oParameterValues.Add(i_sName);
					oParameterValues.Add(Convert.ToInt32(i_sValue));
					i_oParameterValues.Add(oParameterValues);
					break;
				case "Int64":
					oParameterValues.Add(i_sName);
					oParameterValues.Add(Convert.ToInt64(i_sValue));
					i_oParameterValues.Add(oParameterValues);
					break;
				case "String":
					oParameterValues.Add(i_sName);
					oParameterValues.Add(i_sValue);
					i_oParameterValues.Add(oParameterValues);
					break;
				case "DateTime":
					oParameterValues.Add(i_sName);
					oParameterValues.Add(GetDate(i_sValue));
					i_oParameterValues.Add(oParameterValues);
					break;
				case "Double":
					oParameterValues.Add(i_sName);
					oParameterValues.Add(Convert.ToDouble(i_sValue));
					i_oParameterValues.Add(oParameterValues);
					break;
				case "Boolean":
					oParameterValues.Add(i_sName);
					if (Convert.ToBoolean(i_sValue))
						oParameterValues.Add(1);
					else if (Convert.ToBoolean(i_sValue) == false)
						oParameterValues.Add(0);
					i_oParameterValues.Add(oParameterValues);
					break;
			}
		}
		
        /*
         * Input: string which will be converted into date
         * Output: Variable of type "Date".
         */
		private DateTime GetDate(string i_sValue)
		{
            DateTime oDate;
			string[] asData = SplitString(i_sValue,'T');
			string[] asDate = SplitString(asData[0],'-');
			int iYear = Convert.ToInt32(asDate[0]);
			int iMonth = Convert.ToInt32(asDate[1]);
			int iDate = Convert.ToInt32(asDate[2]);
			string[] asTime = SplitString(asData[1],':');
			int iHour = Convert.ToInt32(asTime[0]);
			int iMinute = Convert.ToInt32(asTime[1]);
			int iSecond = Convert.ToInt32(asTime[2]);
			oDate = new DateTime(iYear, iMonth, iDate, iHour, iMinute, iSecond);
			return oDate;
		}

        /*
         * This function is responsible for query for function count and sum
         * Input: ListRequest. which contains input for select query
         * Output: double value containing result.
         */
		public double GetQuantity(ListRequest i_oRequest)
		{
			string[] asSelects;
			string sSelect = null;
			string sFrom = null;
			string sJoin = null;
			string sWhereClause = null;
			ArrayList oParameterValues = new ArrayList();
            double dRetValue = 0.0;
			try
			{
			  asSelects = SplitString(i_oRequest.GetSelection(),',');
			// Check the Select using Sum() or Count()
			  int iStartIndex = asSelects[0].IndexOf('(')+1;
			  int length = asSelects[0].Length - 1 - iStartIndex;
			  string sArgument = asSelects[0].Substring(iStartIndex,length);
			  if (sArgument.Equals("*"))
			  {}
			  else
				  asSelects[0] = asSelects[0].Replace(sArgument+")",SplitString(asSelects[0],'.')[1]);
			  i_oRequest.m_sSelection = asSelects[1]; //remove any selection values if passed
			  GetFrom(ref sFrom ,SplitString(asSelects[1],'.'));
                  	if (TableMapping.oMapping.Contains(asSelects[1].Trim()))
						{
							string sValue  = (string)TableMapping.oMapping[asSelects[1]];
							string[] asValues = SplitString(sValue,'.');
							if (sSelect == null)
								sSelect = asValues[1];
							else
								sSelect = sSelect +","+ asValues[1];
							if (sJoin == null)
                            {
                                if (i_oRequest.m_sJoinType == null)
							        sJoin = CreateJoin(asValues,sFrom);
                                else
                                {
                                    sJoin = CreateJoin(asValues,sFrom,i_oRequest.m_sJoinType);
                                }
                            }
							else
                            {
                                if (i_oRequest.m_sJoinType == null)
							        sJoin = sJoin + CreateJoin(asValues,sFrom);
                                else
                                {
                                    sJoin = sJoin + CreateJoin(asValues,sFrom,i_oRequest.m_sJoinType);
                                }
                            }
						}
				if(i_oRequest.m_sFilterXml != null)
					sWhereClause = " where " + ProcessFilter(i_oRequest.m_sFilterXml,oParameterValues);
				sSelect = "select "+ asSelects[0]+ " from "+ sFrom +" "+ sJoin + " " + sWhereClause;
				OleDbConnection oConnection = GetConnection();
			oConnection.Open();
			try
			{
			OleDbCommand oCommand = new OleDbCommand(sSelect,oConnection);
			ListAddParameters(oCommand,oParameterValues);
			if ((oCommand.ExecuteScalar().Equals(DBNull.Value)))
			  dRetValue = 0;
		    else
                dRetValue = Convert.ToDouble(oCommand.ExecuteScalar());
			}
			finally
			{
			oConnection.Close();
			}
			return dRetValue;
			}
			catch
			{
				throw;
			}
		}
			
        /*
         * This function is responsible for query for function count and sum
         * Input: ListRequest. which contains input for select query
         * Output: long value containing result.
         */
		public long GetCount(ListRequest i_oRequest)
		{
			string[] asSelects;
			string sSelect = null;
			string sFrom = null;
			string sJoin = null;
			string sWhereClause = null;
			ArrayList oParameterValues = new ArrayList();
			try
			{
                long lRetValue = 0;
			  asSelects = SplitString(i_oRequest.GetSelection(),',');
			// Check the Select using Sum() or Count()
			  int iStartIndex = asSelects[0].IndexOf('(')+1;
			  int length = asSelects[0].Length - 1 - iStartIndex;
			  string sArgument = asSelects[0].Substring(iStartIndex,length);
			  if (sArgument.Equals("*"))
			  {}
			  else
				  asSelects[0] = asSelects[0].Replace(sArgument+")",SplitString(asSelects[0],'.')[1]);
			  i_oRequest.m_sSelection = asSelects[1]; //remove any selection values if passed
			  GetFrom(ref sFrom ,SplitString(asSelects[1],'.'));
                  	if (TableMapping.oMapping.Contains(asSelects[1].Trim()))
						{
							string sValue  = (string)TableMapping.oMapping[asSelects[1]];
							string[] asValues = SplitString(sValue,'.');
							if (sSelect == null)
								sSelect = asValues[1];
							else
								sSelect = sSelect +","+ asValues[1];
							if (sJoin == null)
                            {
                                if (i_oRequest.m_sJoinType == null)
							        sJoin = CreateJoin(asValues,sFrom);
                                else
                                {
                                    sJoin = CreateJoin(asValues,sFrom,i_oRequest.m_sJoinType);
                                }
                            }
							else
                            {
                                if (i_oRequest.m_sJoinType == null)
							        sJoin = sJoin + CreateJoin(asValues,sFrom);
                                else
                                {
                                    sJoin = sJoin + CreateJoin(asValues,sFrom,i_oRequest.m_sJoinType);
                                }
                            }
						}
				if(i_oRequest.m_sFilterXml != null)
					sWhereClause = " where " + ProcessFilter(i_oRequest.m_sFilterXml,oParameterValues);
				sSelect = "select "+ asSelects[0]+ " from "+ sFrom +" "+ sJoin + " " + sWhereClause;
				
				OleDbConnection oConnection = GetConnection();
			oConnection.Open();
			try
			{
			OleDbCommand oCommand = new OleDbCommand(sSelect,oConnection);
			ListAddParameters(oCommand,oParameterValues);
			if ((oCommand.ExecuteScalar().Equals(DBNull.Value)))
			  lRetValue = 0;
		    else
                lRetValue = Convert.ToInt64(oCommand.ExecuteScalar());
			}
			finally
			{
			oConnection.Close();
			}
			return lRetValue;
			}
			catch
			{
				throw;
			}
		}
		
        /*
         * This sub function checks the return type of the field from TO's
         * Input: Condition Field
         * Output: Return type of the field
         */
        private Type GetReturnType(ref string i_sField)
		{
			string[] asClass = SplitString(i_sField,'.');
            Assembly oAssembly = Assembly.LoadWithPartialName("SolraLio.RFID.TO");
			if (TableMapping.oMapping.Contains(i_sField.Trim()))
			{
				string[] asValues = SplitString((string)TableMapping.oMapping[i_sField],'.');
				asClass[0] = asValues[0];
				i_sField = asClass[0] + "." + asClass[1];
			}
            Type oType = oAssembly.GetType("com.solralio.scm.rfid.to." + asClass[0], true);
			MethodInfo oClassMethod = oType.GetMethod("Get" + asClass[1]);
			return oClassMethod.ReturnType;
		}

        /*
         * This function addes parameter to the sql command
         * Input: OleDbCommand, ArrayList contaning list of parameters
         * Output: OleDbCommand is populated with parameters
         */
		private void ListAddParameters(OleDbCommand i_oCommand, ArrayList i_oParameterValues)
		{
			//Iterator
			IEnumerator oEnum = i_oParameterValues.GetEnumerator();
			while(oEnum.MoveNext())
				i_oCommand.Parameters.Add("@"+GetFieldName(((ArrayList) oEnum.Current)[0].ToString()),((ArrayList) oEnum.Current)[1]);
		}

        /*
         * This function executes RDBMS insert statement
         * Input: BaseTO transfer object
         * Output: None.
         */
        public void Create(BaseTO i_oTO)
		{
			string sSql;
			OleDbConnection oConnection;
			OleDbCommand oCommand;
			try
			{
				string sTableName = i_oTO.GetType().Name;
				sTableName = sTableName.Substring(0,sTableName.Length-2);
				ICollection keys = i_oTO.GetKeys();
				sSql = SqlInsert(sTableName,keys);
				oConnection = GetConnection();				
				oCommand = GetCommand();
				oCommand.CommandText = sSql;
				AddInsertParameters(i_oTO,oCommand);
				oCommand.Connection = oConnection;
				oConnection.Open();
				try
				{
				oCommand.ExecuteNonQuery();
				}
				finally
				{
				oConnection.Close();
				}
			}
			catch (DataException)
			{
				throw;
			}
			catch (Exception)
			{
				throw;
			}
		}
		
        /*
         * This function will update the database entries
         * Input: BaseTO transfer object
         * Output: It will return "0" or "1" depending on operation.
         */
		public int Update(BaseTO i_oTO)
		{
			string sSql;
			int iRetVal;
			OleDbConnection oConnection;
			OleDbCommand oCommand;
			string sTableName = i_oTO.GetType().Name;
			sTableName = sTableName.Substring(0,sTableName.Length-2);			
			ICollection keys = i_oTO.GetKeys();
			ArrayList primarykeys = i_oTO.GetPrimaryKeys();
			sSql = sqlUpdate(sTableName,keys,primarykeys) +" where "+ ProcessUpdFilter(primarykeys);
			oConnection = GetConnection();
			oCommand = GetCommand();
			oCommand.CommandText = sSql;
			AddUpdateParameters(i_oTO,oCommand);
			oCommand.Connection = oConnection;			
			oConnection.Open();
			try
			{
			iRetVal = oCommand.ExecuteNonQuery();
			}
			finally
			{
			oConnection.Close();
			}
			return iRetVal;
		}

        /*
         * This function will get rid of comma(",") from primary keys. 
         * Input: Arraylist conataing primary keys.
         * Output: String containing keys.
         */
		private string ProcessUpdFilter(ArrayList i_oPrimaryKeys)
		{
			string sFilter = null;
			IEnumerator TOEnum = i_oPrimaryKeys.GetEnumerator();
			while (TOEnum.MoveNext())
			{
				if (sFilter == null)
					sFilter = ((string) TOEnum.Current + "=?");
				else
					sFilter = sFilter + " and " + ((string) TOEnum.Current+ "=?");
			}
			return sFilter;
		}
					
        /*
         * This function will delete the entries from database. It will
         * ignore the "DeleteException". It will throw application are other
         * exceptions.
         * Input: Table name and id to be deleted
         * Output: ArrayList will contain the exceptions thrown by the function.
         */
		public ArrayList Delete(string i_sTOName, ArrayList i_oIds)
		{
    		ArrayList oExceptions = new ArrayList();
			string sError = null;
			i_sTOName = i_sTOName.Substring(0,i_sTOName.Length-2);
		    string sSql = null;
		    ArrayList oParameters = new ArrayList();
			IEnumerator oEnum = i_oIds.GetEnumerator();
            if (i_oIds.Count > 0)
            {
                OleDbConnection oConnection = null;
                OleDbCommand oCommand;
                Boolean bExceptionFlag = true;
                Boolean bAppexceptionflag = false;
                oConnection = GetConnection();
                oCommand = GetCommand();
                oConnection.Open();
                oCommand.Connection = oConnection;
                while (oEnum.MoveNext())
                {
                    try
                    {
                        oCommand.Parameters.Clear();
                        oParameters.Clear();
                        string strWhereClause = null;
                        strWhereClause = " where " + ProcessDelFilter((Hashtable)oEnum.Current,oParameters);
                        sSql = "delete from " + i_sTOName + strWhereClause;
                        oCommand.CommandText = sSql;
                        ListAddParameters(oCommand,oParameters);
                        oCommand.ExecuteNonQuery();
                    }
                    catch (OleDbException e)
                    {
                        bExceptionFlag = false;
                        if (sError == null)
                            sError = e.ToString();
                    }
                    catch (Exception e)
                    {
                        bAppexceptionflag = true;
                        if (sError == null)
                            sError = e.ToString();
                    }
                }
                oConnection.Close();
                //bExceptionFlag is to send the messages when successive row in the listview tries to delete even though primarykeys exists
                if (!bExceptionFlag)
                    throw new DeleteException(sError);
                if (bAppexceptionflag)
                    throw new Exception(sError);
            }
			return oExceptions;
		}

        public void Delete(string i_sTOName, string i_sFilter)
        {
            ArrayList oParameterValues = new ArrayList();
            string sFrom = null;
            string sWhereClause = null;
            string sDelete = null;
            GetFrom(ref sFrom ,SplitString(i_sTOName,'.'));
            sWhereClause = ProcessFilter(i_sFilter,oParameterValues);
            sDelete = "Delete from " + sFrom + " where " + sWhereClause;
            OleDbConnection oConnection = GetConnection();
		    oConnection.Open();
		    try
		    {
		    OleDbCommand oCommand = new OleDbCommand(sDelete,oConnection);
		    ListAddParameters(oCommand,oParameterValues);
	        oCommand.ExecuteNonQuery();
		    }
		    finally
		    {
            oConnection.Close();
		    }
        }

        /*
         * This function is responsible for creating delete SQL from id's
         * It will append Table name with appropriate id name.
         * Input: Table name and id.
         *          OUTPUT: ArrayList containing parameters. 
         */
		private string ProcessDelFilter(Hashtable i_oIds, ArrayList i_oParameterValues)
		{
			string key = null;
			string val = null;
			string del_condition = null;
			ICollection vKeys = i_oIds.Keys;
		    IEnumerator vEnum = vKeys.GetEnumerator();
		    while(vEnum.MoveNext())
				{
					key = (string) vEnum.Current;
					val = i_oIds[key].ToString();
					ConvertDatatype(ref key, val, i_oParameterValues);
					if (del_condition == null)
						del_condition = (GetFieldName((string)vEnum.Current) +"=?");
					else
						del_condition = del_condition + " and " + (GetFieldName((string)vEnum.Current) + "=?");
				}		
			return del_condition;
		}
		
        /*
         * This function will formulate the SQL insert statement
         * Input: Table to be inserted, Keys of the TO.
         * Output: String containing SQL insert statement.
         */
		private string SqlInsert(string i_sTableName,ICollection i_sKeys)
		{
			string sValues = "";
			string sColumn = "";
			string sRetString = "";
			IEnumerator oEnum = i_sKeys.GetEnumerator();
			while(oEnum.MoveNext())			
			{
				if (sColumn.Equals(""))
				{
					sColumn = (string)oEnum.Current;
					sValues = "?";
				}
				else
				{
					sColumn = sColumn + ","+ (string)oEnum.Current;
					sValues = sValues + ",?";
				}
			}
			sColumn = "("+sColumn +")";
			sValues = "("+sValues+")";
			sRetString = "insert into "+ i_sTableName+ sColumn + " values" + sValues;
			return sRetString;
		}

        /*
         * This function will formulate the SQL update statement
         * Input: Table to be updated, Keys of the TO.
         * Output: String containing SQL update statement.
         */
    	private string sqlUpdate(string i_sTableName,ICollection i_sKeys,ArrayList i_oPrimaryKeys)
		{
			string sUpdates = "";
			IEnumerator oEnum = i_sKeys.GetEnumerator();
			while(oEnum.MoveNext())
			{
				if (!i_oPrimaryKeys.Contains(oEnum.Current))
				{
					 if (sUpdates.Equals(""))
						 sUpdates = (string)oEnum.Current+"=?";
					 else
						 sUpdates = sUpdates +","+ (string)oEnum.Current+"=?";
				}
			}
			sUpdates = "Update "+ i_sTableName + " set "+ sUpdates;
			return sUpdates;
		}

		/*
		 * This function will add parameter to sql prepared statement
		 */
		private void AddInsertParameters(BaseTO i_oBaseTO, OleDbCommand i_oCommand)
		{
			ICollection keys = i_oBaseTO.GetKeys();
			IEnumerator keyEnum = keys.GetEnumerator();
			while(keyEnum.MoveNext())
			{
				Type oType = i_oBaseTO.GetType((string)keyEnum.Current);
				if (oType!=null)
				{
					switch (oType.Name)
					{
						case "DateTime":
							i_oCommand.Parameters.Add("@"+keyEnum.Current,i_oBaseTO.Get((string)keyEnum.Current));
							break;
						case "Int32":
							i_oCommand.Parameters.Add("@"+keyEnum.Current,i_oBaseTO.GetInt((string)keyEnum.Current));
							break;
						case "Int64":
							i_oCommand.Parameters.Add("@"+keyEnum.Current,i_oBaseTO.GetLong((string)keyEnum.Current));
							break;
						case "String":
							i_oCommand.Parameters.Add("@"+keyEnum.Current,i_oBaseTO.GetString((string)keyEnum.Current));
							break;
						case "Boolean":
							i_oCommand.Parameters.Add("@"+keyEnum.Current, GetIntFromBool(i_oBaseTO.GetBool((string)keyEnum.Current)));
							break;
						case "Double":
							i_oCommand.Parameters.Add("@"+keyEnum.Current, i_oBaseTO.GetDouble((string)keyEnum.Current));
							break;
					}
				}								
				else
					i_oCommand.Parameters.Add("@"+keyEnum.Current, null);
			}
		}

		/*
		 * This function will add parameter from BaseTO to OleDbCommand
		 */
		private void AddUpdateParameters(BaseTO i_oBaseTO, OleDbCommand i_oCommand)
		{
			ICollection keys = i_oBaseTO.GetKeys();
			IEnumerator keyEnum, primaryKeyEnum;
			ArrayList primaryKeys = i_oBaseTO.GetPrimaryKeys();
			keyEnum = keys.GetEnumerator();
			while(keyEnum.MoveNext())
				if (!primaryKeys.Contains((string)keyEnum.Current))
				{
					Type oType = i_oBaseTO.GetType((string)keyEnum.Current);
					if (oType!=null)
					{
						switch (oType.Name)
						{
							case "DateTime":
								i_oCommand.Parameters.Add("@"+keyEnum.Current,i_oBaseTO.Get((string)keyEnum.Current));
								break;
							case "Int32":
								i_oCommand.Parameters.Add("@"+keyEnum.Current,i_oBaseTO.GetInt((string)keyEnum.Current));
								break;
							case "Int64":
								i_oCommand.Parameters.Add("@"+keyEnum.Current,i_oBaseTO.GetLong((string)keyEnum.Current));
								break;
							case "String":
								i_oCommand.Parameters.Add("@"+keyEnum.Current,i_oBaseTO.GetString((string)keyEnum.Current));
								break;
							case "Boolean":
								i_oCommand.Parameters.Add("@"+keyEnum.Current, GetIntFromBool(i_oBaseTO.GetBool((string)keyEnum.Current)));
								break;
							case "Double":
								i_oCommand.Parameters.Add("@"+keyEnum.Current, i_oBaseTO.GetDouble((string)keyEnum.Current));
								break;
						}
					}								
					else
						i_oCommand.Parameters.Add("@"+keyEnum.Current, null);
				}			
			primaryKeyEnum = primaryKeys.GetEnumerator();
			while(primaryKeyEnum.MoveNext())
			{
				Type oType = i_oBaseTO.GetType((string)primaryKeyEnum.Current);
				switch (oType.Name)
				{
					case "DateTime":
						i_oCommand.Parameters.Add("@"+primaryKeyEnum.Current,i_oBaseTO.Get((string)primaryKeyEnum.Current));
						break;
					case "Int32":
						i_oCommand.Parameters.Add("@"+primaryKeyEnum.Current,i_oBaseTO.GetInt((string)primaryKeyEnum.Current));
						break;
					case "Int64":
						i_oCommand.Parameters.Add("@"+primaryKeyEnum.Current,i_oBaseTO.GetLong((string)primaryKeyEnum.Current));
						break;
					case "String":
						i_oCommand.Parameters.Add("@"+primaryKeyEnum.Current,i_oBaseTO.GetString((string)primaryKeyEnum.Current));
						break;
					case "Boolean":
						i_oCommand.Parameters.Add("@"+primaryKeyEnum.Current, GetIntFromBool(i_oBaseTO.GetBool((string)primaryKeyEnum.Current)));
						break;
					case "Double":
						i_oCommand.Parameters.Add("@"+primaryKeyEnum.Current, i_oBaseTO.GetDouble((string)primaryKeyEnum.Current));
						break;
				}				
			}
		}

        public int GetIntFromBool(bool i_bValue)
        {
            if (i_bValue)
                return 1;
            else
                return 0;
        }
		/*
		 * This function will return connection entry
		 */
		private OleDbConnection GetConnection()
		{
			return new OleDbConnection(m_oConnection.GetConnectionString());
		}
		
		/*
		 * This function will return data adapter
		 */
		private OleDbDataAdapter GetDataAdapter(string i_sSelectQuery, OleDbConnection i_oConnection)
		{
            return new OleDbDataAdapter(i_sSelectQuery,i_oConnection);
		}
		
		/*
		 * This function will return command object
		 */
		private OleDbCommand GetCommand()
		{
			return new OleDbCommand();
		}	

        /*
         * This function will return object[] array containing the passwd template
         * and the variables of particular container
         * Input: template id defined by the user through the application, sql, containerId
         * Output: object[] array containing the passwd template and the
         *         variables of particular container
         */
		public string[] GetPrinterData(int i_iTemplateId, string i_sSql, string[] i_aKeys, string[] i_aValues)
		{
			OleDbConnection oConnection;
			OleDbCommand oCommand;
			OleDbDataAdapter oDataAdapter ;
			DataSet oDataSet = null;
			ArrayList oList = null;
			string[] sStringVals = null;
			string[] asVariables = null;
			int iSize = 0;
			string sName = "";
			string sActualSql = "";
			StringBuilder sVarDetail = null ;
			try
			{
				sActualSql = GetActualSql(i_sSql,i_aKeys,i_aValues);
				oConnection = GetConnection();
				oCommand = new OleDbCommand(sActualSql,oConnection);
				oDataAdapter = new OleDbDataAdapter(oCommand);
				oDataSet = new DataSet();
				oDataAdapter.Fill(oDataSet, "ContainerDetail");
				if ( (oDataSet != null) && (oDataSet.Tables[0].Rows.Count>0))
				{
					oList = GetTemplateData(i_iTemplateId);
					iSize = oList.Count;
					if (iSize > 0)
					{
						sStringVals = new string[oDataSet.Tables[0].Rows.Count];
						for (int iRow = 0; iRow < oDataSet.Tables[0].Rows.Count; iRow++)
						{
							sVarDetail = new StringBuilder();
							for (int iCol = 0; iCol < iSize; iCol++)
							{
								asVariables = (string[]) oList[iCol];
								sName = asVariables[1].Remove(0,1);
								sVarDetail.Append("<variable name=\"");
								sVarDetail.Append(asVariables[0]);
								sVarDetail.Append("\" value=\"");
								sVarDetail.Append(sName);
								sVarDetail.Append("\">");
								sVarDetail.Append(oDataSet.Tables[0].Rows[iRow][sName].ToString());
								sVarDetail.Append("</variable>");
							}
							sStringVals[iRow] = sVarDetail.ToString();
						}
					}
				}
				return sStringVals;
			}
			catch (InvalidConstraintException)
			{
				throw	;
			}
			catch(Exception)
			{
				throw ;
			}
		}
        /// <summary>
        /// Helper function to Replace case-insensitively
        /// </summary>
        /// <param name="i_sFullString"></param>
        /// <param name="i_sOldString"></param>
        /// <param name="i_sNewString"></param>
        /// <returns></returns>
        public static string CaseInsensitiveReplace(string i_sFullString, string i_sOldString,
            string i_sNewString)
        {
            string sFullString = i_sFullString;
            string sReturnString = "";
            sFullString = sFullString.ToUpper();
            i_sOldString = i_sOldString.ToUpper();
            int index = sFullString.IndexOf(i_sOldString);
            while (index >= 0)
            {
                sReturnString = sReturnString + i_sFullString.Substring(0, index) + i_sNewString;
                i_sFullString = i_sFullString.Substring(index + i_sOldString.Length);
                sFullString = sFullString.Substring(index + i_sOldString.Length);
                index = sFullString.IndexOf(i_sOldString);
            }
            sReturnString = sReturnString + i_sFullString;
            return sReturnString;
        }

        /// <summary>
        /// To Update Container Status to Printed.
        /// </summary>
        /// <param name="i_lPrintBy">Contaniner_ID, Order_Line_ID or Order_ID to be printed</param>
        /// <param name="i_sOrderID">Order_ID</param>
        /// <param name="i_sOrderLineId">Order_Line_ID</param>
        /// <param name="i_sContainerId">Container_ID</param>
        public int UpdateContainerStatusToPrint(int i_lPrintBy, string i_sOrderID, string i_sOrderLineId, string i_sContainerId)
        {
            string sFilterCond;
            switch (i_lPrintBy)
            {
                case 30: //ContainerId
                    sFilterCond = " ID=" + Convert.ToInt64(i_sContainerId);
                    break;
                default:
                    sFilterCond = "ORDERID=" + Convert.ToInt64(i_sOrderID);
                    if (i_lPrintBy == 20) //ORDERLINE ID
                        sFilterCond = sFilterCond + " AND ORDERLINEID=" + Convert.ToInt64(i_sOrderLineId);
                    break;
            }
            sFilterCond = sFilterCond + " AND (STATUS=10 OR STATUS=15) ";
            string sQuery = "UPDATE CONTAINERDETAIL SET STATUS=15 where " + sFilterCond;            
            OleDbConnection oConnection = GetConnection();
			OleDbCommand oCommand = GetCommand();
			oCommand.CommandText = sQuery;
			oCommand.Connection = oConnection;
			oConnection.Open();
			try
			{
			return oCommand.ExecuteNonQuery();
			}
			finally
			{
			oConnection.Close();
			}
        }

        /// <summary>
        /// Update status of each containers in received status based on orderlineid
        /// </summary>
        /// <param name="i_lOrderLineId"></param>
        /// <param name="i_lStatus"></param>
        /// <returns></returns>
        public int UpdateEachStatus(long i_lOrderLineId, int i_lStatus)
        {
            string sSql = "UPDATE CONTAINERDETAIL SET STATUS = " + i_lStatus + " WHERE " +
            "ORDERLINEID = " + i_lOrderLineId + " AND CONTAINERTYPE = 15"
            + " AND STATUS = 5";
			OleDbConnection oConnection = GetConnection();
			OleDbCommand oCommand = GetCommand();
			oCommand.CommandText = sSql;
			oCommand.Connection = oConnection;
			oConnection.Open();
			int iRetVal = oCommand.ExecuteNonQuery();
			oConnection.Close();
            return iRetVal;
        }

        /*
         * This function will return ArrayList from template 
         * This will search the cache and if not found will
         * call database.
         * input: patricular Template id
         * Outut: ArrayList containing Template data
         */
        private ArrayList GetTemplateData(int i_iTemplateID)
        {
            ListRequest oLR = new ListRequest();
            DataSet oDataSet = null;
            ArrayList oList = null;
            string sName = "";
            string sVal = "";
            oList = GetTemplateLabelData(i_iTemplateID);
            if (oList == null)
            {
                oLR.m_sSelection = "LabelVariableTO.Name, LabelVariableTO.Val";
                oLR.m_sFilterXml = "<c><n>LabelVariableTO.LabelId</n><op>eq</op><v>" + i_iTemplateID + "</v></c>";
                oDataSet = GetList(oLR);
                if (oDataSet != null)
                {
                    oList = new ArrayList();
                    for (int i = 0; i < oDataSet.Tables[0].Rows.Count; i++)
                    {
                        sName = oDataSet.Tables[0].Rows[i]["Name"].ToString();
                        sVal = oDataSet.Tables[0].Rows[i]["Val"].ToString();
                        oList.Add(new string[] { sName, sVal });
                    }
                    CacheTemplateLabelData(i_iTemplateID, oList);
                }
            }
            return oList;
        }


        /// <summary>
        /// To Search and Replace actual Sql based on input identifiers. 
        /// </summary>
        /// <param name="i_sSql">OrderId, OrderLineId or ContainerId (as ?)</param>
        /// <param name="i_aKeys">key values sequence to determine Orderid,OrderLineid or ContainerId</param>
        /// <param name="i_aValues">OrderId, OrderLineId or ContainerId Values</param>
        /// <returns></returns>
        private string GetActualSql(string i_sSql, string[] i_aKeys, string[] i_aValues)
        {
            StringBuilder sActualSql = new StringBuilder(i_sSql);
            bool bOrderIdFound = false;
            bool bLineIdFound = false;
            bool bContIdFound = false;
            for (int i = 0; i < i_aKeys.Length; i++)
            {
                switch (i_aKeys[i])
                {
                    case "OrderId":
                        bOrderIdFound = true;
                        sActualSql  = new StringBuilder(CaseInsensitiveReplace(sActualSql.ToString(),"orderid=?", "orderid=" + Convert.ToInt64(i_aValues[i]) + " "));
                        break;
                    case "OrderLineId":
                        bLineIdFound = true;
                        sActualSql  = new StringBuilder(CaseInsensitiveReplace(sActualSql.ToString(),"orderlineid=?","orderlineid=" + Convert.ToInt64(i_aValues[i]) + " "));
                        break;
                    case "ContainerId":
                        bContIdFound = true;
                        sActualSql  = new StringBuilder(Regex.Replace(sActualSql.ToString(),@"(?<!\w)id=\?","id=" + Convert.ToInt64(i_aValues[i]) + " ",RegexOptions.IgnoreCase));
                        break;
                }
            }
            if (!bOrderIdFound)
                sActualSql  = new StringBuilder(CaseInsensitiveReplace(sActualSql.ToString(),"orderid=?", "orderid <> 0 "));
            if (!bLineIdFound)
                sActualSql  = new StringBuilder(CaseInsensitiveReplace(sActualSql.ToString(),"orderlineid=?", "orderlineid <> 0 "));
            if (!bContIdFound)
                sActualSql  = new StringBuilder(CaseInsensitiveReplace(sActualSql.ToString(),"id=?", "id <> 0 "));
            return sActualSql.ToString();
        }
        
        public DataSet GetDataSetFromQuery(string i_sSql)
        {
            OleDbConnection oConnection;
            OleDbCommand oCommand;
            OleDbDataAdapter oDataAdapter;
            DataSet oDataSet = null;
            oConnection = GetConnection();
            oCommand = new OleDbCommand(i_sSql, oConnection);
            oDataAdapter = new OleDbDataAdapter(oCommand);
            oDataSet = new DataSet();
            oDataAdapter.Fill(oDataSet);
            return oDataSet;
        }

        public DataSet GetDataSetFromQuery(string i_sSql, ArrayList i_oParameterValues)
        {
            OleDbConnection oConnection;
            OleDbCommand oCommand;
            OleDbDataAdapter oDataAdapter;
            DataSet oDataSet = null;
            oConnection = GetConnection();
            oCommand = new OleDbCommand(i_sSql, oConnection);
            ListAddParameters(oCommand, i_oParameterValues);
            oDataAdapter = new OleDbDataAdapter(oCommand);
            oDataSet = new DataSet();
            oDataAdapter.Fill(oDataSet);
            return oDataSet;
        }

        public DataSet GetDataSetFromQuery(string i_sSql, string i_sParamNames, string i_sParamValues)
        {
            ArrayList oParameterValues = new ArrayList();
            OleDbConnection oConnection;
            OleDbCommand oCommand;
            OleDbDataAdapter oDataAdapter;
            DataSet oDataSet = null;
            oConnection = GetConnection();
            oCommand = new OleDbCommand(i_sSql, oConnection);

            string[] asParamNamesArray = SplitString(i_sParamNames.Trim(), ',');
            string[] asParamValuesArray = SplitString(i_sParamValues.Trim(), ',');

            if (asParamNamesArray.Length == asParamValuesArray.Length)
            {
                for (int i = 0; i < asParamNamesArray.Length; i++)
                {
                    string sName = asParamNamesArray[i].Trim();
                    ConvertDatatype(ref sName, asParamValuesArray[i].Trim(), oParameterValues);        
                }                
            }
            else
            {
                return null;
            }

            ListAddParameters(oCommand, oParameterValues);
            oDataAdapter = new OleDbDataAdapter(oCommand);
            oDataSet = new DataSet();
            oDataAdapter.Fill(oDataSet);
            return oDataSet;

        }

        /// <summary>
        /// To update DataSet using the provided sql command.
        /// </summary>
        /// <param name="i_oChangedDs">ModifiedDataset</param>
        /// <param name="i_oSqlQuery">Sql query string</param>
        public void UpdateDataSet(ArrayList i_oChangedDs, ArrayList i_oSqlQuery)
        {
            try
            {
                if (i_oChangedDs.Count > 0)
                {
                    OleDbConnection oConnection;
                    OleDbCommand oCommand;
                    OleDbDataAdapter oDataAdapter;
                    DataSet oDataset = null;
                    oDataset = new DataSet();
                    oConnection = GetConnection();
                    for (int i = 0; i < i_oChangedDs.Count; i++)
                    {
                        oCommand = new OleDbCommand(i_oSqlQuery[i].ToString(), oConnection);
                        oDataAdapter = new OleDbDataAdapter(oCommand);
                        OleDbCommandBuilder cmdBuilder = new OleDbCommandBuilder(oDataAdapter);
                        oDataAdapter.Fill(oDataset);
                        oDataAdapter.Update(((DataSet)i_oChangedDs[i]).Tables[0]);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        public void DeleteChildRowsAndUpdate(DataSet i_oChangedDs, long[] i_oIds, string[] as_Query)
        {
            OleDbConnection oConnection = GetConnection();
            oConnection.Open();
            OleDbCommand oCommand = new OleDbCommand();
            oCommand.Connection = oConnection;
            OleDbTransaction oTransaction = oConnection.BeginTransaction();
            oCommand.Transaction = oTransaction;
            System.Data.DataSet oDataSet = new DataSet();
            OleDbDataAdapter oDataAdapter = new OleDbDataAdapter(oCommand);
            OleDbCommandBuilder oCmdBuilder = new OleDbCommandBuilder(oDataAdapter);
            try
            {
                for (int i = 0; i < i_oIds.Length; i++)
                {
                    for (int j = 0; j < as_Query.Length - 1; j++)
                    {
                        oCommand.CommandText = as_Query[j] + i_oIds[i] + ")";        
                        oCommand.ExecuteNonQuery();
                    }
                }
                oCommand.CommandText = as_Query[as_Query.Length - 1];
                oDataAdapter.Fill(oDataSet);
                  
                oDataAdapter.Update(i_oChangedDs.Tables[0]);
                oTransaction.Commit();
            }
            catch (DBConcurrencyException)
            {
                oTransaction.Rollback();
                throw;
            }
            catch (Exception e)
            {
                oTransaction.Rollback();
                throw e;
            }
            finally
            {
                oConnection.Close();
            }
        }

        public void UpdateDataSet(DataSet i_oChangedDs, string i_sSqlQuery)
        {
            OleDbConnection oConnection;
            oConnection = GetConnection();
            DataSet oDataset = new DataSet();
            OleDbCommand oCommand = new OleDbCommand(i_sSqlQuery, oConnection);
            OleDbDataAdapter oDataAdapter= new OleDbDataAdapter(oCommand);
	        OleDbCommandBuilder cmdBuilder = new OleDbCommandBuilder(oDataAdapter);
            try
            {
                oDataAdapter.Fill(oDataset);
                oDataAdapter.Update(i_oChangedDs.Tables[0]);
            }
            catch
            {
                throw;
            }
            finally
            {
            }
        }
  
        /// <summary>
        ///To fetch the Template cache for particular Template Id
        /// </summary>
        /// <param name="i_lTemplateId"></param>
        /// <returns>ArrayList of template data</returns>
        private static ArrayList GetTemplateLabelData(int i_lTemplateId)
        {
            ArrayList oList = null;
            if (m_oTemplateLabelDetails.Contains(i_lTemplateId))
                oList = (ArrayList)m_oTemplateLabelDetails[i_lTemplateId];
            return oList;
        }

        /// <summary>
        /// To Update cache for particular Template Id
        /// </summary>
        /// <param name="i_lTemplateId">Template Id</param>
        /// <param name="i_oList">List of Template data</param>
        private static void CacheTemplateLabelData(int i_lTemplateId, ArrayList i_oList)
        {
            lock (thisLock)
            {
                if (!m_oTemplateLabelDetails.Contains(i_lTemplateId))
                    m_oTemplateLabelDetails.Add(i_lTemplateId, i_oList);
            }
        }

        /// <summary>
        /// To Calculate and update the last serial number used by the company
		/// Domain logic for calculating the serial no.
		/// if RFID.Company.logicon=true then 
		/// if current serial number = serial number end then serial number start
		/// else current serial number = current serial number +qty else  RFID.Company.serrange_minnum;
        /// </summary>
        /// <param name="i_lCompanyID">CompanyId</param>
        /// <param name="i_lCount">Number of serial references needs to be incremented by</param>
        /// <param name="i_sEncodeType">Tag format(ex: SGTIN64, SGTIN96, SSCC64 or SSCC96)</param>
        /// <param name="lCompPrefixIndex">To find out whether the encode type is of SSCC or SGTIN by return value</param>
        /// <param name="sCompPrefix">CompanyId</param>
        /// <param name="lExtensionDigit">Extension digit</param>
        /// <param name="o_value">Current serial number value</param>
        /// <param name="o_error">resource message</param>
        public bool AutoIncrementCompany(long i_lCompanyID, long i_lCount, string i_sEncodeType,
                    ref int lCompPrefixIndex, ref string sCompPrefix, ref int lExtensionDigit, ref string o_value, ref string o_error)
        {
            bool bSerialUpdated = false;
            bool bForceFailure = false;
            int iCount = 1;
            string sEnd = "";
            OleDbConnection oConnection = GetConnection();			
			OleDbDataAdapter oDataAdapter = new OleDbDataAdapter();
			OleDbTransaction oTransaction = null;
			DataSet oDataSet = new DataSet();
			OleDbCommand oCommandSelect = new OleDbCommand("select ID, COMPANYPREFIXINDEX,COMPANYPREFIX,EXTENSIONDIGIT,SERIALREFERENCENEXT,SERIALREFERENCEEND from COMPANY where id="+i_lCompanyID);
			OleDbCommand oCommandUpdate = new OleDbCommand("update Company set SERIALREFERENCENEXT=? where id="+i_lCompanyID);
			oDataAdapter.SelectCommand = oCommandSelect;
			oDataAdapter.UpdateCommand = oCommandUpdate;
			oCommandSelect.Connection = oConnection;
			oCommandUpdate.Connection = oConnection;
			while(!bSerialUpdated)
			{
				try
				{
					oConnection.Open();						
					oDataSet.Clear();
					oTransaction = oConnection.BeginTransaction(IsolationLevel.RepeatableRead);
					oDataAdapter.SelectCommand.Transaction= oTransaction; 
					oDataAdapter.UpdateCommand.Transaction = oTransaction;
					oDataAdapter.Fill(oDataSet);
				
					if(oDataSet.Tables[0].Rows[0]["COMPANYPREFIXINDEX"] !=DBNull.Value)
                        lCompPrefixIndex = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["COMPANYPREFIXINDEX"]);
					else
					{
						if (i_sEncodeType.Equals("SSCC64"))
						{
							o_error = "lblNoCompPrefixIndex"; 
							oTransaction.Rollback();																	
							oConnection.Close();								
							return false;
						}
						else
							lCompPrefixIndex = 0;
					}
					if(oDataSet.Tables[0].Rows[0]["COMPANYPREFIX"] !=DBNull.Value)
						sCompPrefix = (string)oDataSet.Tables[0].Rows[0]["COMPANYPREFIX"];
					else
					{
						o_error = "lblNoCompPrefix";
						oTransaction.Rollback();																	
						oConnection.Close();					
						return false; 
					}
					if(oDataSet.Tables[0].Rows[0]["EXTENSIONDIGIT"] !=DBNull.Value)
					    lExtensionDigit = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["EXTENSIONDIGIT"]);
                    else
						lExtensionDigit = 0;	
					if(oDataSet.Tables[0].Rows[0]["SERIALREFERENCENEXT"] !=DBNull.Value)
                        o_value = oDataSet.Tables[0].Rows[0]["SERIALREFERENCENEXT"].ToString();
                    else
						o_value = "0";
					if(oDataSet.Tables[0].Rows[0]["SERIALREFERENCEEND"] !=DBNull.Value)
						sEnd = oDataSet.Tables[0].Rows[0]["SERIALREFERENCEEND"].ToString();
					else
						sEnd = "0";
					// Compare the End Serial Number for the vendor. If End is reached for 
					// the Vendor then break and sent a message
					if (Convert.ToInt64(o_value)+i_lCount -1 > Convert.ToInt64(sEnd))
					{
						// Exceeding Comp Prefix Serial no than the allocated Serial No Range
						o_error = "lblCompSerialExceed"; // Logic Off Company Serial No Exceed
						oTransaction.Rollback();																	
						oConnection.Close();					
						return false;
					}
					// Get the Next Serial No Reference. Check for the length is not give od for each.
					sEnd =  GetNextSerialReference(o_value, i_lCount);
					if (i_sEncodeType.Equals("SSCC96") && 
                        sEnd.Trim().Length + sCompPrefix.Trim().Length + lExtensionDigit.ToString().Length != 17)
					{
						// Exceeding Comp Prefix Serial no than the allocated Serial No Range
						o_error = "lblSerialReference";
						oTransaction.Rollback();																	
						oConnection.Close();					
						return false;
					}
					oDataSet.Tables[0].Rows[0]["SERIALREFERENCENEXT"] = sEnd;
					oDataAdapter.UpdateCommand.Parameters.Clear();
					oDataAdapter.UpdateCommand.Parameters.Add("@1",sEnd);
					oDataAdapter.Update(oDataSet);
					oTransaction.Commit();				
					oConnection.Close();					
					bSerialUpdated = true;				
				}
				catch (Exception e)
				{
					if (oConnection.State == ConnectionState.Open)
					{
						try
						{
							oTransaction.Rollback();
							oConnection.Close();
						}
						catch (Exception)
						{
						}
					}
					if (iCount == 10)
					{
						bSerialUpdated = true;
						bForceFailure = true;
						throw e;
					}
					else
						iCount++;
				}
			}  // End of While
			return !bForceFailure;
		}

        /// <summary>
        /// To Update the serial numbers used by the product
        /// Domain logic for calculating the serial no.
        /// if product.logicon=true then
        /// if current serial number = serial number end then serial number start
        /// else current serial number = current serial number +qty else  RFID.Company., product.serrange_minnum;
        /// </summary>
        /// <param name="i_lProductID">ProductId</param>
        /// <param name="i_sCompanyPrefix">CompanyPrefix</param>
        /// <param name="i_lCount">Number of serial refereces needs to be incremented by</param>
        /// <param name="i_sEncodeType">Tag format (ex: SGTIN64 Or SGTIN96)</param>
        /// <param name="i_bCommissionEaches">boolean specifies whether to use the per-each digit for added flexibility for same GTIN </param>
        /// <returns>ProductForCommission</returns>	
        public ProductForCommision AutoIncrementProduct(long i_lProductID, string i_sCompanyPrefix,
                    long i_lCount, string i_sEncodeType, bool i_bCommissionEaches)
        {
			ProductForCommision oProduct = new ProductForCommision();
			oProduct.bRetValue = true;
			oProduct.lCaseIndicatorDigit = 0;
			oProduct.lEachIndicatorDigit = 0;
			oProduct.lPalletIndicatorDigit = 0;
			oProduct.lSerialNumberLast = 1;
			oProduct.o_error="";
			oProduct.o_value=0;
			oProduct.sItemRef64="";
			oProduct.sItemRef96="";

            bool bSerialUpdated = false;
            bool bForceFailure = false;
            int iCount=1;
            oProduct.bRetValue = false;
            OleDbConnection oConnection = GetConnection();
            
			OleDbDataReader oDataReader = null;
			OleDbCommand oCommandSelect = new OleDbCommand("select ITEMREFERENCENUM96,ITEMREFERENCENUM64,PRODUCT.PALLETINDDIGIT PALLETINDDIGIT,PRODUCT.CASEINDDIGIT CASEINDDIGIT,PRODUCT.EACHINDDIGIT EACHINDDIGIT,SERIALNUMBERNEXT,SERIALNUMBEREND from PRODUCT where PRODUCT.id="+i_lProductID+"");
            OleDbCommand oCommandUpdate = new OleDbCommand("update PRODUCT set SERIALNUMBERNEXT=? where id="+i_lProductID+" and SERIALNUMBERNEXT = ?");
			oCommandSelect.Connection = oConnection;
			oCommandUpdate.Connection = oConnection;
			while(!bSerialUpdated)
			{
				try
				{
					oConnection.Open();
					oDataReader = oCommandSelect.ExecuteReader();
					oDataReader.Read();

					if(!oDataReader.IsDBNull(0))
                        oProduct.sItemRef96 = Convert.ToString(oDataReader.GetValue(0));
					if(!oDataReader.IsDBNull(1))
                        oProduct.sItemRef64 = Convert.ToString(oDataReader.GetValue(1));
					if (!oDataReader.IsDBNull(2)) 
						oProduct.lPalletIndicatorDigit = Convert.ToInt32(oDataReader.GetValue(2));
                    else 
						oProduct.lPalletIndicatorDigit = 0;

					if (i_sEncodeType =="SGTIN96")
					{
						if (oProduct.lPalletIndicatorDigit.ToString().Length + i_sCompanyPrefix.Length + oProduct.sItemRef96.Length !=13)
						{
							oProduct.o_error =  "lblItemReference";
							oProduct.bRetValue = false;
							oDataReader.Close();																	
							oConnection.Close();					
							return oProduct;
						}
					}
					else if (i_sEncodeType =="SGTIN64")
					{
						if (oProduct.lPalletIndicatorDigit.ToString().Length + i_sCompanyPrefix.Length + oProduct.sItemRef64.Length !=13)
						{
							oProduct.o_error =  "lblItemReference";
							oProduct.bRetValue = false;
							oDataReader.Close();																	
							oConnection.Close();					
							return oProduct;
						}
					}
					if (!oDataReader.IsDBNull(3))
						oProduct.lCaseIndicatorDigit = Convert.ToInt32(oDataReader.GetValue(3));
					else 
						oProduct.lCaseIndicatorDigit = 0;
					if (i_sEncodeType =="SGTIN96")
					{
						if (oProduct.lCaseIndicatorDigit.ToString().Length + i_sCompanyPrefix.Length + oProduct.sItemRef96.Length !=13)
						{
							oProduct.o_error =  "lblItemReference";
							oProduct.bRetValue = false;
							oDataReader.Close();																	
							oConnection.Close();					
							return oProduct;
						}
					}
					else if (i_sEncodeType =="SGTIN64")
					{
						if (oProduct.lCaseIndicatorDigit.ToString().Length + i_sCompanyPrefix.Length + oProduct.sItemRef64.Length !=13)
						{
							oProduct.o_error =  "lblItemReference";
							oProduct.bRetValue = false;
							oDataReader.Close();																	
							oConnection.Close();					
							return oProduct;
						}
					}
					if (!oDataReader.IsDBNull(4))
                        oProduct.lEachIndicatorDigit = Convert.ToInt32(oDataReader.GetValue(4));
                    else 
						oProduct.lEachIndicatorDigit = 0;
					if (i_bCommissionEaches)
						if (i_sEncodeType =="SGTIN96")
					{
						if (oProduct.lEachIndicatorDigit.ToString().Length + i_sCompanyPrefix.Length + oProduct.sItemRef96.Length !=13)
						{
							oProduct.o_error =  "lblItemReference";
							oProduct.bRetValue = false;
							oDataReader.Close();																	
							oConnection.Close();					
							return oProduct;
						}
					}
					else if (i_sEncodeType =="SGTIN64")
					{
						if (oProduct.lEachIndicatorDigit.ToString().Length + i_sCompanyPrefix.Length + oProduct.sItemRef64.Length !=13)
						{
							oProduct.o_error =  "lblItemReference";
							oProduct.bRetValue = false;
							oDataReader.Close();																	
							oConnection.Close();					
							return oProduct;
						}
					}
					if (!oDataReader.IsDBNull(5)) 
						oProduct.o_value = Convert.ToInt64(oDataReader.GetValue(5));
					else
						oProduct.o_value = 0;
					if (!oDataReader.IsDBNull(6)) 
						oProduct.lSerialNumberLast = Convert.ToInt64(oDataReader.GetValue(6)); 
					else 
						oProduct.lSerialNumberLast = 0;
					// Compare the End Serial Number for the vendor. If End is reached for 
					// the Vendor then break and sent a message
					if (oProduct.o_value + i_lCount -1 > oProduct.lSerialNumberLast)
					{
						// Exceeding Product Serial no than the allocated Serial No Range
						oProduct.o_error = "lblProdSerialExceed";		// Logic Off Product Serial No Exceed
						oProduct.bRetValue = false;
						oDataReader.Close();																	
						oConnection.Close();					
						return oProduct;
					}
					oDataReader.Close();
					oCommandUpdate.Parameters.Clear();
					oCommandUpdate.Parameters.Add("@1",(oProduct.o_value + i_lCount));
					oCommandUpdate.Parameters.Add("@2",oProduct.o_value);
					// Update to the latest serial reference number.
					if(oCommandUpdate.ExecuteNonQuery()==1)
						bSerialUpdated = true;
					else
					{
						if (iCount == 10) 
						{
							bSerialUpdated = true;
							bForceFailure = true;
						}
						else
							iCount++;
					}
					oConnection.Close();					
				}
				catch (Exception e)
				{
					if (oConnection.State == ConnectionState.Open)
					{
						try
						{
							oConnection.Close();
						}
						catch (Exception)
						{
						}
					}
					if (iCount == 10)
					{
						bSerialUpdated = true;
						bForceFailure = true;
						throw e;
					}
					else
						iCount++;
				}
			}  // End of While
			oProduct.bRetValue = !bForceFailure;
			return oProduct;
		} //End of Function

        /// <summary>
        /// To Update/Calculate the next serial number based on increment
        /// </summary>
        /// <param name="i_sSerialReference">current serial number</param>
        /// <param name="i_lQuantity">number of serial references needs to be incremented</param>
        /// <returns>next serial number</returns>
        private string GetNextSerialReference(string i_sSerialReference, long i_lQuantity)
        {
            int iSize = 0;
            long lNextIncrement = 0;
            string sRetValue = "";
            lNextIncrement = Convert.ToInt64(i_sSerialReference);
            lNextIncrement = lNextIncrement + i_lQuantity;
            sRetValue = lNextIncrement.ToString();
            iSize = sRetValue.Length;
            if (iSize < i_sSerialReference.Length)
            {
                iSize = i_sSerialReference.Length - iSize;
                for (int i = 0; i < iSize; i++)
                    sRetValue = "0" + sRetValue;
            }
            return sRetValue;
        }

		/// <summary>
		/// This method will update EPC & HumantReadableEPC based on order line id, order id & container type.
		/// </summary>
		/// <param name="i_lContainerType">Container Type</param>
		/// <param name="i_lProductID">Product ID</param>
		/// <param name="i_lCompanyID">Company ID</param>
		/// <param name="i_lOrderID">Order ID</param>
		/// <param name="i_lLineID">Order Line ID, -1 for Order Ids</param>
		/// <param name="i_lContainerID">Container Id</param>
		/// <param name="i_aTags">List of epc tags</param>
		/// <param name="i_aHumanRdbltags">List of Human redable epc tags</param>
		public void UpdateEPCContainerId(long i_lContainerType, long i_lProductID, long i_lCompanyID, long i_lOrderID, 
			                            long i_lLineID, long i_lContainerID, string[] i_aTags, string[] i_aHumanRdbltags)
		{
			int i = 0;
			long			lContainerId = 0;
			string			sContainerId = "";
			int				lContainerType = (int)i_lContainerType;
			bool			bFromBackend = false;
			bool			bContSpecific = i_lContainerID != -1;
			string			sSQLString = "";
			string			sOrderRelated = "";
			OleDbDataAdapter oDataAdapter = null;
			OleDbConnection oConnection = null;

			if (i_lLineID != -1)
				sOrderRelated = "AND CONT1.ORDERLINEID =" + i_lLineID + " "; 

			if (i_lContainerID != -1)
				sOrderRelated = sOrderRelated + "AND CONT1.ID =" + i_lContainerID + " ";

			if (i_lContainerID == -1)
			{
					sOrderRelated = sOrderRelated + "AND CONT1.STATUS = " + (int)RFIDStatus.Download + " ";
			}
			else
			{
					sOrderRelated = sOrderRelated + "AND ((CONT1.STATUS = " + (int)RFIDStatus.Download + ") OR " +
						"(CONT1.STATUS = " + (int)RFIDStatus.Pick + ") OR " +
						"(CONT1.STATUS = " + (int)RFIDStatus.Validate + ")) " ;
			}
			sSQLString = "select * from ((select CONT1.ID,CONT1.CONTAINERID,CONT1.FROMBACKEND,CONT1.STATUS, CONT1.ORDERLINEID, "+
				"CONT1.HUMANREADABLETAG,CONT1.EPCCONTAINERID from \t" +
				"CONTAINERDETAIL CONT1,RFIDORDERLINE where \t" +
				"CONT1.ORDERID =  " + i_lOrderID + " " +
				"AND RFIDORDERLINE.ORDERID = " +  i_lOrderID + " AND " +
				"CONT1.ORDERLINEID <> -1  " + 
				"AND RFIDORDERLINE.ID = CONT1.ORDERLINEID " +
				"AND RFIDORDERLINE.PRODUCTID = " + i_lProductID + " " +
				"AND RFIDORDERLINE.COMPANYID = " + i_lCompanyID + " " +
				sOrderRelated + "AND ( CONT1.CONTAINERTYPE = " + i_lContainerType + " OR " +
				" (CONT1.ISPARENT = 1  AND CONT1.PARENTTYPE = " + i_lContainerType + ")) " +
				") union all " +
				"(select CONT1.ID,CONT1.CONTAINERID,CONT1.FROMBACKEND,CONT1.STATUS, CONT1.ORDERLINEID, "+
				"CONT1.HUMANREADABLETAG,CONT1.EPCCONTAINERID from \t" +
				"CONTAINERDETAIL CONT1,RFIDORDERLINE where \t" +
				"CONT1.ORDERID =  " + i_lOrderID + " " +
				"AND RFIDORDERLINE.ORDERID = " +  i_lOrderID + " AND " +				  
				"CONT1.ORDERLINEID = -1  " + sOrderRelated + 
				"AND RFIDORDERLINE.PRODUCTID = " + i_lProductID + " " +
				"AND RFIDORDERLINE.COMPANYID = " + i_lCompanyID + " AND " +
				"RFIDORDERLINE.ID = ( SELECT MIN(CONT2.ORDERLINEID) FROM CONTAINERDETAIL CONT2 WHERE " + 
				"CONT2.PARENTID = CONT1.ID) AND ( CONT1.CONTAINERTYPE = " + i_lContainerType + " OR " +
				" (CONT1.ISPARENT = 1  " + 
				"AND CONT1.PARENTTYPE = " + i_lContainerType + ")) ))" + " X ";
            
			DataSet oDataSet = new DataSet();
			try
			{
				oConnection = GetConnection();
				oDataAdapter = new OleDbDataAdapter(sSQLString,oConnection);
				oDataAdapter.Fill(oDataSet);
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    for (i = 0; i < oDataSet.Tables[0].Rows.Count && i < i_aTags.Length; i++)
                    {
                        lContainerId = Convert.ToInt64(oDataSet.Tables[0].Rows[i]["Id"]);
                        sContainerId = oDataSet.Tables[0].Rows[i]["ContainerId"].ToString();
                        bFromBackend = Convert.ToBoolean(oDataSet.Tables[0].Rows[i]["FromBackend"]);
                        UpdateEPCTag(lContainerId, i_aTags[i],
                        i_aHumanRdbltags[i], sContainerId,
                        lContainerType, bFromBackend, bContSpecific);
                    } // End of For;
                } // End of If    
			}
			catch
			{
				throw;
			}
        }
		
		/// <summary>
		/// This method will update EPC & HumantReadableEPC based on container id & container type.
		/// </summary>
		/// <param name="i_lContainerId">Container Id</param>
		/// <param name="i_sEPCTag">EPC Tag</param>
		/// <param name="i_sHumanReadableTag">Human Readable EPC Tag</param>
		/// <param name="i_sHostContainerId">Container Id</param>
		/// <param name="i_lContainerType">Container Type</param>
		/// <param name="i_bFromBackend">FromBackend flag</param>
		/// <param name="i_bContSpecific">Container Specific flag</param>
		public void UpdateEPCTag(long i_lContainerId, string i_sEPCTag, string i_sHumanReadableTag,
			string i_sHostContainerId, int i_lContainerType,
			bool i_bFromBackend, bool i_bContSpecific)
		{
			if (i_bFromBackend && i_lContainerType == (int)RFIDConstants.RFIDContainerType.PALLET)
				UpdateOtherContainers(i_sHostContainerId, i_lContainerType,
					i_sEPCTag,i_sHumanReadableTag, i_bContSpecific);
		}
	
		/// <summary>
		/// This method will update other containers based on container id & container type and epc tag.
		/// </summary>
		/// <param name="i_sContainerId">Container Id</param>
		/// <param name="i_lContainerType">Container Type</param>
		/// <param name="i_sEpctag">EPC Tag</param>
		/// <param name="i_sHumanReadableTag">Human Readable EPC Tag</param>
		/// <param name="i_bContainerSpecific">boolean specifies whether container id spefic update</param>
		public void UpdateOtherContainers(string i_sContainerId, int i_lContainerType, string i_sEpctag, 
										  string i_sHumanReadableTag, bool i_bContainerSpecific)
		{
			int i = 0 ;
			long lContainerId = 0;
			long lOrderId = 0;
			long lOrderLineId = 0;
			DataSet				oDataSet = null;
			ContainerDetailTO	oContDetailTO = null;
			ListRequest			oListRequest = new ListRequest();
			oListRequest.m_sSelection = "ContainerDetailTO.Id, ContainerDetailTO.OrderID, ContainerDetailTO.OrderLineID, ContainerDetailTO.Status";	
			long lCompareOrderId  = 0;	
			long lCompareOrderLineId = 0;	
			int lStatus = 0;
            if(!i_bContainerSpecific )
				oListRequest.m_sFilterXml = "<l><op>and</op><c><n>ContainerDetailTO.ContainerID</n><op>eq</op><v>" + i_sContainerId +
					"</v></c><c><n>ContainerDetailTO.Status</n><op>eq</op><v>5</v></c><c><n>ContainerDetailTO.ContainerType</n><op>eq</op><v>" + i_lContainerType + "</v></c></l>";
			else
				oListRequest.m_sFilterXml = "<l><op>and</op><c><n>ContainerDetailTO.ContainerID</n><op>eq</op><v>" + i_sContainerId +
					"</v></c><c><n>ContainerDetailTO.Status</n><op>lt</op><v>20</v></c><c><n>ContainerDetailTO.ContainerType</n><op>eq</op><v>" + i_lContainerType + "</v></c></l>";
			oListRequest.m_sOrderBy = "ContainerDetailTO.OrderID,ContainerDetailTO.OrderLineID";
			oDataSet = GetList(oListRequest);
			if((oDataSet != null)&&(oDataSet.Tables[0].Rows.Count >0)) 
			{
				for (i = 0; i < oDataSet.Tables[0].Rows.Count; i++)
				{
					lContainerId = Convert.ToInt64(oDataSet.Tables[0].Rows[i]["ID"].ToString());
					lOrderId = Convert.ToInt64(oDataSet.Tables[0].Rows[i]["ORDERID"].ToString());
					lOrderLineId = Convert.ToInt64(oDataSet.Tables[0].Rows[i]["ORDERLINEID"].ToString());
					lStatus = Convert.ToInt16(oDataSet.Tables[0].Rows[i]["STATUS"].ToString());
					oContDetailTO = new ContainerDetailTO();
					oContDetailTO.SetId(lContainerId);
					oContDetailTO.SetEpcContainerId(i_sEpctag);
					oContDetailTO.SetHumanReadableTag(i_sHumanReadableTag);
					oContDetailTO.SetStatus((int)RFIDStatus.Pick);
					oContDetailTO.SetEditDate(System.DateTime.Now);
					oContDetailTO.SetEditWho(GetCurrentLoggedOnUser());
					Update(oContDetailTO); 
					if (lStatus == (int)RFIDStatus.Download)
				    {
					    if ((lOrderLineId != lCompareOrderLineId)||(lOrderId != lCompareOrderId))
				        {
						    UpdateOrderLineStatus(lOrderLineId,(int)RFIDStatus.Pick);
                            if (lOrderId != lCompareOrderId)
                                UpdateOrderStatus(lOrderId, (int)RFIDStatus.Pick);
					    }
					
				    }
				    lCompareOrderId = lOrderId;
				    lCompareOrderLineId = lOrderLineId;
                }
			} // End of If   
		}
		
		/// <summary>
		/// To Update all order lines status with the given order id to the specified status
		/// </summary>
		/// <param name="i_lOrderId">order id</param>
		/// <param name="i_lStatus">status</param>
		public void UpdateOrderLineStatusBasedOnOrderId(long i_lOrderId, int i_lStatus)
		{
			string sSQLString = "";
			try
			{
				OleDbConnection oConnection = GetConnection();
				oConnection.Open();
				sSQLString = "Update RFIDORDERLINE set LINESTATUS= " + i_lStatus + ", EDITDATE=?,EDITWHO=? where ORDERID= " + i_lOrderId +
                "  AND EXISTS (select ID from CONTAINERDETAIL where orderid  = " + i_lOrderId +
                " and  CONTAINERDETAIL.ORDERLINEID = RFIDORDERLINE.ID and STATUS > 5)"; 								

				OleDbCommand oCommand = new OleDbCommand(sSQLString,oConnection);
				oCommand.Parameters.Add ("@1",DateTime.Now);
				oCommand.Parameters.Add ("@2",GetCurrentLoggedOnUser());
				oCommand.ExecuteNonQuery();
				oConnection.Close();
			}
			catch(Exception e)
			{
					throw e;
			}		
		}

		/// <summary>
		/// To Update order Lines status
		/// </summary>
		/// <param name="i_lLineId">order line id</param>
		/// <param name="i_lStatus">status</param>
		public void UpdateOrderLineStatus(long i_lLineId, int i_lStatus)
		{
			try
			{
				RFIDOrderLineTO oLineTO = new RFIDOrderLineTO();
				oLineTO.SetId(i_lLineId);
				oLineTO.SetLineStatus(i_lStatus);
				oLineTO.SetEditDate(System.DateTime.Now);
				oLineTO.SetEditWho(GetCurrentLoggedOnUser());
				Update(oLineTO);
			}
			catch(Exception)
			{
				throw ;
			}		
		}

        /// <summary>
        /// To Update order status
        /// </summary>
        /// <param name="i_lOrderId">order id</param>
        /// <param name="i_lStatus">status</param>
        public void UpdateOrderStatus(long i_lOrderId, int i_lStatus)
        {
            RFIDOrderHeaderTO oOrderTO = new RFIDOrderHeaderTO();
            oOrderTO.SetId(i_lOrderId);
            oOrderTO.SetOrderStatus(i_lStatus);
            oOrderTO.SetEditDate(System.DateTime.Now);
            oOrderTO.SetEditWho(GetCurrentLoggedOnUser());
            Update(oOrderTO); 
        }       
        
		/// <summary>
		/// To identify the user logged on to the OS
		/// </summary>
		/// <returns>OS user name</returns>
		private string GetCurrentLoggedOnUser()
		{
			WindowsIdentity oWindowsIdentity = WindowsIdentity.GetCurrent();
			return oWindowsIdentity.Name;
		}

        public string GetConnectionString()
        {
            return m_oConnection.GetConnectionString();
        }

		public string GetUserId()
		{
			return m_oConnection.GetUserId();
		}

		public string GetPassword()
		{
			return m_oConnection.GetPassword();
		}
		public string GetDBType()
		{
			return m_oConnection.GetDBType();
		}
    }
}
