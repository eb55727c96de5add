// Stand-in for the ADO COM library (the ADODB interop assembly), which does not exist on
// this platform. Only the members the back end calls, handing on to Npgsql. A client-side
// recordset reads the query's rows; UpdateBatch writes the changed fields of each changed
// row back to the query's base table (the table after the first "from"), identifying each
// row by that table's primary key, which is fetched even when the query does not name it.
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using Npgsql;
using Stubs;

namespace ADODB
{
	public enum CursorLocationEnum { adUseClient = 3 }
	public enum CursorTypeEnum { adOpenForwardOnly = 0 }
	public enum LockTypeEnum { adLockBatchOptimistic = 4 }
	public enum AffectEnum { adAffectAll = 3 }
	public enum ExecuteOptionEnum { adExecuteNoRecords = 128 }
	public enum ConnectModeEnum { adModeUnknown = 0 }
	public enum ObjectStateEnum { adStateOpen = 1 }

	public class Connection
	{
		internal NpgsqlConnection m_oConnection;

		public void Open(string ConnectionString, string UserID, string Password, int Options)
		{
			// UserID, Password and Options are ignored here, so only credentials in the connection
			// string are used; ADO also applies the UserID and Password arguments.
			m_oConnection = new NpgsqlConnection(ProviderConnectionString.ToNpgsql(ConnectionString));
			m_oConnection.Open();
		}

		public Recordset Execute(string CommandText, out object RecordsAffected, int Options)
		{
			RecordsAffected = new NpgsqlCommand(CommandText, m_oConnection).ExecuteNonQuery();
			// Returns null whatever the command and ignores Options; ADO returns a Recordset for a
			// row-returning command.
			return null;
		}

		public int State { get { return m_oConnection != null && m_oConnection.State == ConnectionState.Open ? (int)ObjectStateEnum.adStateOpen : 0; } }
		public void Close() { m_oConnection.Close(); }
	}

	public class ConnectionClass : Connection
	{
	}

	public class Field
	{
		private DataRow m_oRow;
		private string m_sName;

		internal Field(DataRow i_oRow, string i_sName) { m_oRow = i_oRow; m_sName = i_sName; }

		public object Value
		{
			get { return m_oRow[m_sName]; }
			set { m_oRow[m_sName] = value ?? DBNull.Value; }
		}
	}

	public class Fields
	{
		private Recordset m_oRecordset;

		internal Fields(Recordset i_oRecordset) { m_oRecordset = i_oRecordset; }
		/// <summary>
		/// The index is always used as a column name, so an ordinal 0 looks for a column named "0";
		/// ADO accepts ordinals too.
		/// </summary>
		public Field this[object Index] { get { return new Field(m_oRecordset.CurrentRow, Index.ToString()); } }
	}

	public class Recordset
	{
		private Connection m_oConnection;
		private DataTable m_oTable;
		private string m_sBaseTable;
		private ArrayList m_oKeys = new ArrayList();
		private int m_iPosition;

		public CursorLocationEnum CursorLocation { get; set; }
		public int RecordCount { get { return m_oTable.Rows.Count; } }
		public bool EOF { get { return m_iPosition >= m_oTable.Rows.Count; } }
		public Fields Fields { get { return new Fields(this); } }
		internal DataRow CurrentRow { get { return m_oTable.Rows[m_iPosition]; } }

		public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
		{
			string sSql = Source.ToString();
			m_oConnection = (Connection)ActiveConnection;
			m_sBaseTable = Regex.Match(sSql, @"\bfrom\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value.ToLower();
			NpgsqlCommand oKeys = new NpgsqlCommand("select a.attname from pg_index i join pg_attribute a on a.attrelid = i.indrelid " +
				"and a.attnum = any(i.indkey) where i.indisprimary and i.indrelid = to_regclass(@table)", m_oConnection.m_oConnection);
			oKeys.Parameters.AddWithValue("table", m_sBaseTable);
			using (NpgsqlDataReader oReader = oKeys.ExecuteReader())
				while (oReader.Read())
					m_oKeys.Add(oReader.GetString(0));
			m_oTable = Fill(sSql);
			string sMissing = "";
			foreach (string sKey in m_oKeys)
				if (!m_oTable.Columns.Contains(sKey))
					sMissing += sKey + ", ";
			if (sMissing != "")
				m_oTable = Fill(Regex.Replace(sSql, @"^\s*select\s+", "select " + sMissing, RegexOptions.IgnoreCase));
			m_iPosition = 0;
		}

		private DataTable Fill(string i_sSql)
		{
			DataTable oTable = new DataTable();
			new NpgsqlDataAdapter(i_sSql, m_oConnection.m_oConnection).Fill(oTable);
			return oTable;
		}

		// As ADO, an empty recordset has no first record to move to.
		public void MoveFirst()
		{
			if (m_oTable.Rows.Count == 0)
				throw new InvalidOperationException("The recordset is empty: there is no first record.");
			m_iPosition = 0;
		}
		/// <summary>
		/// There is no EOF check here, whereas ADO raises an error on MoveNext past the last
		/// record.
		/// </summary>
		public void MoveNext() { m_iPosition++; }

		public void UpdateBatch(AffectEnum AffectRecords)
		{
			foreach (DataRow oRow in m_oTable.Rows)
			{
				if (oRow.RowState != DataRowState.Modified)
					continue;
				NpgsqlCommand oCommand = new NpgsqlCommand();
				oCommand.Connection = m_oConnection.m_oConnection;
				string sSet = "";
				foreach (DataColumn oColumn in m_oTable.Columns)
					if (!oRow[oColumn, DataRowVersion.Original].Equals(oRow[oColumn]))
					{
						oCommand.Parameters.AddWithValue("p" + oCommand.Parameters.Count, oRow[oColumn]);
						sSet += (sSet == "" ? "" : ", ") + oColumn.ColumnName + " = @p" + (oCommand.Parameters.Count - 1);
					}
				string sWhere = "";
				foreach (string sKey in m_oKeys)
				{
					oCommand.Parameters.AddWithValue("p" + oCommand.Parameters.Count, oRow[sKey, DataRowVersion.Original]);
					sWhere += (sWhere == "" ? "" : " and ") + sKey + " = @p" + (oCommand.Parameters.Count - 1);
				}
				if (sSet == "")
					continue;
				oCommand.CommandText = "update " + m_sBaseTable + " set " + sSet + " where " + sWhere;
				oCommand.ExecuteNonQuery();
			}
			m_oTable.AcceptChanges();
		}

		public void Close() { }
	}

	public class RecordsetClass : Recordset
	{
	}
}
