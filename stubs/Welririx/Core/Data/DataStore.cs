// Stand-in for the platform's data access: one SQLite file (the Web.config setting DatabasePath), created on
// first use from the platform's own tables and the module's schema and lookup-data file. Values always go in as
// parameters.
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;
using System;

namespace Welririx.Core.Data
{
	public static class DataStore
	{
		private static readonly object initLock = new object();
		private static string initializedPath;
		private static readonly Dictionary<string, HashSet<string>> columns = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

		[ThreadStatic] private static SqliteConnection txConnection;
		[ThreadStatic] private static SqliteTransaction transaction;
		[ThreadStatic] private static int txDepth;

		public static string FilePath
		{
			get { return ServerApplication.MapPath(ServerApplication.Setting("DatabasePath") ?? "App_Data/TradeLicense.db"); }
		}

		/// <summary>Creates the database file from the schema scripts when it does not exist yet.</summary>
		public static void EnsureCreated()
		{
			string path = FilePath;
			lock (initLock)
			{
				if (initializedPath == path && File.Exists(path))
				{
					return;
				}
				columns.Clear();
				if (!File.Exists(path) || new FileInfo(path).Length == 0)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					using (SqliteConnection c = new SqliteConnection(ConnectionString(path)))
					{
						c.Open();
						foreach (string script in SchemaScripts())
						{
							using (SqliteCommand cmd = new SqliteCommand(script, c))
							{
								cmd.ExecuteNonQuery();
							}
						}
					}
				}
				initializedPath = path;
			}
		}

		private static IEnumerable<string> SchemaScripts()
		{
			using (Stream s = typeof(DataStore).Assembly.GetManifestResourceStream("Welririx.Platform.sql"))
			using (StreamReader r = new StreamReader(s))
			{
				yield return r.ReadToEnd();
			}
			string module = ServerApplication.MapPath(ServerApplication.Setting("SchemaFile") ?? "App_Data/TradeLicense.sql");
			if (File.Exists(module))
			{
				yield return File.ReadAllText(module);
			}
		}

		private static string ConnectionString(string path)
		{
			return "Data Source=" + path + ";Version=3;";
		}

		private static SqliteCommand Command(string sql, object[] args, out SqliteConnection owned)
		{
			EnsureCreated();
			owned = null;
			SqliteConnection c = txConnection;
			if (c == null)
			{
				owned = c = new SqliteConnection(ConnectionString(FilePath));
				c.Open();
			}
			SqliteCommand cmd = new SqliteCommand(sql, c);
			if (transaction != null)
			{
				cmd.Transaction = transaction;
			}
			for (int i = 0; i < args.Length; i++)
			{
				cmd.Parameters.AddWithValue("@p" + i, ToDb(args[i]));
			}
			return cmd;
		}

		/// <summary>The stored form of a value: dates as sortable text, empty dates and references as NULL.</summary>
		public static object ToDb(object value)
		{
			if (value == null) return DBNull.Value;
			if (value is DateTime)
			{
				DateTime d = (DateTime)value;
				return d == DateTime.MinValue ? (object)DBNull.Value : d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			}
			if (value is bool) return (bool)value ? 1 : 0;
			if (value is Enum) return Convert.ToInt32(value, CultureInfo.InvariantCulture);
			return value;
		}

		/// <summary>Runs the command in the open transaction, else on a connection of its own that it closes after.</summary>
		private static T Run<T>(string sql, object[] args, Func<SqliteCommand, T> run)
		{
			SqliteConnection owned;
			using (SqliteCommand cmd = Command(sql, args, out owned))
			{
				try
				{
					return run(cmd);
				}
				finally
				{
					if (owned != null) owned.Dispose();
				}
			}
		}

		public static DataTable Query(string sql, params object[] args)
		{
			return Run(sql, args, cmd =>
			{
				DataTable t = new DataTable();
				using (SqliteDataAdapter a = new SqliteDataAdapter(cmd))
				{
					a.Fill(t);
				}
				return t;
			});
		}

		public static int Execute(string sql, params object[] args)
		{
			return Run(sql, args, cmd => cmd.ExecuteNonQuery());
		}

		public static object Scalar(string sql, params object[] args)
		{
			return Run(sql, args, cmd =>
			{
				object o = cmd.ExecuteScalar();
				return o is DBNull ? null : o;
			});
		}

		/// <summary>The column names of a table; empty when there is no such table.</summary>
		public static HashSet<string> Columns(string table)
		{
			EnsureCreated();
			lock (initLock)
			{
				HashSet<string> set;
				if (!columns.TryGetValue(table, out set))
				{
					set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
					foreach (DataRow r in Query("PRAGMA table_info(\"" + table.Replace("\"", "") + "\")").Rows)
					{
						set.Add((string)r["name"]);
					}
					columns[table] = set;
				}
				return set;
			}
		}

		public static Result Begin()
		{
			if (txDepth++ == 0)
			{
				EnsureCreated();
				txConnection = new SqliteConnection(ConnectionString(FilePath));
				txConnection.Open();
				transaction = txConnection.BeginTransaction();
			}
			return Result.Success;
		}

		public static Result Commit()
		{
			if (txDepth > 0 && --txDepth == 0)
			{
				transaction.Commit();
				End();
			}
			return Result.Success;
		}

		public static Result Rollback()
		{
			if (txDepth > 0)
			{
				txDepth = 0;
				transaction.Rollback();
				End();
			}
			return Result.Success;
		}

		private static void End()
		{
			transaction.Dispose();
			txConnection.Dispose();
			transaction = null;
			txConnection = null;
		}
	}
}
