/*
 * Gives the tests one shared handle on the database. The static constructor walks up from the test
 * binary's folder to the first settings.config it finds, copies its appSettings key/value pairs
 * into Settings, and passes them to RDBMSPersistence.Initialize, so persistence is set up before
 * any helper here runs. Connection builds its Npgsql string from the same keys. Scalar, and the
 * helpers built on it, open and dispose one connection per statement. Tests in the assembly run
 * one at a time.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using Npgsql;
using com.solralio.scm.rfid.persistence.rdbmspersistence;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackEnd.Tests
{
	// The database that start.sh started, as settings.config names it; raw SQL for arranging rows and checking them.
	public static class Db
	{
		public static readonly Hashtable Settings = new Hashtable();

		static Db()
		{
			string sDir = AppDomain.CurrentDomain.BaseDirectory;
			// If no folder up to the root holds settings.config, GetDirectoryName returns null and
			// the next Path.Combine throws, so the type initializer fails.
			while (!File.Exists(Path.Combine(sDir, "settings.config")))
				sDir = Path.GetDirectoryName(sDir.TrimEnd(Path.DirectorySeparatorChar));
			XmlDocument oDoc = new XmlDocument();
			oDoc.Load(Path.Combine(sDir, "settings.config"));
			foreach (XmlElement oAdd in oDoc.SelectNodes("/configuration/appSettings/add"))
				Settings[oAdd.GetAttribute("key")] = oAdd.GetAttribute("value");
			RDBMSPersistence.Initialize(Settings);
		}

		public static RDBMSPersistence Persistence() { return new RDBMSPersistence(); }

		public static NpgsqlConnection Connection()
		{
			NpgsqlConnection oConnection = new NpgsqlConnection(string.Format("Host={0};Port={1};Database={2};Username={3};Password={4}",
				Settings["data source"], Settings["port"], Settings["database"], Settings["user id"], Settings["password"]));
			oConnection.Open();
			return oConnection;
		}

		public static object Scalar(string i_sSql)
		{
			using (NpgsqlConnection oConnection = Connection())
				return new NpgsqlCommand(i_sSql, oConnection).ExecuteScalar();
		}

		// Runs an insert and answers the new row's id.
		public static long Insert(string i_sSql) { return Convert.ToInt64(Scalar(i_sSql + " returning Id")); }
		public static long Long(string i_sSql) { return Convert.ToInt64(Scalar(i_sSql)); }
		public static string Text(string i_sSql) { return Convert.ToString(Scalar(i_sSql)); }

		// The requests that the stand-in service received and kept (start.sh), which hold the given text.
		public static string[] Requests(string i_sService, string i_sHolding)
		{
			// The folder is named after the database port, so runs on different ports keep their
			// requests apart.
			string sFolder = Path.Combine(Path.GetTempPath(), "backend-services-" + Settings["port"], i_sService);
			string[] asFiles = Directory.Exists(sFolder) ? Directory.GetFiles(sFolder) : new string[0];
			Array.Sort(asFiles);
			// Files are read in name order and kept only if they contain the text. An empty text
			// keeps them all, and a missing folder gives an empty array.
			return Array.FindAll(Array.ConvertAll(asFiles, File.ReadAllText), s => s.Contains(i_sHolding));
		}
	}
}
