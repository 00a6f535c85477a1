/*
 * Exposes the execution server over WCF: one service object implements both the TCP and the HTTP
 * contract and relays each inbound request to an IExecutionServer assigned through
 * ServerImplementor. Until that implementor is assigned, requests get a default answer instead of
 * failing: void calls do nothing, most list queries return an empty list, and other queries return
 * null or false. In the other direction, a TCP client calls InitConnection to register its duplex
 * callback channel. The Send... methods later push events and messages through that one stored
 * channel and discard any error. ServerImplementor and a client's InitConnection call therefore
 * have to come first for calls to have an effect.
 */
using BelveNex.Constructs.v11;
using BelveNex.Messages.WCF;
using BelveNex.Utilities.v11;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace BelveNex.BPAServer
{
    /// <summary>
    /// InstanceContextMode.Single is what lets the host class hand this already-built object to
    /// ServiceHost. ConcurrencyMode.Multiple lets WCF run calls from different clients on this one
    /// object at the same time.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class CommunicationBridgeWCFService : ICommunicationBridgeTCPServiceContract, ICommunicationBridgeHTTPServiceContract
    {
        /// <summary>
        /// Write-only from outside. Assigning null returns every relay method to its default
        /// answer.
        /// </summary>
        public IExecutionServer ServerImplementor { set { m_ServerImplementor = value; } }

        /// <summary>
        /// Null until ServerImplementor is set; each relay method checks it before forwarding.
        /// </summary>
        private IExecutionServer m_ServerImplementor = null;
        /// <summary>
        /// Only one callback channel is held. The last client to call InitConnection replaces any
        /// earlier one, so pushed events reach that client alone.
        /// </summary>
        private ICommunicationBridgeTCPCallbackContract m_CallbackChannel = null;

        #region ICommunicationBridgeTCPServiceContract
        /// <summary>
        /// Captures the calling client's callback channel. Outside a WCF call
        /// OperationContext.Current is null and nothing changes. A null channel also leaves the
        /// previously stored one in place.
        /// </summary>
        public void InitConnection()
        {
            var client = OperationContext.Current;
            if (client != null)
            {
                var hold = client.GetCallbackChannel<ICommunicationBridgeTCPCallbackContract>();
                if (hold != null)
                    m_CallbackChannel = hold;
            }
        }
        #endregion ICommunicationBridgeTCPServiceContract

        #region IBPAExecutionServer
        /// <summary>
        /// Forwards the changed workflows; with no implementor the notification is dropped without
        /// any error.
        /// </summary>
        public void WorkflowsModified(List<WorkFlowConstruct> theWorkflows)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.WorkflowsModified(theWorkflows);
        }

        public void ExecutionServerPropertiesModified(ExecutionServerPropertiesConstruct theExecutionServerProperties, ServerPropertiesConstruct theServerProperties)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.ExecutionServerPropertiesModified(theExecutionServerProperties, theServerProperties);
        }

        public void AgentPropertiesModified(AgentPropertiesConstruct theAgentProperties)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.AgentPropertiesModified(theAgentProperties);
        }

        /// <summary>
        /// Returns null when no implementor is set, so callers have to handle a missing result.
        /// </summary>
        public ExecutionServerPropertiesConstruct GetExecutionServerPropertiesRequested()
        {
            ExecutionServerPropertiesConstruct hold = null;
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.GetExecutionServerPropertiesRequested();
            return hold;
        }

        /// <summary>
        /// Reports false when no implementor is set; otherwise the implementor's answer is
        /// returned.
        /// </summary>
        public bool RetrieveExecutionServerStatusRequested()
        {
            bool hold = false;
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.RetrieveExecutionServerStatusRequested();
            return hold;
        }

        /// <summary>
        /// The empty list created here is what a caller receives when no implementor is set. Once
        /// one is set, its result replaces this list as returned.
        /// </summary>
        public List<ConnectionInformation> GetConnectedAgentInfoListRequested()
        {
            List<ConnectionInformation> hold = new List<ConnectionInformation>();
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.GetConnectedAgentInfoListRequested();
            return hold;
        }

        /// <summary>
        /// Same pattern: an empty trigger list without an implementor. AgentID is passed through
        /// unchecked.
        /// </summary>
        public List<TriggerConstruct> GetTriggersAssignedToAgentRequested(string AgentID)
        {
            List<TriggerConstruct> hold = new List<TriggerConstruct>();
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.GetTriggersAssignedToAgentRequested(AgentID);
            return hold;
        }

        public List<InstanceConstruct> GetInstancesRunningOnAgentRequested(string AgentID)
        {
            List<InstanceConstruct> hold = new List<InstanceConstruct>();
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.GetInstancesRunningOnAgentRequested(AgentID);
            return hold;
        }

        /// <summary>
        /// The three running-instance queries (workflows, tasks, processes) each start from an
        /// empty list in the same way.
        /// </summary>
        public List<RunningWorkflowItemInstanceInfo> RunningWorkflowInstancesRequested()
        {
            List<RunningWorkflowItemInstanceInfo> hold = new List<RunningWorkflowItemInstanceInfo>();
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.RunningWorkflowInstancesRequested();
            return hold;
        }

        public List<RunningWorkflowItemInstanceInfo> RunningTaskInstancesRequested()
        {
            List<RunningWorkflowItemInstanceInfo> hold = new List<RunningWorkflowItemInstanceInfo>();
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.RunningTaskInstancesRequested();
            return hold;
        }

        public List<RunningWorkflowItemInstanceInfo> RunningProcessInstancesRequested()
        {
            List<RunningWorkflowItemInstanceInfo> hold = new List<RunningWorkflowItemInstanceInfo>();
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.RunningProcessInstancesRequested();
            return hold;
        }

        public void SetSystemTriggersForAllWorkFlowsRequested()
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.SetSystemTriggersForAllWorkFlowsRequested();
        }

        public void SendAgentsTriggerAssignmentsRequested()
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.SendAgentsTriggerAssignmentsRequested();
        }

        /// <summary>
        /// Null without an implementor; otherwise the implementor's response message is returned
        /// unchanged.
        /// </summary>
        public RenameConstructResponseMessage RenameAgentRequested(AgentConstruct theAgent, string CurrentUserID, string SenderConnectionID)
        {
            RenameConstructResponseMessage hold = null;
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.RenameAgentRequested(theAgent, CurrentUserID, SenderConnectionID);
            return hold;
        }

        public void UpgradeAgentRequested(string AgentID, UserConstruct theUser)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.UpgradeAgentRequested(AgentID, theUser);
        }

        /// <summary>
        /// Variables is optional and defaults to null, which is forwarded as is. Unlike the list
        /// queries above, this returns null, not an empty list, when no implementor is set.
        /// </summary>
        public List<string> StartWorkflowFromGUIRequested(WorkFlowConstruct WorkFlow, Dictionary<string, List<WorkflowBreakpoint>> Breakpoints, List<string> StartingItemIDs
            , string ReportingConnectionID, bool ResumeFromFailure, string TransactionID, UserConstruct User, Dictionary<string, string> Variables = null)
        {
            List<string> hold = null;
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.StartWorkflowFromGUIRequested(WorkFlow, Breakpoints, StartingItemIDs, ReportingConnectionID, ResumeFromFailure, TransactionID, User, Variables);
            return hold;
        }

        /// <summary>
        /// The stop, pause, resume, step and breakpoint requests from here on return nothing. A
        /// caller gets no sign whether an implementor handled them.
        /// </summary>
        public void StopAllWorkflowInstancesRequested()
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.StopAllWorkflowInstancesRequested();
        }

        public void StopWorkflowInstanceRequested(string WorkflowInstanceID)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.StopWorkflowInstanceRequested(WorkflowInstanceID);
        }

        public void StopWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.StopWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);
        }

        public void StopTaskInstanceRequested(string TaskInstanceID)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.StopTaskInstanceRequested(TaskInstanceID);
        }
        
        public void PauseWorkflowInstanceRequested(string WorkflowInstanceID)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.PauseWorkflowInstanceRequested(WorkflowInstanceID);
        }

        public void PauseWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.PauseWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);
        }

        public void ResumeWorkflowInstanceRequested(string WorkflowInstanceID)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.ResumeWorkflowInstanceRequested(WorkflowInstanceID);
        }

        public void ResumeWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.ResumeWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);
        }

        public void ResumeFailedWorkflowRequested(string WorkflowID)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.ResumeFailedWorkflowRequested(WorkflowID);
        }

        public void StepWorkflowItemRequested(string WorkflowInstanceID, string WorkflowItemID)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.StepWorkflowItemRequested(WorkflowInstanceID, WorkflowItemID);
        }

        public void AddWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, BreakpointType Type)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.AddWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID, Type);
        }

        public void RemoveWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.RemoveWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID);
        }

        /// <summary>
        /// When no implementor is set, both ref flags keep exactly the values the caller passed in.
        /// Callers should initialise them to the answer they want for that case.
        /// </summary>
        public void QueryDoTablesExist(DataStoreType CurrentDataStoreType, string CurrentConnectionString, ref bool CouldConnectToDatastore, ref bool DoTablesExist)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.QueryDoTablesExist(CurrentDataStoreType, CurrentConnectionString, ref CouldConnectToDatastore, ref DoTablesExist);
        }

        /// <summary>
        /// Forwards both the target and the source data store settings; the migration work itself
        /// happens entirely in the implementor.
        /// </summary>
        public void MigrateFromPreviousToCurrentDataStoreRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString, DataStoreType PreviousDataStoreType
                                                                    , string PreviousConnectionString)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.MigrateFromPreviousToCurrentDataStoreRequested(CurrentDataStoreType, CurrentConnectionString, PreviousDataStoreType, PreviousConnectionString);
        }

        /// <summary>
        /// False here comes either from the implementor's test or from there being no implementor
        /// at all.
        /// </summary>
        public bool TestDataStoreConnectionRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString)
        {
            bool hold = false;
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.TestDataStoreConnectionRequested(CurrentDataStoreType, CurrentConnectionString);
            return hold;
        }

        public void CreateDatabaseTablesRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString)
        {
            if (m_ServerImplementor != null)
                m_ServerImplementor.CreateDatabaseTablesRequested(CurrentDataStoreType, CurrentConnectionString);
        }

        /// <summary>
        /// Null without an implementor.
        /// </summary>
        public ExecutionServerMetrics GetExecutionServerMetricsRequested()
        {
            ExecutionServerMetrics hold = null;
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.GetExecutionServerMetricsRequested();
            return hold;
        }

        /// <summary>
        /// Starts from null rather than an empty list. Without an implementor callers get null
        /// here, while the other list queries give an empty list.
        /// </summary>
        public List<AgentMetrics> GetAllAgentMetricsRequested()
        {
            List<AgentMetrics> hold = null;
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.GetAllAgentMetricsRequested();
            return hold;
        }

        /// <summary>
        /// The three licence requests relay request and response messages untouched and return null
        /// without an implementor.
        /// </summary>
        public ApplyLicenseKeyResponseMessage ApplyLicenseKeyRequested(ApplyLicenseKeyRequestMessage Request)
        {
            ApplyLicenseKeyResponseMessage hold = null;
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.ApplyLicenseKeyRequested(Request);
            return hold;
        }

        public GetLicenseKeyInfoResponseMessage GetLicenseKeyInfoRequested(GetLicenseKeyInfoRequestMessage Request)
        {
            GetLicenseKeyInfoResponseMessage hold = null;
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.GetLicenseKeyInfoRequested(Request);
            return hold;
        }

        public GetTrialLicenseKeyResponseMessage GetTrialLicenseKeyRequested(GetTrialLicenseKeyRequestMessage Request)
        {
            GetTrialLicenseKeyResponseMessage hold = null;
            if (m_ServerImplementor != null)
                hold = m_ServerImplementor.GetTrialLicenseKeyRequested(Request);
            return hold;
        }

        #endregion IBPAExecutionServer

        #region ICommunicationBridgeTCPCallbackHandler
        /// <summary>
        /// Pushes a logged general event to the registered client. Nothing is sent before any
        /// client has called InitConnection. Any exception from the channel, such as one from a
        /// closed or faulted connection, is swallowed, so the caller on the server side never sees
        /// a delivery failure.
        /// </summary>
        public void SendGeneralEventLoggedMessageRequested(GeneralEventConstruct GeneralEvent, EventTypes theEventType, string ConnectionID)
        {
            try
            {
                if (m_CallbackChannel != null)
                    m_CallbackChannel.SendGeneralEventLoggedMessageRequested(GeneralEvent, theEventType, ConnectionID);
            }
            catch { }
        }

        /// <summary>
        /// Same delivery rule for execution events: no-op without a channel, errors discarded.
        /// </summary>
        public void SendExecutionEventLoggedMessageRequested(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID)
        {
            try
            {
                if (m_CallbackChannel != null)
                    m_CallbackChannel.SendExecutionEventLoggedMessageRequested(ItemInstanceInfo, ConnectionID);
            }
            catch { }
        }

        /// <summary>
        /// The client type is only forwarded. Selecting which clients receive the message is left
        /// to whoever handles the callback.
        /// </summary>
        public void SendMessageToAllClientsOfTypeRequested(QueryMessageQueueResponseMessage Message, ClientType AgentType)
        {
            try
            {
                if (m_CallbackChannel != null)
                    m_CallbackChannel.SendMessageToAllClientsOfTypeRequested(Message, AgentType);
            }
            catch { }
        }

        /// <summary>
        /// Targets one session through the same single callback channel; failures are discarded.
        /// </summary>
        public void SendMessageToSpecificClientRequested(QueryMessageQueueResponseMessage Message, string SessionID)
        {
            try
            {
                if (m_CallbackChannel != null)
                    m_CallbackChannel.SendMessageToSpecificClientRequested(Message, SessionID);
            }
            catch { }
        }

        #endregion ICommunicationBridgeTCPCallbackHandler
    }
}
