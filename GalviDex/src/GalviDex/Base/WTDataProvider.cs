/*
 * Gives access to a SQLite database file through the Mono.Data.Sqlite provider, which is loaded by
 * reflection. Providers are cached one per file path. Each query opens its own connection unless
 * the caller passes one. Every command passes through ToSqlite, which removes DISTINCTROW and
 * turns the first SELECT TOP n into a trailing LIMIT n. Results are filled into a WTDataSet whose
 * table is named by WTDataSet.TableName, which GetFieldValue and IsEmpty read back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;

namespace GalviDex.Base
{
    /// <summary>
    /// Data access on the SQLite stand-in database (Mono.Data.Sqlite); the Jet SQL of the callers
    /// (DISTINCTROW, TOP n) is rewritten for SQLite.
    /// </summary>
    public class WTDataProvider
    {
        /// <summary>
        /// One provider per database path, shared by every caller that asks for that path; guarded
        /// by locking the dictionary itself.
        /// </summary>
        private static readonly Dictionary<string, WTDataProvider> Instances = new Dictionary<string, WTDataProvider>();
        /// <summary>
        /// Resolved on first use; Type.GetType with throwOnError true throws when the provider
        /// assembly cannot be loaded.
        /// </summary>
        private static DbProviderFactory factory;

        public string WTUser;
        public readonly string DBPath;

        public static string DefaultDBPath
        {
            get
            {
                // The environment variable, when set, overrides the default file in a subfolder of
                // the temp directory.
                return Environment.GetEnvironmentVariable("LANRINOR_SQLITE_DB")
                    ?? Path.Combine(Path.GetTempPath(), "lanrinor", "lanrinor.db");
            }
        }

        private WTDataProvider(string path)
        {
            DBPath = path;
        }

        public static WTDataProvider GetInstance()
        {
            return GetInstance(DefaultDBPath);
        }

        public static WTDataProvider GetInstance(string path)
        {
            lock (Instances)
            {
                WTDataProvider wtdp;
                // Check and insert happen under one lock, so two threads asking for a new path get
                // the same object.
                if (!Instances.TryGetValue(path, out wtdp))
                    Instances[path] = wtdp = new WTDataProvider(path);
                return wtdp;
            }
        }

        private static DbProviderFactory Factory
        {
            get
            {
                // Reads the provider's static Instance field by reflection.
                return factory ?? (factory = (DbProviderFactory)Type.GetType(
                    "Mono.Data.Sqlite.SqliteFactory, Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756", true)
                    .GetField("Instance").GetValue(null));
            }
        }

        public DbConnection OpenConnection()
        {
            // Each call opens a new connection that the caller owns and must dispose.
            DbConnection con = Factory.CreateConnection();
            con.ConnectionString = "Data Source=" + DBPath;
            con.Open();
            return con;
        }

        internal static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"\bDISTINCTROW\s+", "", RegexOptions.IgnoreCase);
            Match top = Regex.Match(sql, @"\bSELECT\s+TOP\s*\(?\s*(\d+)\s*\)?\s+", RegexOptions.IgnoreCase);
            // Example: 'SELECT TOP 5 a FROM t;' loses 'TOP 5 ', then trailing spaces and
            // semicolons are trimmed and ' LIMIT 5;' appended, giving 'SELECT a FROM t LIMIT 5;'.
            // Only the first match is rewritten.
            if (top.Success)
                sql = sql.Remove(top.Index, top.Length).Insert(top.Index, "SELECT ").TrimEnd(' ', ';') + " LIMIT " + top.Groups[1].Value + ";";
            return sql;
        }

        public DataTable OpenDataTable(string sql)
        {
            // Returns only the table; the wrapping WTDataSet is not disposed here.
            return OpenDataset(sql).DataSet.Tables[WTDataSet.TableName];
        }

        public WTDataSet OpenDataset(string sql)
        {
            return OpenDataset(sql, (DbConnection)null, (DbTransaction)null);
        }

        public WTDataSet OpenDataset(string sql, QueryParametersDefinition[] parameters)
        {
            // The adapter reads all rows into memory, so the connection and command can be
            // disposed before the data is used.
            using (DbConnection con = OpenConnection())
            using (DbCommand cmd = CreateCommand(con, sql, parameters))
                return Fill(cmd);
        }

        public WTDataSet OpenDataset(string sql, DbConnection connection, DbTransaction transaction)
        {
            // A caller's connection and transaction are used as given and left open; only a
            // connection opened here is disposed in the finally block.
            DbConnection con = connection ?? OpenConnection();
            try
            {
                using (DbCommand cmd = CreateCommand(con, sql, null))
                {
                    cmd.Transaction = transaction;
                    return Fill(cmd);
                }
            }
            finally
            {
                if (connection == null) con.Dispose();
            }
        }

        public float GetScalarAsFloat(string sql, float defaultValue)
        {
            using (DbConnection con = OpenConnection())
            using (DbCommand cmd = CreateCommand(con, sql, null))
            {
                object val = cmd.ExecuteScalar();
                // No row gives null and a NULL column gives DBNull, and both yield defaultValue;
                // any other value goes through Convert.ToSingle.
                return val == null || val == DBNull.Value ? defaultValue : Convert.ToSingle(val);
            }
        }

        public int ExecuteNonQuery(string sql, QueryParametersDefinition[] parameters)
        {
            using (DbConnection con = OpenConnection())
            using (DbCommand cmd = CreateCommand(con, sql, parameters))
                return cmd.ExecuteNonQuery();
        }

        public DbCommand CreateCommand(DbConnection con, string sql, QueryParametersDefinition[] parameters)
        {
            DbCommand cmd = con.CreateCommand();
            cmd.CommandText = ToSqlite(sql);
            // A null array is treated as no parameters.
            foreach (QueryParametersDefinition qp in parameters ?? new QueryParametersDefinition[0])
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = qp.Name;
                p.DbType = qp.Type;
                // A size of 0 or less leaves the provider's default size.
                if (qp.Size > 0) p.Size = qp.Size;
                // A null value is bound as DBNull so the database receives SQL NULL.
                p.Value = qp.Value ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        public WTDataSet Fill(DbCommand cmd)
        {
            WTDataSet ds = new WTDataSet();
            DbDataAdapter adapter = Factory.CreateDataAdapter();
            adapter.SelectCommand = cmd;
            // Filling into the fixed table name is what GetFieldValue and IsEmpty rely on.
            adapter.Fill(ds.DataSet, WTDataSet.TableName);
            return ds;
        }
    }

    public class WTDataSet : IDisposable
    {
        public const string TableName = "WTTable";
        public readonly DataSet DataSet = new DataSet();

        /// <summary>
        /// The value of the first row, or default(T) when there is no row or the value is null.
        /// </summary>
        public T GetFieldValue<T>(string name)
        {
            if (IsEmpty()) return default(T);
            // Reads the named column of the first row only; a name not in the result makes the row
            // indexer throw.
            return UI.Cvt.ConvertValue<T>(DataSet.Tables[TableName].Rows[0][name]);
        }

        public bool IsEmpty()
        {
            return DataSet.Tables[TableName].Rows.Count == 0;
        }

        public void Dispose()
        {
            DataSet.Dispose();
        }
    }

    public class QueryParametersDefinition
    {
        public readonly string Name;
        public readonly DbType Type;
        public readonly int Size;
        public readonly object Value;

        public QueryParametersDefinition(string name, string sourceColumn, DbType type, int size, object value, bool isNullable)
        {
            Name = name; Type = type; Size = size; Value = value;
        }
    }
}
