// Stand-in for the OLE DB provider (System.Data.OleDb). The OLE DB providers this code was
// written for do not exist on this platform, so these classes hand every call on to Npgsql:
// "?" placeholders become positional parameters, the keys of Connection.GetConnectionString
// are mapped to Npgsql's, null values become DBNull and provider errors become OleDbException.
// Only the members RDBMSPersistence calls are here; the project compiles this file into
// RDBMSPersistence, where it takes the place of System.Data's own OleDb types.
using System.Text;
using Npgsql;
using Stubs;

namespace System.Data.OleDb
{
	internal class OleDbException : Exception
	{
		public OleDbException(Exception i_oInner) : base(i_oInner.Message, i_oInner)
		{
		}
	}

	internal class OleDbConnection
	{
		internal NpgsqlConnection m_oConnection;

		public OleDbConnection(string i_sConnectionString)
		{
			m_oConnection = new NpgsqlConnection(ProviderConnectionString.ToNpgsql(i_sConnectionString));
		}

		public ConnectionState State { get { return m_oConnection.State; } }
		public void Open() { m_oConnection.Open(); }
		public void Close() { m_oConnection.Close(); }
		public OleDbTransaction BeginTransaction() { return new OleDbTransaction(m_oConnection.BeginTransaction()); }
		public OleDbTransaction BeginTransaction(IsolationLevel i_eLevel) { return new OleDbTransaction(m_oConnection.BeginTransaction(i_eLevel)); }
	}

	internal class OleDbTransaction
	{
		internal NpgsqlTransaction m_oTransaction;

		internal OleDbTransaction(NpgsqlTransaction i_oTransaction) { m_oTransaction = i_oTransaction; }
		public void Commit() { m_oTransaction.Commit(); }
		public void Rollback() { m_oTransaction.Rollback(); }
	}

	internal class OleDbParameterCollection
	{
		private NpgsqlParameterCollection m_oParameters;

		internal OleDbParameterCollection(NpgsqlParameterCollection i_oParameters) { m_oParameters = i_oParameters; }

		// OLE DB binds by position: the name is not sent.
		public void Add(string i_sName, object i_oValue)
		{
			NpgsqlParameter oParameter = new NpgsqlParameter();
			oParameter.Value = i_oValue ?? DBNull.Value;
			m_oParameters.Add(oParameter);
		}

		public void Clear() { m_oParameters.Clear(); }
	}

	internal class OleDbCommand
	{
		internal NpgsqlCommand m_oCommand = new NpgsqlCommand();
		private string m_sCommandText;

		public OleDbCommand() { Parameters = new OleDbParameterCollection(m_oCommand.Parameters); }
		public OleDbCommand(string i_sCommandText) : this() { CommandText = i_sCommandText; }
		public OleDbCommand(string i_sCommandText, OleDbConnection i_oConnection) : this(i_sCommandText) { Connection = i_oConnection; }

		public OleDbParameterCollection Parameters { get; private set; }
		public OleDbConnection Connection { set { m_oCommand.Connection = value.m_oConnection; } }
		public OleDbTransaction Transaction { set { m_oCommand.Transaction = value.m_oTransaction; } }

		// Each "?" outside a quoted literal becomes $1, $2, ...
		public string CommandText
		{
			get { return m_sCommandText; }
			set
			{
				m_sCommandText = value;
				StringBuilder oSql = new StringBuilder();
				bool bQuoted = false;
				int iParameter = 0;
				foreach (char c in value)
				{
					if (c == '\'')
						bQuoted = !bQuoted;
					if (c == '?' && !bQuoted)
						oSql.Append("$" + (++iParameter));
					else
						oSql.Append(c);
				}
				m_oCommand.CommandText = oSql.ToString();
			}
		}

		public int ExecuteNonQuery()
		{
			try { return m_oCommand.ExecuteNonQuery(); }
			catch (NpgsqlException e) { throw new OleDbException(e); }
		}

		public object ExecuteScalar()
		{
			try { return m_oCommand.ExecuteScalar(); }
			catch (NpgsqlException e) { throw new OleDbException(e); }
		}

		public OleDbDataReader ExecuteReader()
		{
			try { return new OleDbDataReader(m_oCommand.ExecuteReader()); }
			catch (NpgsqlException e) { throw new OleDbException(e); }
		}
	}

	internal class OleDbDataReader
	{
		private NpgsqlDataReader m_oReader;

		internal OleDbDataReader(NpgsqlDataReader i_oReader) { m_oReader = i_oReader; }
		public bool Read() { return m_oReader.Read(); }
		public bool IsDBNull(int i_iOrdinal) { return m_oReader.IsDBNull(i_iOrdinal); }
		public object GetValue(int i_iOrdinal) { return m_oReader.GetValue(i_iOrdinal); }
		public void Close() { m_oReader.Close(); }
	}

	internal class OleDbDataAdapter
	{
		internal NpgsqlDataAdapter m_oAdapter = new NpgsqlDataAdapter();
		private OleDbCommand m_oSelectCommand;
		private OleDbCommand m_oUpdateCommand;

		public OleDbDataAdapter() { }
		public OleDbDataAdapter(OleDbCommand i_oSelectCommand) { SelectCommand = i_oSelectCommand; }
		public OleDbDataAdapter(string i_sSelect, OleDbConnection i_oConnection) : this(new OleDbCommand(i_sSelect, i_oConnection)) { }

		public OleDbCommand SelectCommand
		{
			get { return m_oSelectCommand; }
			set { m_oSelectCommand = value; m_oAdapter.SelectCommand = value.m_oCommand; }
		}

		public OleDbCommand UpdateCommand
		{
			get { return m_oUpdateCommand; }
			set { m_oUpdateCommand = value; m_oAdapter.UpdateCommand = value.m_oCommand; }
		}

		public int Fill(DataSet i_oDataSet) { return m_oAdapter.Fill(i_oDataSet); }
		public int Fill(DataSet i_oDataSet, string i_sTable) { return m_oAdapter.Fill(i_oDataSet, i_sTable); }
		public int Update(DataSet i_oDataSet) { return m_oAdapter.Update(i_oDataSet); }
		public int Update(DataTable i_oTable) { return m_oAdapter.Update(i_oTable); }
	}

	// Builds the insert, update and delete commands of an adapter from its select command.
	internal class OleDbCommandBuilder
	{
		private NpgsqlCommandBuilder m_oBuilder;

		public OleDbCommandBuilder(OleDbDataAdapter i_oAdapter) { m_oBuilder = new NpgsqlCommandBuilder(i_oAdapter.m_oAdapter); }
	}
}
