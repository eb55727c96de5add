/*
 * Holds a caller-supplied table of connection attributes and reads each one by a fixed key. It
 * builds a provider connection string whose layout depends on the database type. Initialize must
 * run before any getter or GetConnectionString, since the table is unset until then.
 */
using System;
using System.Collections;


namespace com.solralio.scm.rfid.persistence.rdbmspersistence
{
	/// <summary>
	/// This class stores the connection attributes runtime.
	/// Attributes are provider ,user id, password, etc. 
	/// </summary>
	public class Connection 
	{
		public Connection()
		{
		}

		
		public void Initialize(Hashtable i_oConnectionAttributes)
		{
			// Stores the caller's table by reference, so later changes to it show through the
			// getters.
			m_oConnectionAttributes = i_oConnectionAttributes;	
		}

		public string GetDBType()
		{
			// Each getter casts the stored value to string, and a key missing from the table gives
			// null.
			return (string)m_oConnectionAttributes["dbtype"];
		}
		public string GetProvider()
		{
			return (string)m_oConnectionAttributes["provider"];
		}
		public string GetUserId()
		{
			return (string)m_oConnectionAttributes["user id"];
		}
		public string GetPassword()
		{
			return (string)m_oConnectionAttributes["password"];
		}
		public string GetInitialCatalog()
		{
			return (string)m_oConnectionAttributes["initial catalog"];
		}
		public string GetDataSource()
		{
			return (string)m_oConnectionAttributes["data source"];
		}
		public string GetProtocol()
		{
			return (string)m_oConnectionAttributes["protocol"];
		}
		public string GetPort()
		{
			return (string)m_oConnectionAttributes["port"];
		}
		public string GetDataBase()
		{
			return (string)m_oConnectionAttributes["database"];
		}

		public string GetConnectionString()
		{
			string conStr;
			// The type is lowered before comparing, so "Oracle" or "ORACLE" both pick this branch.
			if(GetDBType().ToLower().Equals(ORACLE))
			{
				conStr = "provider="+GetProvider() +
						 ";data source=" + GetDataSource() +
						 ";user id=" + GetUserId()+
						 ";password=" + GetPassword();
			}
			else if(GetDBType().ToLower().Equals(DB2))
			{
				// DB2 uses its own keywords: the data source is sent as HOSTNAME, and the
				// credentials as uid and pwd.
				conStr = "provider="+GetProvider() +
					";HOSTNAME=" + GetDataSource() +
					";DataBase=" + GetDataBase() +
					";PROTOCOL=" +GetProtocol() +
					";PORT=" + GetPort() +
					";uid=" + GetUserId()+
					";pwd=" + GetPassword();
			}
			else
			{
				// Any other type, including an unrecognised one, lands here and sends the
				// "database" attribute as the initial catalog.
				conStr = "provider="+GetProvider() +
						 ";data source=" + GetDataSource() +
						 ";user id=" + GetUserId()+
						 ";password=" + GetPassword()+
						 ";initial catalog= " +GetDataBase()+ "";
			}
			return conStr;
		}
        
        /// <summary>
        /// These must stay lowercase, because the type is lowered before it is compared with them.
        /// </summary>
        public const string DB2 = "db2";
		public const string ORACLE = "oracle";
			
		/// <summary>
		/// Keys are looked up exactly as written, for example "user id" with a space.
		/// </summary>
		private Hashtable m_oConnectionAttributes;
	}
}
