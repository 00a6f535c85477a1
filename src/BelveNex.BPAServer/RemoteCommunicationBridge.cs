/*
 * Links the server to remote peers over WCF in one of two roles chosen by ServerType. As an
 * execution server it builds a service and a host that exposes it on a port. As a management
 * server it builds a proxy host aimed at a remote host and port. Init must run after ServerType is
 * set and before Connect or Disconnect, because all three switch on the same field and the last
 * two use the objects Init created. Most request methods forward only to the proxy host and
 * otherwise return a default, while event and message pushes go to whichever of the service and
 * the proxy host exist.
 */
using System;
using System.Collections.Generic;
using BelveNex.Constructs.v11;
using BelveNex.Messages.WCF;



namespace BelveNex.BPAServer
{
    /// <summary>
    /// ServerType at Init decides which fields are non-null. executionServer fills m_Service and
    /// m_ServiceHost, and managementServer fills only m_ServiceProxyHost. Any other value leaves
    /// all three null, so Connect and Disconnect do nothing and every forwarding method returns its
    /// default.
    /// </summary>
    public class RemoteCommunicationBridge : CommunicationBridgeBase
    {
        /// <summary>
        /// Created only in the executionServer branch of Init; Connected treats it as connected
        /// only once its state is Opened.
        /// </summary>
        private CommunicationBridgeWCFServiceHost m_ServiceHost = null;
        private CommunicationBridgeWCFService m_Service = null;
        /// <summary>
        /// Read by Init, Connect and Disconnect; there is no getter, so the active role shows only
        /// through which of the three fields are non-null.
        /// </summary>
        private BelveNex.BPAServer.DataManager.v11.ServerType m_ServerType;
        /// <summary>
        /// Created only in the managementServer branch of Init; the null check on this field gates
        /// nearly all request forwarding in this class.
        /// </summary>
        private CommunicationBridgeWCFServiceProxyHost m_ServiceProxyHost = null;

        /// <summary>
        /// Set this before Init and leave it unchanged afterwards. If it changes, Connect and
        /// Disconnect take the branch for the new role while the fields still hold the objects
        /// built for the old one.
        /// </summary>
        public BelveNex.BPAServer.DataManager.v11.ServerType ServerType
        {
            set { m_ServerType = value; }
        }
        /// <summary>
        /// Returns false if the host has not been started.
        /// </summary>
        public override bool Connected
        {
            // The two checks are independent, and either one alone can make the result true. A
            // proxy counts while it is still Opening, but the service host counts only once it is
            // Opened. Before Init, or for an unknown role, both fields are null and the result
            // stays false.
            get
            {
                bool ret = false;
                if (m_ServiceProxyHost != null)
                {
                    if (m_ServiceProxyHost.ProxyState == System.ServiceModel.CommunicationState.Opened || m_ServiceProxyHost.ProxyState == System.ServiceModel.CommunicationState.Opening)
                    {
                        ret = true;
                    }
                }
                if (m_ServiceHost != null && m_ServiceHost.HostState == System.ServiceModel.CommunicationState.Opened)
                    ret = true;
                return ret;

            }
        }

        /// <summary>
        /// Builds, but does not open, the objects for the current role from inherited settings:
        /// port, host, server properties and the execution or management implementor. Opening is
        /// left to Connect.
        /// </summary>
        public override void Init()
        {

            switch (m_ServerType)
            {
                case BelveNex.BPAServer.DataManager.v11.ServerType.executionServer:
                    m_Service = new CommunicationBridgeWCFService();

                    // The service is handed the inherited execution server object as its
                    // implementor, and the host is then given this same service instance to
                    // expose.
                    m_Service.ServerImplementor = m_ExecutionServer;
                    
                    m_ServiceHost = new CommunicationBridgeWCFServiceHost();
                    m_ServiceHost.ServiceInstance = m_Service;
                    // One inherited port serves both endpoints, so with m_Port 8000 the TCP and
                    // HTTP ports are both set to 8000.
                    m_ServiceHost.TCPServicePort = m_Port;
                    m_ServiceHost.HTTPServicePort = m_Port;
                    // The SSL flag and the certificate search type, value, store location and
                    // store name are copied from the inherited server properties, all before the
                    // host's Init call. The management branch sets none of these.
                    m_ServiceHost.UseSecurity = m_ServerProperties.UseSSL;
                    m_ServiceHost.CertSearchType = m_ServerProperties.CertSearchType;
                    m_ServiceHost.CertSearchValue = m_ServerProperties.CertSearchValue;
                    m_ServiceHost.CertStoreLocation = m_ServerProperties.CertStoreLocation;
                    m_ServiceHost.CertStoreName = m_ServerProperties.CertStoreName;
                    m_ServiceHost.Init();

                    break;
                case BelveNex.BPAServer.DataManager.v11.ServerType.managementServer:
                    // The management branch only configures the proxy. Unlike the execution branch
                    // it makes no Init call on the object, and Connect opens it directly.
                    m_ServiceProxyHost = new CommunicationBridgeWCFServiceProxyHost();
                    m_ServiceProxyHost.ClientImplementor = m_ManagementServer;
                    m_ServiceProxyHost.Host = m_Host;
                    m_ServiceProxyHost.Port = m_Port;

                    break;
                // An unknown role creates nothing, so every later call falls back to its no-op or
                // default result.
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens whichever object Init created for the role. It needs Init to have run for the same
        /// ServerType, because the field is used without a null check.
        /// </summary>
        public override void Connect()
        {
            switch (m_ServerType)
            {
                case BelveNex.BPAServer.DataManager.v11.ServerType.executionServer:
                    m_ServiceHost.Open();
                    break;
                case BelveNex.BPAServer.DataManager.v11.ServerType.managementServer:
                    m_ServiceProxyHost.Open();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Closes the object for the current role. Like Connect, it uses the field without a null
        /// check and depends on Init having created it.
        /// </summary>
        public override void Disconnect()
        {
            switch (m_ServerType)
            {
                case BelveNex.BPAServer.DataManager.v11.ServerType.executionServer:
                    m_ServiceHost.Close();
                    break;
                case BelveNex.BPAServer.DataManager.v11.ServerType.managementServer:
                    m_ServiceProxyHost.Close();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Acts only in the management role; in the execution role, or before Init, the call does
        /// nothing.
        /// </summary>
        public override void InitConnection()
        {
            if(m_ServiceProxyHost != null)
                m_ServiceProxyHost.InitConnection();
        }

        /// <summary>
        /// This and the next two notification methods reach the remote side only through the proxy
        /// host; in the execution role they are silently dropped.
        /// </summary>
        public override void WorkflowsModified(List<WorkFlowConstruct> theWorkflows)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.WorkflowsModified(theWorkflows);
        }

        public override void AgentPropertiesModified(AgentPropertiesConstruct theAgentProperties)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.AgentPropertiesModified(theAgentProperties);
        }

        public override void ExecutionServerPropertiesModified(ExecutionServerPropertiesConstruct theExecutionServerProperties, ServerPropertiesConstruct theServerProperties)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.ExecutionServerPropertiesModified(theExecutionServerProperties, theServerProperties);
        }

        /// <summary>
        /// Returns null when there is no proxy host, so a caller in the execution role must handle
        /// a null result.
        /// </summary>
        public override ExecutionServerPropertiesConstruct GetExecutionServerPropertiesRequested()
        {
            ExecutionServerPropertiesConstruct ret = null;
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.GetExecutionServerPropertiesRequested();
            return ret;
        }

        /// <summary>
        /// Returns false when there is no proxy host, the same value a forwarded call can return.
        /// </summary>
        public override bool RetrieveExecutionServerStatusRequested()
        {
            bool ret = false;
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.RetrieveExecutionServerStatusRequested();
            return ret;
        }

        /// <summary>
        /// The only query that consults both objects. The service's list is taken first and is then
        /// replaced by the proxy host's list if that also exists, so when both are present only the
        /// proxy's answer comes back. With neither object, the caller gets an empty list rather
        /// than null.
        /// </summary>
        public override List<ConnectionInformation> GetConnectedAgentInfoListRequested()
        {
            List<ConnectionInformation> ret = new List<ConnectionInformation>();

            if (m_Service != null)
                ret = m_Service.GetConnectedAgentInfoListRequested();

            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.GetConnectedAgentInfoListRequested();

            return ret;
        }

        /// <summary>
        /// Without a proxy host the empty list is returned; AgentID is passed through without any
        /// check.
        /// </summary>
        public override List<TriggerConstruct> GetTriggersAssignedToAgentRequested(string AgentID)
        {
            List<TriggerConstruct> ret = new List<TriggerConstruct>();
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.GetTriggersAssignedToAgentRequested(AgentID);
            return ret;
        }

        public override List<InstanceConstruct> GetInstancesRunningOnAgentRequested(string AgentID)
        {
            List<InstanceConstruct> ret = new List<InstanceConstruct>();
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.GetInstancesRunningOnAgentRequested(AgentID);
            return ret;
        }

        /// <summary>
        /// The three running-instance queries share this shape: an empty list by default, or the
        /// proxy host's list when it exists.
        /// </summary>
        public override List<RunningWorkflowItemInstanceInfo> RunningWorkflowInstancesRequested()
        {
            List<RunningWorkflowItemInstanceInfo> ret = new List<RunningWorkflowItemInstanceInfo>();
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.RunningWorkflowInstancesRequested();
            return ret;
        }

        public override List<RunningWorkflowItemInstanceInfo> RunningTaskInstancesRequested()
        {
            List<RunningWorkflowItemInstanceInfo> ret = new List<RunningWorkflowItemInstanceInfo>();
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.RunningTaskInstancesRequested();
            return ret;
        }

        public override List<RunningWorkflowItemInstanceInfo> RunningProcessInstancesRequested()
        {
            List<RunningWorkflowItemInstanceInfo> ret = new List<RunningWorkflowItemInstanceInfo>();
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.RunningProcessInstancesRequested();
            return ret;

        }

        /// <summary>
        /// Trigger setup and trigger distribution requests are forwarded only in the management
        /// role.
        /// </summary>
        public override void SetSystemTriggersForAllWorkFlowsRequested()
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.SetSystemTriggersForAllWorkFlowsRequested();
        }

        public override void SendAgentsTriggerAssignmentsRequested()
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.SendAgentsTriggerAssignmentsRequested();
        }

        /// <summary>
        /// Returns null when there is no proxy host; otherwise the proxy host's response is passed
        /// back unchanged.
        /// </summary>
        public override RenameConstructResponseMessage RenameAgentRequested(AgentConstruct theAgent, string CurrentUserID, string SenderConnectionID)
        {
            RenameConstructResponseMessage ret = null;
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.RenameAgentRequested(theAgent, CurrentUserID, SenderConnectionID);
            return ret;
        }

        public override void UpgradeAgentRequested(string AgentID, UserConstruct theUser)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.UpgradeAgentRequested(AgentID, theUser);
        }

        /// <summary>
        /// Variables defaults to null and is forwarded as is, so the proxy host receives null when
        /// the caller omits it. Without a proxy host the result is null, not an empty list.
        /// </summary>
        public override List<string> StartWorkflowFromGUIRequested(WorkFlowConstruct WorkFlow, Dictionary<string, List<WorkflowBreakpoint>> Breakpoints, List<string> StartingItemIDs, string ReportingConnectionID, bool ResumeFromFailure, string TransactionID, UserConstruct User, Dictionary<string, string> Variables = null)
        {
            List<string> ret = null;
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.StartWorkflowFromGUIRequested(WorkFlow, Breakpoints, StartingItemIDs, ReportingConnectionID, ResumeFromFailure, TransactionID, User, Variables);
            return ret;
        }

        /// <summary>
        /// This method and the stop, pause, resume, step and breakpoint requests after it are
        /// one-way forwards. With no proxy host they are dropped without any signal to the caller.
        /// </summary>
        public override void StopTaskInstanceRequested(string TaskInstanceID)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.StopTaskInstanceRequested(TaskInstanceID);
        }

        public override void StopWorkflowInstanceRequested(string WorkflowInstanceID)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.StopWorkflowInstanceRequested(WorkflowInstanceID);
        }

        public override void StopWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.StopWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);
        }

        public override void StopAllWorkflowInstancesRequested()
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.StopAllWorkflowInstancesRequested();
        }

        public override void PauseWorkflowInstanceRequested(string WorkflowInstanceID)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.PauseWorkflowInstanceRequested(WorkflowInstanceID);
        }

        public override void PauseWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.PauseWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);
        }

        public override void ResumeWorkflowInstanceRequested(string WorkflowInstanceID)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.ResumeWorkflowInstanceRequested(WorkflowInstanceID);
        }

        public override void ResumeWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.ResumeWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);
        }

        public override void ResumeFailedWorkflowRequested(string WorkflowID)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.ResumeFailedWorkflowRequested(WorkflowID);
        }

        public override void StepWorkflowItemRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.StepWorkflowItemRequested(WorkflowInstanceID, WorkflowItemInstanceID);
        }

        public override void AddWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, BreakpointType Type)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.AddWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID, Type);
        }

        public override void RemoveWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.RemoveWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID);
        }

        /// <summary>
        /// When there is no proxy host, CouldConnectToDatastore and DoTablesExist keep the values
        /// the caller passed in, so those initial values act as the defaults.
        /// </summary>
        public override void QueryDoTablesExist(DataStoreType CurrentDataStoreType, string CurrentConnectionString, ref bool CouldConnectToDatastore, ref bool DoTablesExist)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.QueryDoTablesExist(CurrentDataStoreType, CurrentConnectionString, ref CouldConnectToDatastore, ref DoTablesExist);
        }

        /// <summary>
        /// Migration and table creation run only through the proxy host; in the execution role they
        /// do nothing.
        /// </summary>
        public override void MigrateFromPreviousToCurrentDataStoreRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString, DataStoreType PreviousDataStoreType, string PreviousConnectionString)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.MigrateFromPreviousToCurrentDataStoreRequested(CurrentDataStoreType, CurrentConnectionString, PreviousDataStoreType, PreviousConnectionString);
        }

        /// <summary>
        /// Returns false when there is no proxy host, without any connection attempt.
        /// </summary>
        public override bool TestDataStoreConnectionRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString)
        {
            bool ret = false;
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.TestDataStoreConnectionRequested(CurrentDataStoreType, CurrentConnectionString);
            return ret;
        }

        public override void CreateDatabaseTablesRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.CreateDatabaseTablesRequested(CurrentDataStoreType, CurrentConnectionString);
        }

        /// <summary>
        /// Both metrics queries return null, not an empty object or list, when there is no proxy
        /// host.
        /// </summary>
        public override ExecutionServerMetrics GetExecutionServerMetricsRequested()
        {
            ExecutionServerMetrics ret = null;
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.GetExecutionServerMetricsRequested();
            return ret;
        }

        public override List<AgentMetrics> GetAllAgentMetricsRequested()
        {
            List<AgentMetrics> ret = null;
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.GetAllAgentMetricsRequested();
            return ret;
        }

        /// <summary>
        /// All three license calls return a null response message when there is no proxy host, so
        /// callers must check for null before reading the response.
        /// </summary>
        public override ApplyLicenseKeyResponseMessage ApplyLicenseKeyRequested(ApplyLicenseKeyRequestMessage Request)
        {
            ApplyLicenseKeyResponseMessage ret = null;
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.ApplyLicenseKeyRequested(Request);
            return ret;
        }

        public override GetLicenseKeyInfoResponseMessage GetLicenseKeyInfoRequested(GetLicenseKeyInfoRequestMessage Request)
        {
            GetLicenseKeyInfoResponseMessage ret = null;
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.GetLicenseKeyInfoRequested(Request);
            return ret;
        }

        public override GetTrialLicenseKeyResponseMessage GetTrialLicenseKeyRequested(GetTrialLicenseKeyRequestMessage Request)
        {
            GetTrialLicenseKeyResponseMessage ret = null;
            if (m_ServiceProxyHost != null)
                ret = m_ServiceProxyHost.GetTrialLicenseKeyRequested(Request);
            return ret;
        }

        /// <summary>
        /// Unlike the request forwards, event pushes go to the service and to the proxy host,
        /// whichever exist, with the service called first.
        /// </summary>
        public override void SendGeneralEventLoggedMessageRequested(GeneralEventConstruct GeneralEvent, EventTypes theEventType, string ConnectionID)
        {
            if (m_Service != null)
                m_Service.SendGeneralEventLoggedMessageRequested(GeneralEvent, theEventType, ConnectionID);

            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.SendGeneralEventLoggedMessageRequested(GeneralEvent, theEventType, ConnectionID);
        }

        public override void SendExecutionEventLoggedMessageRequested(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID)
        {
            if(m_Service != null)
                m_Service.SendExecutionEventLoggedMessageRequested(ItemInstanceInfo, ConnectionID);

            if(m_ServiceProxyHost != null)
                m_ServiceProxyHost.SendExecutionEventLoggedMessageRequested(ItemInstanceInfo, ConnectionID);
        }

        /// <summary>
        /// Wraps one message in a QueryMessageQueueResponseMessage by adding it to the list that
        /// matches its exact runtime type. For example, a NotifyOfAgentEventRequestMessage becomes
        /// the single entry added to NotifyOfAgentEventMessages. The check is exact type equality,
        /// so a derived type matches no branch. An unmatched message is left out, but the response
        /// is still sent.
        /// </summary>
        public override void SendMessageToAllClientsOfTypeRequested(MessageBase Message, ClientType AgentType)
        {
            QueryMessageQueueResponseMessage Response = new QueryMessageQueueResponseMessage();
            // Message must not be null, because GetType on a null reference throws
            // NullReferenceException before anything is sent.
            Type MessageType = Message.GetType();
            if (MessageType == typeof(NotifyOfMetricsReportedRequestMessage))
            {
                NotifyOfMetricsReportedRequestMessage tmpMessage = (NotifyOfMetricsReportedRequestMessage)Message;
                Response.NotifyOfMetricsReportedMessages.Add(tmpMessage);
            }
            else if (MessageType == typeof(NotifyOfExecutionEventLoggedRequestMessage))
            {
                NotifyOfExecutionEventLoggedRequestMessage tmpMessage = (NotifyOfExecutionEventLoggedRequestMessage)Message;
                Response.NotifyOfExecutionEventLoggedMessages.Add(tmpMessage);
            }
            else if (MessageType == typeof(NotifyOfGeneralEventLoggedRequestMessage))
            {
                NotifyOfGeneralEventLoggedRequestMessage tmpMessage = (NotifyOfGeneralEventLoggedRequestMessage)Message;
                Response.NotifyOfGeneralEventLoggedMessages.Add(tmpMessage);
            }
            else if (MessageType == typeof(NotifyOfVariablesChangedRequestMessage))
            {
                NotifyOfVariablesChangedRequestMessage tmpMessage = (NotifyOfVariablesChangedRequestMessage)Message;
                Response.NotifyOfVariablesChangedMessages.Add(tmpMessage);
            }
            else if (MessageType == typeof(NotifyOfAgentEventRequestMessage))
            {
                NotifyOfAgentEventRequestMessage tmpMessage = (NotifyOfAgentEventRequestMessage)Message;
                Response.NotifyOfAgentEventMessages.Add(tmpMessage);
            }
            else if (MessageType == typeof(NotifyOfLicenseChangedRequestMessage))
            {
                NotifyOfLicenseChangedRequestMessage tmpMessage = (NotifyOfLicenseChangedRequestMessage)Message;
                Response.NotifyOfLicenseChangedMessages.Add(tmpMessage);
            }


            // The same response object goes to both the service and the proxy host when both
            // exist, with AgentType passed along unchanged.
            if(m_Service != null)
                m_Service.SendMessageToAllClientsOfTypeRequested(Response, AgentType);
            if(m_ServiceProxyHost != null)
                m_ServiceProxyHost.SendMessageToAllClientsOfTypeRequested(Response, AgentType);
        }

        /// <summary>
        /// Builds the response the same way as SendMessageToAllClientsOfTypeRequested and differs
        /// only in the target, a single session given by SessionID. A new message type must be
        /// added to both type chains to be delivered by both methods.
        /// </summary>
        public override void SendMessageToSpecificClientRequested(MessageBase Message, string SessionID)
        {
            QueryMessageQueueResponseMessage Response = new QueryMessageQueueResponseMessage();
            Type MessageType = Message.GetType();
            if (MessageType == typeof(NotifyOfMetricsReportedRequestMessage))
            {
                NotifyOfMetricsReportedRequestMessage tmpMessage = (NotifyOfMetricsReportedRequestMessage)Message;
                Response.NotifyOfMetricsReportedMessages.Add(tmpMessage);
            }
            else if (MessageType == typeof(NotifyOfExecutionEventLoggedRequestMessage))
            {
                NotifyOfExecutionEventLoggedRequestMessage tmpMessage = (NotifyOfExecutionEventLoggedRequestMessage)Message;
                Response.NotifyOfExecutionEventLoggedMessages.Add(tmpMessage);
            }
            else if (MessageType == typeof(NotifyOfGeneralEventLoggedRequestMessage))
            {
                NotifyOfGeneralEventLoggedRequestMessage tmpMessage = (NotifyOfGeneralEventLoggedRequestMessage)Message;
                Response.NotifyOfGeneralEventLoggedMessages.Add(tmpMessage);
            }
            else if (MessageType == typeof(NotifyOfVariablesChangedRequestMessage))
            {
                NotifyOfVariablesChangedRequestMessage tmpMessage = (NotifyOfVariablesChangedRequestMessage)Message;
                Response.NotifyOfVariablesChangedMessages.Add(tmpMessage);
            }
            else if (MessageType == typeof(NotifyOfAgentEventRequestMessage))
            {
                NotifyOfAgentEventRequestMessage tmpMessage = (NotifyOfAgentEventRequestMessage)Message;
                Response.NotifyOfAgentEventMessages.Add(tmpMessage);
            }
            else if (MessageType == typeof(NotifyOfLicenseChangedRequestMessage))
            {
                NotifyOfLicenseChangedRequestMessage tmpMessage = (NotifyOfLicenseChangedRequestMessage)Message;
                Response.NotifyOfLicenseChangedMessages.Add(tmpMessage);
            }

            // Both targets receive the same response and SessionID; with neither object present
            // the built response is discarded.
            if(m_Service != null)
                m_Service.SendMessageToSpecificClientRequested(Response, SessionID);
            if(m_ServiceProxyHost != null)
                m_ServiceProxyHost.SendMessageToSpecificClientRequested(Response, SessionID);
        }




        #region Async Stuff
        /// <summary>
        /// The asynchronous variants call the proxy host's Async counterparts and return nothing to
        /// wait on. Like the synchronous forms, they do nothing when no proxy host exists.
        /// </summary>
        public override void WorkflowsModifiedAsync(List<WorkFlowConstruct> theWorkflows)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.WorkflowsModifiedAsync(theWorkflows);
        }

        public override void SetSystemTriggersForAllWorkFlowsRequestedAsync()
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.SetSystemTriggersForAllWorkFlowsRequestedAsync();
        }

        public override void SendAgentsTriggerAssignmentsRequestedAsync()
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.SendAgentsTriggerAssignmentsRequestedAsync();
        }

        /// <summary>
        /// Breakpoint changes, added or removed, are forwarded only in the management role.
        /// </summary>
        public override void AddWorkflowBreakpointRequestedAsync(string WorkflowInstanceID, string WorkflowItemID, BreakpointType Type)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.AddWorkflowBreakpointRequestedAsync(WorkflowInstanceID, WorkflowItemID, Type);
        }

        public override void RemoveWorkflowBreakpointRequestedAsync(string WorkflowInstanceID, string WorkflowItemID)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.RemoveWorkflowBreakpointRequestedAsync(WorkflowInstanceID, WorkflowItemID);
        }

        /// <summary>
        /// Same as AgentPropertiesModified, but through the proxy host's asynchronous call; dropped
        /// when no proxy host exists.
        /// </summary>
        public override void AgentPropertiesModifiedAsync(AgentPropertiesConstruct theAgentProperties)
        {
            if (m_ServiceProxyHost != null)
                m_ServiceProxyHost.AgentPropertiesModifiedAsync(theAgentProperties);
        }
        #endregion
    }
}
