/*
 * Creates a uniquely named database on construction and drops it on Dispose. Every statement runs
 * through a fresh Devart MySqlConnection using ExecuteScalar. ConnectionString builds the per-test
 * string by replacing the Database key of the server string. FreePort asks the OS for an unused
 * loopback port. The assembly attribute turns off parallel test runs, so tests that set static
 * state such as ServerBase.ServerConfigPath never overlap.
 */
using System;
using System.Data.Common;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BPAServer.Tests
{
    /// <summary>
    /// A new MariaDB database for one test class, dropped afterwards; the server is named by BPA_TEST_MYSQL.
    /// </summary>
    public sealed class TestDatabase : IDisposable
    {
        /// <summary>
        /// The environment variable wins when set; otherwise the local default is used.
        /// </summary>
        public static readonly string ServerConnectionString = Environment.GetEnvironmentVariable("BPA_TEST_MYSQL")
            ?? "Server=127.0.0.1;Port=3306;Database=bpaserver_test;Uid=bpa;Pwd=bpa;";

        /// <summary>
        /// Each instance gets "bpatest_" plus the first 12 hex digits of a hyphen-free GUID, for
        /// example bpatest_3f2a9c0b1d4e, which keeps it usable unquoted in CREATE DATABASE.
        /// </summary>
        public readonly string Name = "bpatest_" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public TestDatabase()
        {
            // This must use the server string, since the new database does not exist yet.
            Run(ServerConnectionString, "CREATE DATABASE " + Name);
        }

        /// <summary>
        /// The connection string as a settings file gives it (Server=...).
        /// </summary>
        public string ConnectionString
        {
            get
            {
                DbConnectionStringBuilder theBuilder = new DbConnectionStringBuilder { ConnectionString = ServerConnectionString };
                // Assigning the key replaces the Database=bpaserver_test part of the default
                // rather than adding a second one.
                theBuilder["Database"] = Name;
                return theBuilder.ConnectionString;
            }
        }

        public object Scalar(string Sql)
        {
            return Run(ConnectionString, Sql);
        }

        public void Dispose()
        {
            // Connecting through the server string and using IF EXISTS let a repeated Dispose pass
            // quietly.
            Run(ServerConnectionString, "DROP DATABASE IF EXISTS " + Name);
        }

        private static object Run(string ConnectionString, string Sql)
        {
            using (var theConnection = new Devart.Data.MySql.MySqlConnection(ConnectionString))
            {
                theConnection.Open();
                using (DbCommand theCommand = theConnection.CreateCommand())
                {
                    theCommand.CommandText = Sql;
                    // This returns the first column of the first row, or null with no rows; the
                    // CREATE and DROP callers ignore it.
                    return theCommand.ExecuteScalar();
                }
            }
        }

        public static int FreePort()
        {
            // Port 0 lets the OS choose a free port, and the listener is stopped so the caller can
            // bind it.
            TcpListener theListener = new TcpListener(IPAddress.Loopback, 0);
            theListener.Start();
            int thePort = ((IPEndPoint)theListener.LocalEndpoint).Port;
            theListener.Stop();
            return thePort;
        }
    }
}
