/*
 * Gives each test one fresh database with tables, one ServerPropertiesConstruct shared by the
 * bridge and both servers, and a separate data manager, Store, that tests use to seed and read
 * records directly. Wiring runs in both directions before either server starts, and Store is
 * loaded only after that. Licensing is a static setting on LicensingManagerCOMWrapper that
 * outlives any one test. Dispose therefore clears it before stopping the management server, then
 * the execution server, then releasing the database.
 */
using System;
using BelveNex.BPAServer;
using BelveNex.BPAServer.DataManager.v11;
using BelveNex.Constructs.v11;
using BelveNex.Constructs.v11.Licensing;
using BelveNex.Licensing;
using BelveNex.Utilities.Database;

namespace BPAServer.Tests
{
    /// <summary>
    /// An execution and a management server joined by a LocalCommunicationBridge, as the start joins them, on a new database.
    /// </summary>
    public sealed class LocalServers : IDisposable
    {
        public readonly TestDatabase Database = new TestDatabase();
        public readonly LocalCommunicationBridge Bridge = new LocalCommunicationBridge();
        public readonly ExecutionServer ExecutionServer = new ExecutionServer();
        public readonly ManagementServer ManagementServer = new ManagementServer();
        public readonly BPAServerDataManager Store = new BPAServerDataManager();

        /// <summary>
        /// Fixed so that tests can name the agent that CreateWorkflowOnAgent stores.
        /// </summary>
        public const string AgentID = "{A6E47A1E-0000-4000-8000-000000000001}";

        public LocalServers()
        {
            // Tables come first, because Start and LoadMySQLDataAdapter below both need the
            // schema.
            DatabaseManager.CreateTablesViaMySql(Database.ConnectionString);

            ServerPropertiesConstruct theProperties = new ServerPropertiesConstruct { DataStore = DataStoreType.MySql, ConnectionString = Database.ConnectionString };
            // One properties object is given to the bridge and both servers, so all three point at
            // the same data store.
            Bridge.ServerProperties = theProperties;
            Bridge.ExecutionServer = ExecutionServer;
            Bridge.ManagementServer = ManagementServer;
            ExecutionServer.ServerProperties = theProperties;
            ExecutionServer.CommBridge = Bridge;
            ManagementServer.ServerProperties = theProperties;
            ManagementServer.CommBridge = Bridge;
            ExecutionServer.Start();
            ManagementServer.Start();
            Store.LoadMySQLDataAdapter(Database.ConnectionString);
        }

        /// <summary>
        /// What the licensing stand-in reports, set by the test alone: a valid key with audit tracking.
        /// </summary>
        public static void LicenseAuditTracking(params TriggerType[] LicensedTriggerTypes)
        {
            LicenseKeyInfo theInfo = new LicenseKeyInfo { IsKeyValid = true, AuditTrackingEnabled = true };
            // With no arguments the licensed trigger list stays empty, so no trigger type is
            // licensed.
            theInfo.LicensedTriggerTypes.AddRange(LicensedTriggerTypes);
            LicensingManagerCOMWrapper.SetReportedLicenseKeyInfo(theInfo);
        }

        /// <summary>
        /// A stored agent and a stored workflow with two task items on it.
        /// </summary>
        public WorkFlowConstruct CreateWorkflowOnAgent()
        {
            AgentConstruct theAgent = new AgentConstruct { ID = AgentID, Name = "Agent One" };
            // Only the agent is stored. The workflow is just returned, and callers store it
            // themselves when a test needs a stored record.
            Store.CreateRecord(theAgent);

            WorkFlowConstruct theWorkflow = new WorkFlowConstruct { ID = "{40F0A000-0000-4000-8000-000000000001}", Name = "Nightly" };
            theWorkflow.Items.Add(new WorkFlowItemConstruct { ID = "ITEM1", ConstructID = "T1", ConstructType = ConstructType.Task, AgentID = theAgent.ID });
            theWorkflow.Items.Add(new WorkFlowItemConstruct { ID = "ITEM2", ConstructID = "T2", ConstructType = ConstructType.Task, AgentID = theAgent.ID });
            return theWorkflow;
        }

        public void Dispose()
        {
            // Clearing the static licence keeps one test's licence from reaching the next.
            LicensingManagerCOMWrapper.SetReportedLicenseKeyInfo(null);
            ManagementServer.ShuttingDown = true;
            ManagementServer.Stop();
            ExecutionServer.ShuttingDown = true;
            ExecutionServer.Stop();
            Database.Dispose();
        }
    }
}
