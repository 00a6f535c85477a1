/*
 * Checks how the ManagementServer routes notifications to its client connections. Every fact
 * starts with two connections from the constructor: SUBSCRIBED, a management console, and AGENT, a
 * task agent. Events come from bridge calls or a LoggingManager built in the test. Each
 * connection's queue is then read through QueryMessageQueue, and some facts also count stored
 * event rows in the database.
 */
using System;
using System.Linq;
using BelveNex.BPAServer;
using BelveNex.Constructs.v11;
using BelveNex.Messages.WCF;
using Xunit;

namespace BPAServer.Tests
{
    public class ManagementServerTests : IDisposable
    {
        private readonly LocalServers m_Servers = new LocalServers();

        public ManagementServerTests()
        {
            // Neither connection is subscribed here; each fact subscribes SUBSCRIBED to the event
            // type it checks.
            m_Servers.ManagementServer.AddClientConnection("SUBSCRIBED", ClientType.ManagementConsole);
            m_Servers.ManagementServer.AddClientConnection("AGENT", ClientType.TaskAgent);
        }

        public void Dispose()
        {
            m_Servers.Dispose();
        }

        [Fact]
        public void ExecutionEventsReachOnlySubscribedConnections()
        {
            m_Servers.ManagementServer.ModifySubscription("SUBSCRIBED", EventTypes.ExecutionEvent, EventSubscriptionTypes.All);

            m_Servers.Bridge.StartWorkflowFromGUIRequested(m_Servers.CreateWorkflowOnAgent(), null, null, "SOMEONE", false, "TX", null);

            Assert.NotEmpty(m_Servers.ManagementServer.QueryMessageQueue("SUBSCRIBED").NotifyOfExecutionEventLoggedMessages);
            // Reading a queue drains it, so a second read straight after the first is empty.
            Assert.Empty(m_Servers.ManagementServer.QueryMessageQueue("SUBSCRIBED").NotifyOfExecutionEventLoggedMessages);
            // AGENT never subscribed to execution events, so it receives none.
            Assert.Empty(m_Servers.ManagementServer.QueryMessageQueue("AGENT").NotifyOfExecutionEventLoggedMessages);
        }

        [Fact]
        public void AuditEventsReachAllSubscribersAndGeneralEventsOnlyTheirOwnConnection()
        {
            LocalServers.LicenseAuditTracking();
            m_Servers.CreateWorkflowOnAgent();
            m_Servers.ManagementServer.ModifySubscription("SUBSCRIBED", EventTypes.AuditEvent, EventSubscriptionTypes.All);

            // The rename comes from AGENT, yet its audit event is delivered to SUBSCRIBED through
            // the audit subscription.
            m_Servers.Bridge.RenameAgentRequested(new AgentConstruct { ID = LocalServers.AgentID, Name = "New Name" }, string.Empty, "AGENT");
            m_Servers.Bridge.SendGeneralEventLoggedMessageRequested(new GeneralEventConstruct { EventText = "for the agent" }, EventTypes.GeneralEvent, "AGENT");

            // Single shows that SUBSCRIBED gets the rename audit and not the general event
            // addressed to AGENT.
            Assert.Equal(GeneralEventCode.AgentRenamed, m_Servers.ManagementServer.QueryMessageQueue("SUBSCRIBED").NotifyOfGeneralEventLoggedMessages.Single().GeneralEvent.EventType);
            // AGENT gets only its own general event; the audit of its rename is not queued for it.
            Assert.Equal("for the agent", m_Servers.ManagementServer.QueryMessageQueue("AGENT").NotifyOfGeneralEventLoggedMessages.Single().GeneralEvent.EventText);
        }

        [Fact]
        public void MessagesForAClientTypeReachOnlyThatTypeAndLicenceNoticesReachAll()
        {
            m_Servers.Bridge.SendMessageToAllClientsOfTypeRequested(new NotifyOfAgentEventRequestMessage(), ClientType.TaskAgent);
            m_Servers.ManagementServer.NotifyOfLicenseChangedRequested(new NotifyOfLicenseChangedRequestMessage());

            QueryMessageQueueResponseMessage theAgentQueue = m_Servers.ManagementServer.QueryMessageQueue("AGENT");
            QueryMessageQueueResponseMessage theConsoleQueue = m_Servers.ManagementServer.QueryMessageQueue("SUBSCRIBED");
            // The agent event goes only to TaskAgent connections, while the licence change reaches
            // both connection types.
            Assert.Single(theAgentQueue.NotifyOfAgentEventMessages);
            Assert.Empty(theConsoleQueue.NotifyOfAgentEventMessages);
            Assert.Single(theAgentQueue.NotifyOfLicenseChangedMessages);
            Assert.Single(theConsoleQueue.NotifyOfLicenseChangedMessages);
        }

        [Fact]
        public void AClientDisconnectIsAuditedAsALogOutNotAFailedLogin()
        {
            LocalServers.LicenseAuditTracking();

            // Only the data manager is given, so this fact checks the stored audit row and no
            // delivered message.
            new LoggingManager { DataManager = m_Servers.Store }.LogClientDisconnect(ClientType.ManagementConsole, null, "S1", "127.0.0.1", new UserConstruct { ID = "U1", Name = "bob" }, "PC1", "bob");

            Assert.Equal(1L, Convert.ToInt64(m_Servers.Database.Scalar("SELECT COUNT(*) FROM belvenexconstructs WHERE ConstructData LIKE '%<EventType>ManagementConsoleLogOut</EventType>%'")));
        }

        [Fact]
        public void AgentSessionsWithNoKnownAgentAreAuditedAndAuditsOfNoConstructAreNot()
        {
            LocalServers.LicenseAuditTracking();
            m_Servers.ManagementServer.ModifySubscription("SUBSCRIBED", EventTypes.AuditEvent, EventSubscriptionTypes.All);
            LoggingManager theLoggingManager = new LoggingManager { DataManager = m_Servers.Store, CommBridge = m_Servers.Bridge };

            // No agent record is given for the session, and both the connect and the disconnect
            // are still stored.
            theLoggingManager.LogClientConnect(ClientType.TaskAgent, null, "S1", "127.0.0.1", null, "PC1", "bob");
            theLoggingManager.LogClientDisconnect(ClientType.TaskAgent, null, "S1", "127.0.0.1", null, "PC1", "bob");
            // A move with no construct and no target is not audited.
            theLoggingManager.LogMoveEvent(null, null, null, new UserConstruct { ID = "U1", Name = "bob" }, "S1");

            // The pattern matches event types that begin with TaskAgent, which here are the
            // connect and the disconnect: 2 rows.
            Assert.Equal(2L, Convert.ToInt64(m_Servers.Database.Scalar("SELECT COUNT(*) FROM belvenexconstructs WHERE ConstructData LIKE '%<EventType>TaskAgent%</EventType>%'")));
            // None of the three calls queues a general event for the audit subscriber, even though
            // two rows were stored.
            Assert.Empty(m_Servers.ManagementServer.QueryMessageQueue("SUBSCRIBED").NotifyOfGeneralEventLoggedMessages);
        }
    }
}
