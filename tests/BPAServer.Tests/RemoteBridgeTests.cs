using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using BelveNex.BPAServer;
using BelveNex.BPAServer.DataManager.v11;
using BelveNex.BPAServerProxy;
using BelveNex.Constructs.v11;
using BelveNex.Messages.WCF;
using BelveNex.Utilities.Database;
using Xunit;

namespace BPAServer.Tests
{
    /// <summary>
    /// The two halves in their own servers, joined by RemoteCommunicationBridges over loopback WCF.
    /// </summary>
    public class RemoteBridgeTests : IDisposable
    {
        private readonly TestDatabase m_Database = new TestDatabase();
        private readonly ServerPropertiesConstruct m_Properties;
        /// <summary>
        /// Holds servers in start order; Dispose walks it backwards, so later servers stop first.
        /// </summary>
        private readonly List<ServerBase> m_Started = new List<ServerBase>();

        public RemoteBridgeTests()
        {
            // The tables must exist before any server starts against this database.
            DatabaseManager.CreateTablesViaMySql(m_Database.ConnectionString);
            m_Properties = new ServerPropertiesConstruct { DataStore = DataStoreType.MySql, ConnectionString = m_Database.ConnectionString };
        }

        public void Dispose()
        {
            foreach (ServerBase theServer in Enumerable.Reverse(m_Started))
            {
                theServer.ShuttingDown = true;
                theServer.Stop();
            }
            m_Database.Dispose();
        }

        private RemoteCommunicationBridge StartServer(ServerBase theServer, ServerType Type, int Port)
        {
            RemoteCommunicationBridge theBridge = new RemoteCommunicationBridge { ServerType = Type, Host = "127.0.0.1", Port = Port, ServerProperties = m_Properties };
            // The 'as' casts give null for the role the server lacks, so a bridge gets only the
            // side matching its server.
            theBridge.ExecutionServer = theServer as IExecutionServer;
            theBridge.ManagementServer = theServer as IManagementServer;
            theServer.ServerProperties = m_Properties;
            theServer.CommBridge = theBridge;
            theServer.Start();
            m_Started.Add(theServer);
            // Mono's WCF leaves an ambient transaction on the thread that opened a channel or host;
            // the test's own database calls on this thread must not enlist in it
            System.Transactions.Transaction.Current = null;
            return theBridge;
        }

        [Fact]
        public void TheManagementServerRunsWorkflowsOnTheExecutionServerAndReceivesItsEvents()
        {
            int thePort = TestDatabase.FreePort();
            // The execution server takes the port first, so its bridge already reports Connected.
            Assert.True(StartServer(new ExecutionServer(), ServerType.executionServer, thePort).Connected);
            ManagementServer theManagementServer = new ManagementServer();
            RemoteCommunicationBridge theBridge = StartServer(theManagementServer, ServerType.managementServer, thePort);
            theManagementServer.AddClientConnection("C1", ClientType.ManagementConsole);
            theManagementServer.ModifySubscription("C1", EventTypes.ExecutionEvent, EventSubscriptionTypes.All);
            // Connected is true because an execution server is already listening on the shared
            // port.
            Assert.True(theBridge.Connected);

            WorkFlowConstruct theWorkflow = new WorkFlowConstruct { ID = "W1", Name = "Remote" };
            theWorkflow.Items.Add(new WorkFlowItemConstruct { ID = "ITEM1", ConstructID = "T1", ConstructType = ConstructType.Task, AgentID = "A1" });
            var theBreakpoints = new Dictionary<string, List<WorkflowBreakpoint>> { { "W1", new List<WorkflowBreakpoint> { new WorkflowBreakpoint { WorkflowItemID = "ITEM1", Type = BreakpointType.Before } } } };
            string theInstanceID = theBridge.StartWorkflowFromGUIRequested(theWorkflow, theBreakpoints, null, "C1", false, "TX", null).Single();

            Assert.Equal(theInstanceID, theBridge.RunningWorkflowInstancesRequested().Single().WorkflowInstanceID);
            // The execution events of the paused run crossed WCF into C1's queue.
            Assert.Contains(theManagementServer.QueryMessageQueue("C1").NotifyOfExecutionEventLoggedMessages, theMessage => theMessage.Info.WorkflowInstanceID == theInstanceID);

            var theHttpClient = new CommunicationBridgeHTTPServiceContractClient(new BasicHttpBinding(), new EndpointAddress(string.Format("http://127.0.0.1:{0}/BPAServer/CommBridge", thePort + 1000)));
            Assert.True(theHttpClient.RetrieveExecutionServerStatusRequested());
            Assert.Equal(theInstanceID, theHttpClient.RunningWorkflowInstancesRequested().Single().WorkflowInstanceID);
            // started over HTTP, no management request is in flight while the execution server reports the run's events
            string theHttpInstanceID = theHttpClient.StartWorkflowFromGUIRequested(theWorkflow, null, null, "C1", false, "TX2", null).Single();
            theHttpClient.Abort();
            Predicate<NotifyOfExecutionEventLoggedRequestMessage> theRunEnded = theMessage => theMessage.Info.WorkflowInstanceID == theHttpInstanceID && theMessage.Info.Status == WorkFlowItemExecutionStatus.Failed;
            List<NotifyOfExecutionEventLoggedRequestMessage> theEvents = new List<NotifyOfExecutionEventLoggedRequestMessage>();
            // Reading the queue drains it, so messages are gathered across reads. At most 50 tries
            // 100 ms apart means about five seconds before the final assert decides.
            for (int theTry = 0; theTry < 50 && !theEvents.Exists(theRunEnded); theTry++)
            {
                System.Threading.Thread.Sleep(100);
                theEvents.AddRange(theManagementServer.QueryMessageQueue("C1").NotifyOfExecutionEventLoggedMessages);
            }
            Assert.Contains(theEvents, theRunEnded);

            // Stops the paused instance so that nothing is left running.
            theBridge.StopWorkflowInstanceRequested(theInstanceID);
            Assert.Empty(theBridge.RunningWorkflowInstancesRequested());
        }

        [Fact]
        public void AManagementServerWithNoExecutionServerIsNotConnected()
        {
            // No execution server listens on this free port, so the management bridge stays
            // unconnected.
            RemoteCommunicationBridge theBridge = StartServer(new ManagementServer(), ServerType.managementServer, TestDatabase.FreePort());

            Assert.False(theBridge.Connected);
            // The fact passes only if this call on an unconnected bridge returns without throwing.
            theBridge.WorkflowsModifiedAsync(new List<WorkFlowConstruct>());
        }
    }
}
