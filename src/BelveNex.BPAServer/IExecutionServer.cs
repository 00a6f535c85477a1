/*
 * Declares the execution server's operations as a plain interface with no WCF attributes. The
 * notifications region pushes changed workflows and properties in. The MCfunctions region queries
 * state, controls running instances and breakpoints, manages data stores and handles licensing.
 * The members match ICommunicationBridgeHTTPServiceContract one for one in name and signature;
 * only InitConnection is absent, because it exists on the service contract alone. That lets a
 * single class implement both interfaces with the same methods.
 */
namespace BelveNex.BPAServer
{
    using System;
    using System.Collections.Generic;
    using BelveNex.Constructs.v11;
    using System.ServiceModel;

    public interface IExecutionServer
    {
        #region Notifications

        void WorkflowsModified(List<WorkFlowConstruct> theWorkflows);
        void ExecutionServerPropertiesModified(ExecutionServerPropertiesConstruct theExecutionServerProperties, ServerPropertiesConstruct theServerProperties);
        void AgentPropertiesModified(AgentPropertiesConstruct theAgentProperties);

        #endregion

        #region MCfunctions

        ExecutionServerPropertiesConstruct GetExecutionServerPropertiesRequested();

        bool RetrieveExecutionServerStatusRequested();

        List<ConnectionInformation> GetConnectedAgentInfoListRequested();

        List<TriggerConstruct> GetTriggersAssignedToAgentRequested(string AgentID);

        List<InstanceConstruct> GetInstancesRunningOnAgentRequested(string AgentID);

        List<RunningWorkflowItemInstanceInfo> RunningWorkflowInstancesRequested();

        List<RunningWorkflowItemInstanceInfo> RunningTaskInstancesRequested();

        List<RunningWorkflowItemInstanceInfo> RunningProcessInstancesRequested();

        void SetSystemTriggersForAllWorkFlowsRequested();

        void SendAgentsTriggerAssignmentsRequested();

        BelveNex.Messages.WCF.RenameConstructResponseMessage RenameAgentRequested(AgentConstruct theAgent, string CurrentUserID, string SenderConnectionID);

        void UpgradeAgentRequested(string AgentID, UserConstruct theUser);

        /// <summary>
        /// Breakpoints, StartingItemIDs and the other inputs are all supplied per call. Variables
        /// defaults to null, so callers through this interface can omit it, and implementations
        /// then see null rather than an empty dictionary.
        /// </summary>
        List<string> StartWorkflowFromGUIRequested(WorkFlowConstruct WorkFlow, 
                                                  Dictionary<string,List<WorkflowBreakpoint>> Breakpoints,
		                                          List<string> StartingItemIDs,
                                                  string ReportingConnectionID,
                                                  bool ResumeFromFailure,
                                                  string TransactionID,
                                                  UserConstruct User,
                                                  Dictionary<string, string> Variables = null);
        void StopAllWorkflowInstancesRequested();

        void StopWorkflowInstanceRequested(string WorkflowInstanceID);

        /// <summary>
        /// Item-level stop, pause and resume take both the workflow instance ID and the item
        /// instance ID, while the whole-instance variants take only the instance ID.
        /// StopTaskInstanceRequested is the one stop keyed by a task instance ID alone.
        /// </summary>
        void StopWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID);

        void StopTaskInstanceRequested(string TaskInstanceID);

        void PauseWorkflowInstanceRequested(string WorkflowInstanceID);

        void PauseWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID);

        void ResumeWorkflowInstanceRequested(string WorkflowInstanceID);

        void ResumeWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID);

        /// <summary>
        /// Keyed by a workflow ID rather than a workflow instance ID, unlike the other resume
        /// operations.
        /// </summary>
        void ResumeFailedWorkflowRequested(string WorkflowID);

        /// <summary>
        /// Step and both breakpoint operations take a workflow item ID rather than an item instance
        /// ID.
        /// </summary>
        void StepWorkflowItemRequested(string WorkflowInstanceID, string WorkflowItemID);

        void AddWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, BreakpointType Type);

        void RemoveWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID);

        /// <summary>
        /// Both flags come back through ref parameters rather than a return value, so callers have
        /// to pass initialized variables.
        /// </summary>
        void QueryDoTablesExist(DataStoreType CurrentDataStoreType, string CurrentConnectionString, ref bool CouldConnectToDatastore, ref bool DoTablesExist);

        void MigrateFromPreviousToCurrentDataStoreRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString, DataStoreType PreviousDataStoreType, string PreviousConnectionString);

        bool TestDataStoreConnectionRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString);

        void CreateDatabaseTablesRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString);

		ExecutionServerMetrics GetExecutionServerMetricsRequested();

		List<AgentMetrics> GetAllAgentMetricsRequested();

        BelveNex.Messages.WCF.ApplyLicenseKeyResponseMessage ApplyLicenseKeyRequested(BelveNex.Messages.WCF.ApplyLicenseKeyRequestMessage Request);

        BelveNex.Messages.WCF.GetLicenseKeyInfoResponseMessage GetLicenseKeyInfoRequested(BelveNex.Messages.WCF.GetLicenseKeyInfoRequestMessage Request);

        BelveNex.Messages.WCF.GetTrialLicenseKeyResponseMessage GetTrialLicenseKeyRequested(BelveNex.Messages.WCF.GetTrialLicenseKeyRequestMessage Request);

        #endregion
    }
}
