/*
 * Runs BPAServerDataManager against its own TestDatabase and does not start either server. xUnit
 * makes a new instance of this class for every fact, so each fact gets an empty database and a
 * fresh data manager, and Dispose releases that database. Most facts create the tables through
 * DatabaseManager, load the data manager's adapter, then store constructs and read them back by
 * ID, type, parent, group or credentials. The failure fact leaves the tables out on purpose, so
 * loading meets a missing table and then a port with nothing listening.
 */
using System;
using System.Linq;
using BelveNex.BPAServer.DataManager.v11;
using BelveNex.Constructs.v11;
using BelveNex.Utilities.Database;
using Xunit;

namespace BPAServer.Tests
{
    public class DataStoreTests : IDisposable
    {
        private readonly TestDatabase m_Database = new TestDatabase();
        private readonly BPAServerDataManager m_DataManager = new BPAServerDataManager();

        public void Dispose()
        {
            m_Database.Dispose();
        }

        /// <summary>
        /// The tables have to exist before LoadMySQLDataAdapter runs: the failure fact shows that
        /// loading an empty database throws a MySqlException about a missing table.
        /// </summary>
        private void CreateTablesAndLoad()
        {
            // DatabaseManager gets the Devart form of the string and the data manager gets the
            // plain one. For example 'server=h;…' becomes 'Host=h;…;Found Rows=true;'. Replace is
            // case-sensitive, so only a lowercase 'server=' key is rewritten.
            DatabaseManager.CreateTablesViaMySql(m_Database.ConnectionString.Replace("server=", "Host=") + ";Found Rows=true;");
            m_DataManager.LoadMySQLDataAdapter(m_Database.ConnectionString);
        }

        [Fact]
        public void DatabaseManagerCreatesTheTablesThroughTheDevartConnectionStringForm()
        {
            string theCorrected = m_Database.ConnectionString.Replace("server=", "Host=") + ";Found Rows=true;";
            Assert.Contains("Host=", theCorrected);

            DatabaseManager.CreateTablesViaMySql(theCorrected);

            // A fresh schema stores SCHEMA_VERSION in bpasystem and starts with no constructs.
            // COUNT(*) comes back as a provider-typed number, so it goes through Convert.ToInt64
            // before it is compared with 0L.
            Assert.Equal(DatabaseManager.SCHEMA_VERSION, m_Database.Scalar("SELECT SchemaVersion FROM bpasystem"));
            Assert.Equal(0L, Convert.ToInt64(m_Database.Scalar("SELECT COUNT(*) FROM belvenexconstructs")));
        }

        [Fact]
        public void LoadingReportsMissingTablesAndAnUnreachableServerAsTheProviderDoes()
        {
            // No tables were created in this fact. Only the start and end of the message are
            // checked, and the table name in between is left open.
            var theMissing = Assert.Throws<Devart.Data.MySql.MySqlException>(() => m_DataManager.LoadMySQLDataAdapter(m_Database.ConnectionString));
            Assert.StartsWith("Table", theMissing.Message);
            Assert.EndsWith("doesn't exist", theMissing.Message);

            // The port comes from FreePort and no server is started on it, so connecting fails and
            // surfaces as the same Devart exception type.
            string theNowhere = "Server=127.0.0.1;Port=" + TestDatabase.FreePort() + ";Database=x;Uid=bpa;Pwd=bpa;";
            var theUnreachable = Assert.Throws<Devart.Data.MySql.MySqlException>(() => m_DataManager.LoadMySQLDataAdapter(theNowhere));
            Assert.StartsWith("Unable to connect", theUnreachable.Message);
        }

        [Fact]
        public void RecordsAreFoundByIDTypeParentAndTypeUntilDeleted()
        {
            CreateTablesAndLoad();
            FolderConstruct theFolder = new FolderConstruct { ID = "F1", Name = "Finance" };
            AgentConstruct theAgent = new AgentConstruct { ID = "A1", Name = "Agent One", ParentID = "F1" };
            m_DataManager.CreateRecord(theFolder);
            m_DataManager.CreateRecord(theAgent);
            m_DataManager.CreateRecord(new AgentConstruct { ID = "A2", Name = "Agent Two" });

            Assert.Equal("Agent One", m_DataManager.GetRecord("A1", ConstructType.Agent).Name);
            // The lookup matches on type as well as ID, so A1, stored as an agent, is not found as
            // a folder.
            Assert.Null(m_DataManager.GetRecord("A1", ConstructType.Folder));
            // A2 has no ParentID, so only A1 is listed under F1. Assert.Equal also checks order,
            // here the order of creation.
            Assert.Equal(new[] { "A1" }, m_DataManager.GetConstructsByParentID(ConstructType.Agent, "F1").Select(theConstruct => theConstruct.ID));
            Assert.Equal(new[] { "A1", "A2" }, m_DataManager.GetAllConstructs(ConstructType.Agent).Select(theConstruct => theConstruct.ID));
            Assert.Equal(new[] { "Agent One", "Agent Two" }, m_DataManager.GetAllConstructInfos(ConstructType.Agent).Select(theConstruct => theConstruct.Name));
            // The path follows the agent's ParentID to folder F1 and puts a backslash before each
            // name, giving \Finance\Agent One.
            Assert.Equal("\\Finance\\Agent One", m_DataManager.BuildFolderPathV2(new AutomationObjectInfoConstruct(theAgent)));

            theAgent.Name = "Renamed";
            m_DataManager.UpdateRecord(theAgent, string.Empty);
            Assert.Equal("Renamed", m_DataManager.GetRecord("A1", ConstructType.Agent).Name);

            // After the delete, GetRecord gives null rather than throwing.
            m_DataManager.DeleteRecord("A1", ConstructType.Agent, string.Empty, true);
            Assert.Null(m_DataManager.GetRecord("A1", ConstructType.Agent));
        }

        [Fact]
        public void PermissionsExclusionsUsersAndInstancesAreLookedUpByTheirKeys()
        {
            CreateTablesAndLoad();
            m_DataManager.CreateRecord(new ItemPermissionsConstruct { ID = "P1", ParentID = "W1", GroupID = "G1", RunPermission = true });
            m_DataManager.CreateRecord(new ItemPermissionsConstruct { ID = "P2", ParentID = "W2", GroupID = "G2" });
            m_DataManager.CreateRecord(new SystemPermissionsConstruct { ID = "S1", GroupID = "G1" });
            m_DataManager.CreateRecord(new ExclusionPeriod { ID = "E1", ParentID = "W1" });
            m_DataManager.CreateRecord(new UserConstruct { ID = "U1", Name = "alice", Password = "secret" });
            m_DataManager.CreateRecord(new InstanceConstruct { InstanceID = "I1", ConstructName = "run" });

            // Only P1 has ParentID W1, and it is the one stored with RunPermission set.
            Assert.True(m_DataManager.GetAllItemPermissionsForItem("W1").Single().RunPermission);
            Assert.Equal("P2", m_DataManager.GetAllItemPermissionsByGroup("G2").Single().ID);
            Assert.Equal("S1", m_DataManager.GetSystemPermissionsForGroup("G1").ID);
            // No API permissions were stored for G1, so the lookup gives null.
            Assert.Null(m_DataManager.GetApiPermissionsForGroup("G1"));
            Assert.Equal("E1", m_DataManager.GetAllItemExclusionsForItem("W1", ConstructType.Workflow).Single().ID);
            // E1 belongs to W1 only, so W2 yields an empty sequence, not null.
            Assert.Empty(m_DataManager.GetAllItemExclusionsForItem("W2", ConstructType.Workflow));
            Assert.Equal("U1", m_DataManager.GetUserByUsernameAndPassword("alice", "secret").ID);
            // A wrong password finds no user and gives null.
            Assert.Null(m_DataManager.GetUserByUsernameAndPassword("alice", "wrong"));
            Assert.Equal("run", m_DataManager.GetInstance("I1").ConstructName);
        }
    }
}
