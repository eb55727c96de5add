// Part of the OLE DB and ADO stand-ins: maps the keys of an OLE DB connection string
// (as Connection.GetConnectionString writes it) to an Npgsql connection string.
using System;
using Npgsql;

namespace Stubs
{
	internal static class ProviderConnectionString
	{
		internal static string ToNpgsql(string i_sConnectionString)
		{
			NpgsqlConnectionStringBuilder oBuilder = new NpgsqlConnectionStringBuilder();
			foreach (string sPair in i_sConnectionString.Split(';'))
			{
				int iEquals = sPair.IndexOf('=');
				if (iEquals < 0)
					continue;
				string sValue = sPair.Substring(iEquals + 1).Trim();
				switch (sPair.Substring(0, iEquals).Trim().ToLower())
				{
					case "hostname": case "data source": oBuilder.Host = sValue; break;
					case "port": oBuilder.Port = Convert.ToInt32(sValue); break;
					case "database": case "initial catalog": oBuilder.Database = sValue; break;
					case "uid": case "user id": oBuilder.Username = sValue; break;
					case "pwd": case "password": oBuilder.Password = sValue; break;
				}
			}
			return oBuilder.ConnectionString;
		}
	}
}
