/*
 * Runs as a service and builds the servers the settings file names. OnStart reads the settings and
 * fills one ServerPropertiesConstruct that the bridge and every created server share. It uses an
 * in-process bridge when both servers run and a remote one otherwise, wires each created server to
 * that bridge, and starts them. The inherited m_Server holds the execution server when there is
 * one and the management server otherwise. m_ManagementServer keeps the management server so it
 * can be started and stopped apart from m_Server.
 */
using BelveNex.BPAServer.DataManager.v11;
using BelveNex.Constructs.v11;
using BelveNex.Utilities.v11;
using System;
using System.Diagnostics;

namespace BelveNex.BPAServer
{
    /// <summary>
    /// The Windows service (or mono-service) that runs the servers the settings file names.
    /// </summary>
    public class BPAService : BelveNexServiceBase
    {
        #region Members

        /// <summary>
        /// Null in ExecutionServer mode. In ManagementServer mode it is the same object as
        /// m_Server, and the start and stop checks rely on that to act on it only once.
        /// </summary>
        private ManagementServer m_ManagementServer = null;

        #endregion

        #region Construction

        public BPAService()
        {
            ServiceName = "BPAServer";
            m_EventLogSourceName = BelvenexConstants.BPAServerName;
        }

        #endregion

        #region Service

        protected override void OnStart(string[] args)
        {
            BPAServerSettings theSettings;
            try
            {
                theSettings = BPAServerSettings.Load(InfoManagerConstants.SERVER_CONFIG_PATH);
            }
            catch (Exception ex)
            {
                // The path and the reader's error go both to the event log and into the thrown
                // exception, which wraps the original. As a result the service does not start
                // without readable settings.
                string message = string.Format("The settings file '{0}' could not be read, so the server does not start: {1}", InfoManagerConstants.SERVER_CONFIG_PATH, ex.Message);
                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, EventLogEntryType.Error);
                throw new InvalidOperationException(message, ex);
            }

            ServerPropertiesConstruct theServerProperties = new ServerPropertiesConstruct();
            theServerProperties.DataStore = theSettings.DataStore;
            theServerProperties.ConnectionString = theSettings.ConnectionString;

            CommunicationBridgeBase theBridge;
            if (theSettings.Servers == ServerMode.Both)
            {
                theBridge = new LocalCommunicationBridge();
            }
            else
            {
                RemoteCommunicationBridge theRemoteBridge = new RemoteCommunicationBridge();
                // Reached only in ExecutionServer or ManagementServer mode, so each mode maps one
                // to one onto a ServerType value.
                theRemoteBridge.ServerType = theSettings.Servers == ServerMode.ExecutionServer ? ServerType.executionServer : ServerType.managementServer;
                theBridge = theRemoteBridge;
            }
            theBridge.Host = theSettings.Host;
            theBridge.Port = theSettings.Port;
            theBridge.ServerProperties = theServerProperties;

            // Modes are tested by exclusion, and Both passes this test and the next. For example,
            // Servers = Both creates both servers, with m_Server the execution server and
            // m_ManagementServer the second one started.
            if (theSettings.Servers != ServerMode.ManagementServer)
            {
                ExecutionServer theExecutionServer = new ExecutionServer();
                theExecutionServer.ServerProperties = theServerProperties;
                theExecutionServer.CommBridge = theBridge;
                theBridge.ExecutionServer = theExecutionServer;
                m_Server = theExecutionServer;
            }
            if (theSettings.Servers != ServerMode.ExecutionServer)
            {
                m_ManagementServer = new ManagementServer();
                m_ManagementServer.ServerProperties = theServerProperties;
                m_ManagementServer.CommBridge = theBridge;
                theBridge.ManagementServer = m_ManagementServer;
                // Relies on m_Server still being null when no execution server was made, so the
                // management server becomes m_Server only in ManagementServer mode.
                if (m_Server == null)
                    m_Server = m_ManagementServer;
            }

            // The execution server starts before the management server, whose own Start connects
            // through the bridge.
            m_Server.Start();
            if (m_ManagementServer != null && m_ManagementServer != m_Server)
                m_ManagementServer.Start();

            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, string.Format("The server started ({0}).", theSettings.Servers), EventLogEntryType.Information);
        }

        protected override void OnStop()
        {
            // The management server is stopped before the base OnStop runs, and only when it is
            // not m_Server. In ManagementServer mode this step is therefore skipped.
            if (m_ManagementServer != null && m_ManagementServer != m_Server)
                m_ManagementServer.Stop();
            base.OnStop();
        }

        #endregion
    }
}
