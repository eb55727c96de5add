using System;
using System.Collections;

namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Base of every transfer object. It keeps the fields that were set, by column name:
	/// RDBMSPersistence writes exactly these columns, typed by the value each one holds.
	/// </summary>
	public class BaseTO
	{
		private Hashtable m_oFields = new Hashtable();

		protected void Set(string i_sKey, object i_oValue)
		{
			// Indexer assignment replaces an earlier value for the same key instead of throwing. A
			// null value still adds the key, so that column is written.
			m_oFields[i_sKey] = i_oValue;
		}

		public ICollection GetKeys()
		{
			return m_oFields.Keys;
		}

		// Key columns of the table, used in the where clause of an update.
		public virtual ArrayList GetPrimaryKeys()
		{
			return new ArrayList(new string[] { "Id" });
		}

		// Type of the value set for a field, null when the value is null.
		public Type GetType(string i_sKey)
		{
			object oValue = m_oFields[i_sKey];
			// Also null for a field that was never set.
			return oValue == null ? null : oValue.GetType();
		}

		public object Get(string i_sKey) { return m_oFields[i_sKey]; }
		public int GetInt(string i_sKey) { return Convert.ToInt32(m_oFields[i_sKey]); }
		public long GetLong(string i_sKey) { return Convert.ToInt64(m_oFields[i_sKey]); }
		/// <summary>
		/// Direct cast, so this throws InvalidCastException if the field holds a non-string. An
		/// unset field gives null here, while the numeric and bool getters give 0 or false.
		/// </summary>
		public string GetString(string i_sKey) { return (string)m_oFields[i_sKey]; }
		public bool GetBool(string i_sKey) { return Convert.ToBoolean(m_oFields[i_sKey]); }
		public double GetDouble(string i_sKey) { return Convert.ToDouble(m_oFields[i_sKey]); }

		// Audit columns every maintained table carries.
		public void SetAddWho(string i_sAddWho) { Set("AddWho", i_sAddWho); }
		public void SetAddDate(DateTime i_oAddDate) { Set("AddDate", i_oAddDate); }
		public void SetEditWho(string i_sEditWho) { Set("EditWho", i_sEditWho); }
		public void SetEditDate(DateTime i_oEditDate) { Set("EditDate", i_oEditDate); }
	}
}
