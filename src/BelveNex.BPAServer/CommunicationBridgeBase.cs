/*
 * Defines the default bridge contract. Connection settings and server references are pushed in
 * through write-only properties, and every request or notification method is virtual so a derived
 * bridge can route it to a management or execution server. Init, Connect and Disconnect do
 * nothing, and Connected reports true, so a subclass that ignores connection state still works.
 * Every other operation throws NotSupportedException until a subclass overrides it. The protected
 * fields are the state shared with subclasses; nothing in this class reads them.
 */
using BelveNex.Constructs.v11;
using BelveNex.Messages.WCF;
using System;
using System.Collections.Generic;

namespace BelveNex.BPAServer
{
  /// <summary>
  /// Both client-facing messages and execution requests pass through the same type, so a caller
  /// holding this base type can reach either side through one reference.
  /// </summary>
  public class CommunicationBridgeBase
  {
    #region Members

    /// <summary>
    /// Stays null until the ManagementServer setter is called; LocalCommunicationBridge checks it
    /// for null before forwarding the four client-messaging calls.
    /// </summary>
    protected IManagementServer m_ManagementServer = null;
    /// <summary>
    /// Stays null until the ExecutionServer setter is called; LocalCommunicationBridge checks it
    /// before every execution, data-store, metrics and license call, so an unassigned value turns
    /// those calls into no-ops or default results.
    /// </summary>
    protected IExecutionServer m_ExecutionServer = null;
    /// <summary>
    /// Starts as an empty string, not null, so a subclass can read it before Host is set without a
    /// null check.
    /// </summary>
    protected string m_Host = String.Empty;
    /// <summary>
    /// Holds 9710 unless the Port setter assigns another value.
    /// </summary>
    protected int m_Port = 9710;
    /// <summary>
    /// Null until the ServerProperties setter is called.
    /// </summary>
    protected ServerPropertiesConstruct m_ServerProperties = null;

    #endregion

    #region Properties
    /// <summary>
    /// The properties are write-only: callers inject references and settings, and only derived
    /// classes can read the values back through the protected fields.
    /// </summary>
    public IManagementServer ManagementServer { set { this.m_ManagementServer = value; } }
    public IExecutionServer ExecutionServer { set { this.m_ExecutionServer = value; } }
    public string Host { set { this.m_Host = value; } }
    public int Port { set { this.m_Port = value; } }

    public ServerPropertiesConstruct ServerProperties
    {
      set { this.m_ServerProperties = value; }
    }

    /// <summary>
    /// Always true here; it is virtual so a derived bridge can report real connection state.
    /// </summary>
    public virtual Boolean Connected
    {
      get { return true; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// No-op lifecycle hooks, so calling them on a bridge that does not override them is harmless,
    /// unlike the request methods below.
    /// </summary>
    public virtual void Init() { }
    public virtual void Connect() { }
    public virtual void Disconnect() { }

    /// <summary>
    /// Throws, unlike Init, so a derived bridge must override it, even with an empty body, before
    /// callers can use it.
    /// </summary>
    public virtual void InitConnection()
    {
      throw new System.NotSupportedException();
    }


    /// <summary>
    /// Every request method from here down throws NotSupportedException. Calling one that the
    /// concrete bridge has not overridden fails at run time instead of silently doing nothing.
    /// </summary>
    public virtual void WorkflowsModified(List<WorkFlowConstruct> theWorkflows)
    {
      throw new System.NotSupportedException();
    }

    public virtual void AgentPropertiesModified(AgentPropertiesConstruct theAgentProperties)
    {
      throw new System.NotSupportedException();
    }

    public virtual void ExecutionServerPropertiesModified(ExecutionServerPropertiesConstruct theExecutionServerProperties, ServerPropertiesConstruct theServerProperties)
    {
      throw new System.NotSupportedException();
    }

    public virtual ExecutionServerPropertiesConstruct GetExecutionServerPropertiesRequested()
    {
      throw new System.NotSupportedException();
    }

    public virtual Boolean RetrieveExecutionServerStatusRequested()
    {
      throw new System.NotSupportedException();
    }

    public virtual List<ConnectionInformation> GetConnectedAgentInfoListRequested()
    {
      throw new System.NotSupportedException();
    }

    public virtual List<TriggerConstruct> GetTriggersAssignedToAgentRequested(String AgentID)
    {
      throw new System.NotSupportedException();
    }

    public virtual List<InstanceConstruct> GetInstancesRunningOnAgentRequested(string AgentID)
    {
      throw new System.NotSupportedException();
    }

    public virtual List<RunningWorkflowItemInstanceInfo> RunningWorkflowInstancesRequested()
    {
      throw new System.NotSupportedException();
    }

    public virtual List<RunningWorkflowItemInstanceInfo> RunningTaskInstancesRequested()
    {
      throw new System.NotSupportedException();
    }

    public virtual List<RunningWorkflowItemInstanceInfo> RunningProcessInstancesRequested()
    {
      throw new System.NotSupportedException();
    }

    public virtual void SetSystemTriggersForAllWorkFlowsRequested()
    {
      throw new System.NotSupportedException();
    }

    public virtual void SendAgentsTriggerAssignmentsRequested()
    {
      throw new System.NotSupportedException();
    }

    public virtual RenameConstructResponseMessage RenameAgentRequested(AgentConstruct theAgent, string CurrentUserID, string SenderConnectionID)
    {
      throw new System.NotSupportedException();
    }

    public virtual void UpgradeAgentRequested(string AgentID, UserConstruct theUser)
    {
      throw new System.NotSupportedException();
    }


    /// <summary>
    /// The trailing dictionary defaults to null, so callers may omit it.
    /// </summary>
    public virtual List<string> StartWorkflowFromGUIRequested(WorkFlowConstruct WorkFlow, Dictionary<string, List<WorkflowBreakpoint>> Breakpoints, List<string> StartingItemIDs, string ReportingConnectionID, bool ResumeFromFailure, string TransactionID, UserConstruct User, Dictionary<string, string> Vaiables = null)
    {
      throw new System.NotSupportedException();
    }
    public virtual void StopTaskInstanceRequested(string TaskInstanceID)
    {
      throw new System.NotSupportedException();
    }

    public virtual void StopWorkflowInstanceRequested(String WorkflowInstanceID)
    {
      throw new System.NotSupportedException();
    }


    public virtual void StopWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
    {
      throw new System.NotSupportedException();
    }


    public virtual void StopAllWorkflowInstancesRequested()
    {
      throw new System.NotSupportedException();
    }


    public virtual void PauseWorkflowInstanceRequested(String WorkflowInstanceID)
    {
      throw new System.NotSupportedException();
    }

    public virtual void PauseWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
    {
      throw new System.NotSupportedException();
    }


    public virtual void ResumeWorkflowInstanceRequested(String WorkflowInstanceID)
    {
      throw new System.NotSupportedException();
    }


    public virtual void ResumeWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
    {
      throw new System.NotSupportedException();
    }


    public virtual void ResumeFailedWorkflowRequested(String WorkflowID)
    {
      throw new System.NotSupportedException();
    }


    public virtual void StepWorkflowItemRequested(String WorkflowInstanceID, String WorkflowItemID)
    {
      throw new System.NotSupportedException();
    }


    public virtual void AddWorkflowBreakpointRequested(String WorkflowInstanceID, String WorkflowItemID, BreakpointType Type)
    {
      throw new System.NotSupportedException();
    }


    public virtual void RemoveWorkflowBreakpointRequested(String WorkflowInstanceID, String WorkflowItemID)
    {
      throw new System.NotSupportedException();
    }


    /// <summary>
    /// Results come back through the two ref flags rather than a return value, so the caller must
    /// give them initial values, as C# requires for ref arguments.
    /// </summary>
    public virtual void QueryDoTablesExist(DataStoreType CurrentDataStoreType, string CurrentConnectionString, ref bool CouldConnectToDatastore, ref bool DoTablesExist)
    {
      throw new System.NotSupportedException();
    }


    public virtual void MigrateFromPreviousToCurrentDataStoreRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString, DataStoreType PreviousDataStoreType, string PreviousConnectionString)
    {
      throw new System.NotSupportedException();
    }

    public virtual Boolean TestDataStoreConnectionRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString)
    {
      throw new System.NotSupportedException();
    }

    public virtual void CreateDatabaseTablesRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString)
    {
      throw new System.NotSupportedException();
    }

    public virtual ExecutionServerMetrics GetExecutionServerMetricsRequested()
    {
      throw new System.NotSupportedException();
    }


    public virtual List<AgentMetrics> GetAllAgentMetricsRequested()
    {
      throw new System.NotSupportedException();
    }


    public virtual ApplyLicenseKeyResponseMessage ApplyLicenseKeyRequested(ApplyLicenseKeyRequestMessage Request)
    {
      throw new System.NotSupportedException();
    }

    public virtual GetLicenseKeyInfoResponseMessage GetLicenseKeyInfoRequested(GetLicenseKeyInfoRequestMessage Request)
    {
      throw new System.NotSupportedException();
    }

    public virtual GetTrialLicenseKeyResponseMessage GetTrialLicenseKeyRequested(GetTrialLicenseKeyRequestMessage Request)
    {
      throw new System.NotSupportedException();
    }


    /// <summary>
    /// The four Send...Requested methods carry messages toward clients; LocalCommunicationBridge
    /// routes them to the management server rather than the execution server.
    /// </summary>
    public virtual void SendGeneralEventLoggedMessageRequested(GeneralEventConstruct GeneralEvent, EventTypes theEventType, string ConnectionID)
    {
      throw new System.NotSupportedException();
    }


    public virtual void SendExecutionEventLoggedMessageRequested(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID)
    {
      throw new System.NotSupportedException();
    }


    public virtual void SendMessageToAllClientsOfTypeRequested(MessageBase Message, ClientType AgentType)
    {
      throw new System.NotSupportedException();
    }


    public virtual void SendMessageToSpecificClientRequested(MessageBase Message, String SessionID)
    {
      throw new System.NotSupportedException();
    }

    /// <summary>
    /// The Async variants also throw by default; they return void, so a derived version can start
    /// work but cannot hand a result or an error back to the caller.
    /// </summary>
    public virtual void WorkflowsModifiedAsync(List<WorkFlowConstruct> theWorkflows)
    {
      throw new System.NotSupportedException();
    }

    public virtual void SetSystemTriggersForAllWorkFlowsRequestedAsync()
    {
      throw new System.NotSupportedException();
    }

    public virtual void SendAgentsTriggerAssignmentsRequestedAsync()
    {
      throw new System.NotSupportedException();
    }

    public virtual void AddWorkflowBreakpointRequestedAsync(string WorkflowInstanceID, string WorkflowItemID, BreakpointType Type)
    {
      throw new System.NotSupportedException();
    }

    public virtual void RemoveWorkflowBreakpointRequestedAsync(string WorkflowInstanceID, string WorkflowItemID)
    {
      throw new System.NotSupportedException();
    }

    public virtual void AgentPropertiesModifiedAsync(AgentPropertiesConstruct theAgentProperties)
    {
      throw new System.NotSupportedException();
    }
    #endregion
  }
}
