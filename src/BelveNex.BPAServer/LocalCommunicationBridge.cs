/*
 * Forwards each bridge call directly to an in-process execution server or management server, with
 * no serialization or network hop. Execution, workflow-control, data-store, metrics and license
 * requests go to m_ExecutionServer, and the four client-messaging calls go to m_ManagementServer.
 * Both references come from the base-class setters. Every forwarding method checks its target for
 * null first, so a call made before the servers are assigned does nothing or returns a default
 * instead of throwing. The Async variants run the same execution-server call on a thread-pool task
 * and return at once.
 */
using BelveNex.Constructs.v11;
using BelveNex.Messages.WCF;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BelveNex.BPAServer
{
  /// <summary>
  /// This Bridge simply wraps the other half of a BPAServer - the ExecutionServer.
  /// </summary>
  public class LocalCommunicationBridge : CommunicationBridgeBase
  {
    #region Public Methods

    /// <summary>
    /// Has no body, so calling it neither opens anything nor throws the base NotSupportedException.
    /// </summary>
    public override void InitConnection()
    {
    }

    /// <summary>
    /// Synchronous: the caller blocks until the execution server has handled the workflow list.
    /// </summary>
    public override void WorkflowsModified(List<WorkFlowConstruct> theWorkflows)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.WorkflowsModified(theWorkflows);
    }

    /// <summary>
    /// Starts the call on a thread-pool task and returns immediately. The caller gets no completion
    /// signal, and an exception thrown by the execution server stays inside the task.
    /// </summary>
    public virtual void WorkflowsModifiedAsync(List<WorkFlowConstruct> theWorkflows)
    {
      if (null != m_ExecutionServer)
      {
        Task.Factory.StartNew(() =>
        {
          // The lambda reads m_ExecutionServer when the task runs, not when the null check ran. It
          // also passes the caller's list reference, so changes the caller makes to theWorkflows
          // afterwards may be seen by the execution server.
          m_ExecutionServer.WorkflowsModified(theWorkflows);
        });
      }
    }

    /// <summary>
    /// Uses the same fire-and-forget pattern as WorkflowsModifiedAsync. Each Async call starts its
    /// own task, so the order in which several of them reach the execution server is not
    /// guaranteed.
    /// </summary>
    public virtual void SetSystemTriggersForAllWorkFlowsRequestedAsync()
    {
      if (null != m_ExecutionServer)
      {
        Task.Factory.StartNew(() =>
        {
          m_ExecutionServer.SetSystemTriggersForAllWorkFlowsRequested();
        });
      }
    }

    public virtual void SendAgentsTriggerAssignmentsRequestedAsync()
    {
      if (null != m_ExecutionServer)
      {
        Task.Factory.StartNew(() =>
        {
          m_ExecutionServer.SendAgentsTriggerAssignmentsRequested();
        });
      }
    }

    /// <summary>
    /// Breakpoint add and remove run as independent tasks. An add followed quickly by a remove for
    /// the same item can reach the execution server in either order.
    /// </summary>
    public virtual void AddWorkflowBreakpointRequestedAsync(string WorkflowInstanceID, string WorkflowItemID, BreakpointType Type)
    {
      if (null != m_ExecutionServer)
      {
        Task.Factory.StartNew(() =>
        {
          m_ExecutionServer.AddWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID, Type);
        });
      }
    }

    public virtual void RemoveWorkflowBreakpointRequestedAsync(string WorkflowInstanceID, string WorkflowItemID)
    {
      if (null != m_ExecutionServer)
      {
        Task.Factory.StartNew(() =>
        {
          m_ExecutionServer.RemoveWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID);
        });
      }
    }

    /// <summary>
    /// Synchronous counterpart of AgentPropertiesModifiedAsync; the caller waits for the execution
    /// server to finish.
    /// </summary>
    public override void AgentPropertiesModified(AgentPropertiesConstruct theAgentProperties)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.AgentPropertiesModified(theAgentProperties);
    }

    public virtual void AgentPropertiesModifiedAsync(AgentPropertiesConstruct theAgentProperties)
    {
      if (null != m_ExecutionServer)
      {
        Task.Factory.StartNew(() =>
        {
          m_ExecutionServer.AgentPropertiesModified(theAgentProperties);
        });
      }
    }

    public override void ExecutionServerPropertiesModified(ExecutionServerPropertiesConstruct theExecutionServerProperties, ServerPropertiesConstruct theServerProperties)
    {
      if (null != m_ExecutionServer)
        m_ExecutionServer.ExecutionServerPropertiesModified(theExecutionServerProperties, theServerProperties);
    }

    /// <summary>
    /// Returns null when no execution server is assigned, so callers must handle null.
    /// </summary>
    public override ExecutionServerPropertiesConstruct GetExecutionServerPropertiesRequested()
    {
      ExecutionServerPropertiesConstruct theExecutionServerProperties = null;

      if (m_ExecutionServer != null)
        theExecutionServerProperties = m_ExecutionServer.GetExecutionServerPropertiesRequested();

      return theExecutionServerProperties;
    }

    /// <summary>
    /// The execution server's answer is kept as ExecutionServerIsStalled. With no server assigned,
    /// the method reports false.
    /// </summary>
    public override bool RetrieveExecutionServerStatusRequested()
    {
      bool ExecutionServerIsStalled = false;

      if (m_ExecutionServer != null)
        ExecutionServerIsStalled = m_ExecutionServer.RetrieveExecutionServerStatusRequested();

      return ExecutionServerIsStalled;
    }

    /// <summary>
    /// Starts with an empty list so that the no-server case returns an empty list rather than null.
    /// When a server is assigned, its result replaces the list outright, so a null from the server
    /// passes straight through.
    /// </summary>
    public override List<ConnectionInformation> GetConnectedAgentInfoListRequested()
    {
      List<ConnectionInformation> theAgents = new List<ConnectionInformation>();

      if (m_ExecutionServer != null)
        theAgents = m_ExecutionServer.GetConnectedAgentInfoListRequested();

      return theAgents;
    }

    /// <summary>
    /// Uses the same empty-list default as GetConnectedAgentInfoListRequested; AgentID is forwarded
    /// unchecked.
    /// </summary>
    public override List<TriggerConstruct> GetTriggersAssignedToAgentRequested(string AgentID)
    {
      List<TriggerConstruct> theTriggers = new List<TriggerConstruct>();

      if (m_ExecutionServer != null)
        theTriggers = m_ExecutionServer.GetTriggersAssignedToAgentRequested(AgentID);

      return theTriggers;
    }

    public override List<InstanceConstruct> GetInstancesRunningOnAgentRequested(string AgentID)
    {
      List<InstanceConstruct> theInstances = new List<InstanceConstruct>();

      if (m_ExecutionServer != null)
        theInstances = m_ExecutionServer.GetInstancesRunningOnAgentRequested(AgentID);

      return theInstances;
    }

    /// <summary>
    /// The three running-instance getters share the empty-list default and differ only in which
    /// execution-server query they call.
    /// </summary>
    public override List<RunningWorkflowItemInstanceInfo> RunningWorkflowInstancesRequested()
    {
      List<RunningWorkflowItemInstanceInfo> theInstances = new List<RunningWorkflowItemInstanceInfo>();

      if (m_ExecutionServer != null)
        theInstances = m_ExecutionServer.RunningWorkflowInstancesRequested();

      return theInstances;
    }

    public override List<RunningWorkflowItemInstanceInfo> RunningTaskInstancesRequested()
    {
      List<RunningWorkflowItemInstanceInfo> theInstances = new List<RunningWorkflowItemInstanceInfo>();

      if (m_ExecutionServer != null)
        theInstances = m_ExecutionServer.RunningTaskInstancesRequested();

      return theInstances;
    }

    public override List<RunningWorkflowItemInstanceInfo> RunningProcessInstancesRequested()
    {
      List<RunningWorkflowItemInstanceInfo> theInstances = new List<RunningWorkflowItemInstanceInfo>();

      if (m_ExecutionServer != null)
        theInstances = m_ExecutionServer.RunningProcessInstancesRequested();

      return theInstances;
    }

    public override void SetSystemTriggersForAllWorkFlowsRequested()
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.SetSystemTriggersForAllWorkFlowsRequested();
    }

    public override void SendAgentsTriggerAssignmentsRequested()
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.SendAgentsTriggerAssignmentsRequested();
    }

    /// <summary>
    /// Returns null when no execution server is assigned, which the caller cannot tell apart from a
    /// null response from the server.
    /// </summary>
    public override RenameConstructResponseMessage RenameAgentRequested(AgentConstruct theAgent, string CurrentUserID, string SenderConnectionID)
    {
      RenameConstructResponseMessage response = null;

      //tell the ExecutionServer to save the new name for the agent
      if (m_ExecutionServer != null)
      {
        response = m_ExecutionServer.RenameAgentRequested(theAgent, CurrentUserID, SenderConnectionID);
      }

      return response;
    }

    public override void UpgradeAgentRequested(string AgentID, UserConstruct theUser)
    {
      if (m_ExecutionServer != null)
      {
        m_ExecutionServer.UpgradeAgentRequested(AgentID, theUser);
      }
    }

    /// <summary>
    /// Returns null, not an empty list, when no execution server is assigned; otherwise it passes
    /// through the instance IDs the execution server returns. Variables is forwarded as given,
    /// including null.
    /// </summary>
    public override List<string> StartWorkflowFromGUIRequested(WorkFlowConstruct WorkFlow, Dictionary<string, List<WorkflowBreakpoint>> Breakpoints, List<string> StartingItemIDs, string ReportingConnectionID, bool ResumeFromFailure, string TransactionID, UserConstruct User, Dictionary<string, string> Variables = null)
    {
      List<string> workflowInstanceIDs = null;
      if (m_ExecutionServer != null)
      {
        workflowInstanceIDs = m_ExecutionServer.StartWorkflowFromGUIRequested(WorkFlow, Breakpoints, StartingItemIDs, ReportingConnectionID, ResumeFromFailure, TransactionID, User, Variables);
      }

      return workflowInstanceIDs;
    }

    public override void StopTaskInstanceRequested(string TaskInstanceID)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.StopTaskInstanceRequested(TaskInstanceID);
    }

    public override void StopWorkflowInstanceRequested(string WorkflowInstanceID)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.StopWorkflowInstanceRequested(WorkflowInstanceID);
    }

    public override void StopWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.StopWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);
    }

    public override void StopAllWorkflowInstancesRequested()
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.StopAllWorkflowInstancesRequested();
    }

    public override void PauseWorkflowInstanceRequested(string WorkflowInstanceID)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.PauseWorkflowInstanceRequested(WorkflowInstanceID);
    }

    public override void PauseWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.PauseWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);
    }

    public override void ResumeWorkflowInstanceRequested(string WorkflowInstanceID)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.ResumeWorkflowInstanceRequested(WorkflowInstanceID);
    }

    public override void ResumeWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.ResumeWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);
    }

    public override void ResumeFailedWorkflowRequested(string WorkflowID)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.ResumeFailedWorkflowRequested(WorkflowID);
    }

    public override void StepWorkflowItemRequested(string WorkflowInstanceID, string WorkflowItemID)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.StepWorkflowItemRequested(WorkflowInstanceID, WorkflowItemID);
    }

    public override void AddWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, BreakpointType Type)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.AddWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID, Type);
    }

    public override void RemoveWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.RemoveWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID);
    }

    /// <summary>
    /// With no execution server, both ref flags keep the values the caller passed in. The caller's
    /// initial values therefore act as the no-server answer, for example false and false.
    /// </summary>
    public override void QueryDoTablesExist(DataStoreType CurrentDataStoreType, string CurrentConnectionString, ref bool CouldConnectToDatastore, ref bool DoTablesExist)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.QueryDoTablesExist(CurrentDataStoreType, CurrentConnectionString, ref CouldConnectToDatastore, ref DoTablesExist);
    }

    public override void MigrateFromPreviousToCurrentDataStoreRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString, DataStoreType PreviousDataStoreType, string PreviousConnectionString)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.MigrateFromPreviousToCurrentDataStoreRequested(CurrentDataStoreType, CurrentConnectionString, PreviousDataStoreType, PreviousConnectionString);
    }

    /// <summary>
    /// Returns false both when the connection test fails and when no execution server is assigned.
    /// </summary>
    public override bool TestDataStoreConnectionRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString)
    {
      bool ConnectionAttemptSuccessful = false;
      if (m_ExecutionServer != null)
        ConnectionAttemptSuccessful = m_ExecutionServer.TestDataStoreConnectionRequested(CurrentDataStoreType, CurrentConnectionString);

      return ConnectionAttemptSuccessful;
    }

    public override void CreateDatabaseTablesRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString)
    {
      if (m_ExecutionServer != null)
        m_ExecutionServer.CreateDatabaseTablesRequested(CurrentDataStoreType, CurrentConnectionString);
    }

    public override ExecutionServerMetrics GetExecutionServerMetricsRequested()
    {
      ExecutionServerMetrics theESExecutionMetrics = null;
      if (m_ExecutionServer != null)
        theESExecutionMetrics = m_ExecutionServer.GetExecutionServerMetricsRequested();

      return theESExecutionMetrics;
    }

    /// <summary>
    /// Unlike the other list getters, this one returns null rather than an empty list when no
    /// execution server is assigned.
    /// </summary>
    public override List<AgentMetrics> GetAllAgentMetricsRequested()
    {
      List<AgentMetrics> theAgentMetrics = null;
      if (m_ExecutionServer != null)
        theAgentMetrics = m_ExecutionServer.GetAllAgentMetricsRequested();

      return theAgentMetrics;
    }

    /// <summary>
    /// Each of the three license calls returns null when no execution server is assigned.
    /// </summary>
    public override ApplyLicenseKeyResponseMessage ApplyLicenseKeyRequested(ApplyLicenseKeyRequestMessage Request)
    {
      ApplyLicenseKeyResponseMessage response = null;
      if (m_ExecutionServer != null)
        response = m_ExecutionServer.ApplyLicenseKeyRequested(Request);

      return response;
    }

    public override GetLicenseKeyInfoResponseMessage GetLicenseKeyInfoRequested(GetLicenseKeyInfoRequestMessage Request)
    {
      GetLicenseKeyInfoResponseMessage response = null;
      if (m_ExecutionServer != null)
        response = m_ExecutionServer.GetLicenseKeyInfoRequested(Request);

      return response;
    }

    public override GetTrialLicenseKeyResponseMessage GetTrialLicenseKeyRequested(GetTrialLicenseKeyRequestMessage Request)
    {
      GetTrialLicenseKeyResponseMessage response = null;
      if (m_ExecutionServer != null)
        response = m_ExecutionServer.GetTrialLicenseKeyRequested(Request);

      return response;
    }

    /// <summary>
    /// From here on, calls go to the management server, the other side of the bridge. They are
    /// no-ops when it is unassigned, whatever the state of the execution server.
    /// </summary>
    public override void SendGeneralEventLoggedMessageRequested(GeneralEventConstruct GeneralEvent, EventTypes theEventType, string ConnectionID)
    {
      if (m_ManagementServer != null)
        m_ManagementServer.SendGeneralEventLoggedMessageRequested(GeneralEvent, theEventType, ConnectionID);
    }

    public override void SendExecutionEventLoggedMessageRequested(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID)
    {
      if (m_ManagementServer != null)
        m_ManagementServer.SendExecutionEventLoggedMessageRequested(ItemInstanceInfo, ConnectionID);
    }

    public override void SendMessageToAllClientsOfTypeRequested(MessageBase Message, ClientType AgentType)
    {
      if (m_ManagementServer != null)
        m_ManagementServer.SendMessageToAllClientsOfTypeRequested(Message, AgentType);
    }

    public override void SendMessageToSpecificClientRequested(MessageBase Message, string SessionID)
    {
      if (m_ManagementServer != null)
        m_ManagementServer.SendMessageToSpecificClientRequested(Message, SessionID);
    }
    #endregion
  }

}
