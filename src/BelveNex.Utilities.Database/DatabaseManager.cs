/*
 * Sets up an empty database for the server in one of four SQL dialects. Each public method pairs a
 * new provider connection with its dialect's statements and passes both to CreateTables: two table
 * creations, then the version insert. CreateTables runs them in that order on one connection and
 * then disposes it. The insert reads bpasystem, so it must come after the table creations.
 */
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace BelveNex.Utilities.Database
{
    /// <summary>
    /// Creates the tables the server reads: bpasystem (the schema version) and belvenexconstructs
    /// (one row per stored construct, its DataContract XML in ConstructData), through each provider.
    /// </summary>
    public static class DatabaseManager
    {
        #region Constants

        /// <summary>
        /// Every dialect below writes this same constant into bpasystem as text, for example '11'
        /// in SchemaVersion.
        /// </summary>
        public const string SCHEMA_VERSION = "11";

        /// <summary>
        /// {0} is MySQL's "FROM DUAL" or SQL Server's empty string, which gives, for example,
        /// SELECT '11'  WHERE NOT EXISTS (...). The check inserts only into an empty bpasystem, so
        /// running it again adds no second row.
        /// </summary>
        private const string INSERT_SCHEMA_VERSION = "INSERT INTO bpasystem (SchemaVersion) SELECT '" + SCHEMA_VERSION + "' {0} WHERE NOT EXISTS (SELECT * FROM bpasystem)";

        #endregion

        #region Methods

        public static void CreateTablesViaMySql(string ConnectionString)
        {
            // IF NOT EXISTS on both tables, together with the guarded insert, lets this run again
            // on a database that already has the tables.
            CreateTables(new Devart.Data.MySql.MySqlConnection(ConnectionString),
                "CREATE TABLE IF NOT EXISTS bpasystem (SchemaVersion VARCHAR(32) NOT NULL)",
                "CREATE TABLE IF NOT EXISTS belvenexconstructs (RecordNumber INT AUTO_INCREMENT PRIMARY KEY, ID VARCHAR(64) NOT NULL, ConstructType INT NOT NULL, ParentID VARCHAR(64) NOT NULL, Name VARCHAR(255) NOT NULL, ClrType VARCHAR(255) NOT NULL, ConstructData LONGTEXT NOT NULL, INDEX (ID), INDEX (ParentID))",
                string.Format(INSERT_SCHEMA_VERSION, "FROM DUAL"));
        }

        public static void CreateTablesViaSQL(string ConnectionString)
        {
            // OBJECT_ID is NULL only when the table is missing, so a second run creates nothing
            // and inserts nothing.
            CreateTables(new SqlConnection(ConnectionString),
                "IF OBJECT_ID('bpasystem') IS NULL CREATE TABLE bpasystem (SchemaVersion NVARCHAR(32) NOT NULL)",
                "IF OBJECT_ID('belvenexconstructs') IS NULL CREATE TABLE belvenexconstructs (RecordNumber INT IDENTITY PRIMARY KEY, ID NVARCHAR(64) NOT NULL, ConstructType INT NOT NULL, ParentID NVARCHAR(64) NOT NULL, Name NVARCHAR(255) NOT NULL, ClrType NVARCHAR(255) NOT NULL, ConstructData NVARCHAR(MAX) NOT NULL)",
                string.Format(INSERT_SCHEMA_VERSION, string.Empty));
        }

        public static void CreateTablesViaODP(string ConnectionString)
        {
            // None of these statements checks for an existing table. Because bpasystem and
            // SchemaVersion are quoted, Oracle keeps them lower-case, and queries must quote them
            // the same way; the unquoted belvenexconstructs is stored upper-case. ParentID and
            // Name allow NULL, and Oracle stores an empty string as NULL.
            CreateTables(new Oracle.ManagedDataAccess.Client.OracleConnection(ConnectionString),
                "CREATE TABLE \"bpasystem\" (\"SchemaVersion\" VARCHAR2(32) NOT NULL)",
                "CREATE TABLE belvenexconstructs (RecordNumber NUMBER GENERATED ALWAYS AS IDENTITY PRIMARY KEY, ID VARCHAR2(64) NOT NULL, ConstructType NUMBER NOT NULL, ParentID VARCHAR2(64), Name VARCHAR2(255), ClrType VARCHAR2(255) NOT NULL, ConstructData CLOB NOT NULL)",
                "INSERT INTO \"bpasystem\" (\"SchemaVersion\") SELECT '" + SCHEMA_VERSION + "' FROM DUAL WHERE NOT EXISTS (SELECT * FROM \"bpasystem\")");
        }

        public static void CreateTablesViaOleDb(string ConnectionString)
        {
            // COUNTER gives the auto-numbered key and MEMO the long-text column. As with Oracle,
            // no statement here checks for an existing table.
            CreateTables(new OleDbConnection(ConnectionString),
                "CREATE TABLE bpasystem (SchemaVersion TEXT(32) NOT NULL)",
                "CREATE TABLE belvenexconstructs (RecordNumber COUNTER PRIMARY KEY, ID TEXT(64) NOT NULL, ConstructType INTEGER NOT NULL, ParentID TEXT(64), Name TEXT(255), ClrType TEXT(255) NOT NULL, ConstructData MEMO NOT NULL)",
                "INSERT INTO bpasystem (SchemaVersion) VALUES ('" + SCHEMA_VERSION + "')");
        }

        /// <summary>
        /// Runs each statement as its own command, with no transaction. If one statement throws,
        /// the rest are skipped and the earlier ones stay applied, but the using block still
        /// disposes the connection.
        /// </summary>
        private static void CreateTables(DbConnection theConnection, params string[] Statements)
        {
            using (theConnection)
            {
                theConnection.Open();
                foreach (string theStatement in Statements)
                {
                    using (DbCommand theCommand = theConnection.CreateCommand())
                    {
                        theCommand.CommandText = theStatement;
                        theCommand.ExecuteNonQuery();
                    }
                }
            }
        }

        #endregion
    }
}
