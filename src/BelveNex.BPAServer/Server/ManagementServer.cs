/*
 * Keeps one pending response per client connection, keyed by connection ID, and fills it as
 * messages arrive through the IManagementServer calls. A client polling QueryMessageQueue takes
 * its pending response and leaves a fresh empty one behind. Enqueue sorts each message into the
 * list of that response matching its type. Every read and write of the connection map happens
 * under a lock on the map, so a message lands either in the response being handed over or in its
 * replacement. Event subscriptions and event-logged messages go through the inherited logging
 * manager.
 */
using BelveNex.Constructs.v11;
using BelveNex.Messages.WCF;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace BelveNex.BPAServer
{
    /// <summary>
    /// The Management Server: receives the Execution Server's events and messages and keeps, per client
    /// connection, what that connection has been sent until it asks for its queue.
    /// </summary>
    public class ManagementServer : ServerBase, IManagementServer
    {
        #region Types

        /// <summary>
        /// Per-connection state: the client kind used by type-wide sends, and the response that
        /// collects messages until the next poll.
        /// </summary>
        private class ClientConnection
        {
            public ClientType Type;
            public QueryMessageQueueResponseMessage Queue = new QueryMessageQueueResponseMessage();
        }

        #endregion

        #region Members

        /// <summary>
        /// SendMessageToSpecificClientRequested also looks this map up, by SessionID. A message
        /// therefore reaches a client only if the session ID equals that client's connection ID.
        /// </summary>
        private readonly Dictionary<string, ClientConnection> m_Connections = new Dictionary<string, ClientConnection>();

        #endregion

        #region Construction

        public ManagementServer()
        {
            m_EventLogSourceName = BelvenexConstants.BPA_MANAGEMENTSERVER_NAME;
        }

        #endregion

        #region Start and Stop

        public override void Start()
        {
            base.Start();
            // When SHUTTING_DOWN is set after the base start, the bridge is left untouched.
            if (SHUTTING_DOWN) return;

            // Init sits outside the try, so its failure leaves Start. Only Connect and
            // InitConnection failures are logged as warnings, and the server keeps running after
            // them.
            m_CommBridge.Init();
            try
            {
                m_CommBridge.Connect();
                m_CommBridge.InitConnection();
            }
            catch (Exception ex)
            {
                // the Execution Server may come later: the bridge reports that it is not connected
                _stringManager.GuardedWriteToEventLog(m_EventLogSourceName, "Could not connect to the Execution Server: " + ex.Message, EventLogEntryType.Warning);
            }
        }

        #endregion

        #region Client Connections

        /// <summary>
        /// A client connection (Smart Client, agent) that is sent messages, with the default event subscription.
        /// </summary>
        public void AddClientConnection(string ConnectionID, ClientType Type)
        {
            // Assigning by key replaces any existing connection with the same ID, which drops its
            // undelivered messages and resets its kind.
            lock (m_Connections)
                m_Connections[ConnectionID] = new ClientConnection { Type = Type };
            m_LoggingManager.AddDefaultSubscription(ConnectionID);
        }

        public void ModifySubscription(string ConnectionID, EventTypes theEventType, EventSubscriptionTypes theSubscriptionType)
        {
            m_LoggingManager.ModifySubscription(ConnectionID, theEventType, theSubscriptionType);
        }

        /// <summary>
        /// Hands over what the connection has been sent since it last asked.
        /// </summary>
        public QueryMessageQueueResponseMessage QueryMessageQueue(string ConnectionID)
        {
            lock (m_Connections)
            {
                ClientConnection theConnection;
                // An unknown ID gets a new empty response, with neither ConnectionID nor
                // ResponseResult set.
                if (!m_Connections.TryGetValue(ConnectionID, out theConnection))
                    return new QueryMessageQueueResponseMessage();

                QueryMessageQueueResponseMessage theQueue = theConnection.Queue;
                // Swapping in a new response under the lock hands each message over once: the next
                // poll gets only what arrived after this one.
                theConnection.Queue = new QueryMessageQueueResponseMessage();
                theQueue.ConnectionID = ConnectionID;
                theQueue.ResponseResult = true;
                return theQueue;
            }
        }

        #endregion

        #region IManagementServer

        public void SendGeneralEventLoggedMessageRequested(GeneralEventConstruct GeneralEvent, EventTypes theEventType, string ConnectionID)
        {
            m_LoggingManager.SendGeneralEventLoggedMessage(GeneralEvent, theEventType, ConnectionID);
        }

        public void SendExecutionEventLoggedMessageRequested(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID)
        {
            m_LoggingManager.SendExecutionEventLoggedMessage(ItemInstanceInfo, ConnectionID);
        }

        public void SendMessageToAllClientsOfTypeRequested(MessageBase Message, ClientType AgentType)
        {
            lock (m_Connections)
            {
                // Every connection of the given kind gets the same Message object added to its own
                // response.
                foreach (ClientConnection theConnection in m_Connections.Values.Where(theConnection => theConnection.Type == AgentType))
                    Enqueue(theConnection.Queue, Message);
            }
        }

        public void SendMessageToSpecificClientRequested(MessageBase Message, string SessionID)
        {
            lock (m_Connections)
            {
                ClientConnection theConnection;
                // A session ID with no matching connection drops the message without notice.
                if (m_Connections.TryGetValue(SessionID, out theConnection))
                    Enqueue(theConnection.Queue, Message);
            }
        }

        public void NotifyOfLicenseChangedRequested(NotifyOfLicenseChangedRequestMessage Request)
        {
            lock (m_Connections)
            {
                // License changes go to every connection, whatever its kind.
                foreach (ClientConnection theConnection in m_Connections.Values)
                    Enqueue(theConnection.Queue, Request);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Only the six listed message types are kept; any other MessageBase fails every test and
        /// is dropped. A message passing more than one test lands only in the first matching list.
        /// </summary>
        private static void Enqueue(QueryMessageQueueResponseMessage Queue, MessageBase Message)
        {
            if (Message is NotifyOfMetricsReportedRequestMessage)
                Queue.NotifyOfMetricsReportedMessages.Add((NotifyOfMetricsReportedRequestMessage)Message);
            else if (Message is NotifyOfExecutionEventLoggedRequestMessage)
                Queue.NotifyOfExecutionEventLoggedMessages.Add((NotifyOfExecutionEventLoggedRequestMessage)Message);
            else if (Message is NotifyOfGeneralEventLoggedRequestMessage)
                Queue.NotifyOfGeneralEventLoggedMessages.Add((NotifyOfGeneralEventLoggedRequestMessage)Message);
            else if (Message is NotifyOfVariablesChangedRequestMessage)
                Queue.NotifyOfVariablesChangedMessages.Add((NotifyOfVariablesChangedRequestMessage)Message);
            else if (Message is NotifyOfAgentEventRequestMessage)
                Queue.NotifyOfAgentEventMessages.Add((NotifyOfAgentEventRequestMessage)Message);
            else if (Message is NotifyOfLicenseChangedRequestMessage)
                Queue.NotifyOfLicenseChangedMessages.Add((NotifyOfLicenseChangedRequestMessage)Message);
        }

        #endregion
    }
}
