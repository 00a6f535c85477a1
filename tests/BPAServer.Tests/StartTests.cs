/*
 * Runs the program end to end against a real MariaDB server. The first test passes a settings path
 * that cannot exist and expects exit code 1. The second test writes a settings file for a fresh
 * database and points ServerBase's static path at it. It then starts the service and checks the
 * schema version row and the single server-properties construct. Finally it checks that the
 * configured port accepts connections before Stop and refuses them after.
 */
using System;
using System.IO;
using System.Net.Sockets;
using BelveNex.BPAServer;
using BelveNex.Constructs.v11;
using BelveNex.Utilities.Database;
using Xunit;

namespace BPAServer.Tests
{
    public class StartTests
    {
        [Fact]
        public void WithoutASettingsFileTheProgramReportsItAndExits()
        {
            // A GUID file name in the temp folder gives a path that no earlier run has created.
            Assert.Equal(1, Program.Main(new[] { "-console", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cpc") }));
        }

        [Fact]
        public void TheServiceStartsFromItsSettingsCreatesItsTablesAndHostsTheBridgeUntilStopped()
        {
            using (TestDatabase theDatabase = new TestDatabase())
            {
                int thePort = TestDatabase.FreePort();
                string theSettingsPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cpc");
                File.WriteAllText(theSettingsPath, string.Format(
                    "<BPAServerSettings><ConnectionString>{0}</ConnectionString><DataStore>MySql</DataStore><Port>{1}</Port><Servers>ExecutionServer</Servers></BPAServerSettings>",
                    theDatabase.ConnectionString, thePort));
                // The path is static, so it must be set before the service is created for Start to
                // read this file.
                ServerBase.ServerConfigPath = theSettingsPath;

                BPAService theService = new BPAService();
                theService.Start(new string[0]);
                // This clears any ambient transaction left on the test thread, so the queries
                // below run outside it.
                System.Transactions.Transaction.Current = null;

                Assert.Equal(DatabaseManager.SCHEMA_VERSION, theDatabase.Scalar("SELECT SchemaVersion FROM bpasystem"));
                Assert.Equal(1L, Convert.ToInt64(theDatabase.Scalar("SELECT COUNT(*) FROM belvenexconstructs WHERE ConstructType = " + (int)ConstructType.ServerProperties)));
                using (TcpClient theClient = new TcpClient("127.0.0.1", thePort))
                    Assert.True(theClient.Connected);

                theService.Stop();
                File.Delete(theSettingsPath);
                // Once Stop has closed the listener, connecting to the same port throws instead of
                // succeeding.
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", thePort));
            }
        }
    }
}
