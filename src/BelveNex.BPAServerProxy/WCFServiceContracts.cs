using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.ServiceModel.Diagnostics;

using BelveNex.Constructs.v11;
using BelveNex.Messages.WCF;
namespace BelveNex.BPAServerProxy;

[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
[ServiceContract(ConfigurationName = "ICommunicationBridgeHTTPServiceContract")]
public interface ICommunicationBridgeHTTPServiceContract
{
    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RetrieveExecutionServerStatusRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RetrieveExecutionServerStatusRequestedResponse")]
    bool RetrieveExecutionServerStatusRequested();

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RetrieveExecutionServerStatusRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RetrieveExecutionServerStatusRequestedResponse")]
    IAsyncResult BeginRetrieveExecutionServerStatusRequested(AsyncCallback callback, object asyncState);

    bool EndRetrieveExecutionServerStatusRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/InitConnection", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/InitConnectionResponse")]
    void InitConnection();

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/InitConnection", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/InitConnectionResponse")]
    IAsyncResult BeginInitConnection(AsyncCallback callback, object asyncState);

    void EndInitConnection(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/WorkflowsModified", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/WorkflowsModifiedResponse")]
    void WorkflowsModified(List<WorkFlowConstruct> theWorkflows);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/WorkflowsModified", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/WorkflowsModifiedResponse")]
    IAsyncResult BeginWorkflowsModified(List<WorkFlowConstruct> theWorkflows, AsyncCallback callback, object asyncState);

    void EndWorkflowsModified(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ExecutionServerPropertiesModified", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ExecutionServerPropertiesModifiedResponse")]
    void ExecutionServerPropertiesModified(ExecutionServerPropertiesConstruct theExecutionServerProperties, ServerPropertiesConstruct theServerProperties);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ExecutionServerPropertiesModified", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ExecutionServerPropertiesModifiedResponse")]
    IAsyncResult BeginExecutionServerPropertiesModified(ExecutionServerPropertiesConstruct theExecutionServerProperties, ServerPropertiesConstruct theServerProperties, AsyncCallback callback, object asyncState);

    void EndExecutionServerPropertiesModified(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetExecutionServerPropertiesRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetExecutionServerPropertiesRequestedResponse")]
    ExecutionServerPropertiesConstruct GetExecutionServerPropertiesRequested();

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetExecutionServerPropertiesRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetExecutionServerPropertiesRequestedResponse")]
    IAsyncResult BeginGetExecutionServerPropertiesRequested(AsyncCallback callback, object asyncState);

    ExecutionServerPropertiesConstruct EndGetExecutionServerPropertiesRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SetSystemTriggersForAllWorkFlowsRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SetSystemTriggersForAllWorkFlowsRequestedResponse")]
    void SetSystemTriggersForAllWorkFlowsRequested();

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SetSystemTriggersForAllWorkFlowsRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SetSystemTriggersForAllWorkFlowsRequestedResponse")]
    IAsyncResult BeginSetSystemTriggersForAllWorkFlowsRequested(AsyncCallback callback, object asyncState);

    void EndSetSystemTriggersForAllWorkFlowsRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SendAgentsTriggerAssignmentsRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SendAgentsTriggerAssignmentsRequestedResponse")]
    void SendAgentsTriggerAssignmentsRequested();

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SendAgentsTriggerAssignmentsRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SendAgentsTriggerAssignmentsRequestedResponse")]
    IAsyncResult BeginSendAgentsTriggerAssignmentsRequested(AsyncCallback callback, object asyncState);

    void EndSendAgentsTriggerAssignmentsRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/UpgradeAgentRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/UpgradeAgentRequestedResponse")]
    void UpgradeAgentRequested(string AgentID, UserConstruct theUser);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/UpgradeAgentRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/UpgradeAgentRequestedResponse")]
    IAsyncResult BeginUpgradeAgentRequested(string AgentID, UserConstruct theUser, AsyncCallback callback, object asyncState);

    void EndUpgradeAgentRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RenameAgentRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RenameAgentRequestedResponse")]
    RenameConstructResponseMessage RenameAgentRequested(AgentConstruct theAgent, string CurrentUserID, string SenderConnectionID);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RenameAgentRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RenameAgentRequestedResponse")]
    IAsyncResult BeginRenameAgentRequested(AgentConstruct theAgent, string CurrentUserID, string SenderConnectionID, AsyncCallback callback, object asyncState);

    RenameConstructResponseMessage EndRenameAgentRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StartWorkflowFromGUIRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StartWorkflowFromGUIRequestedResponse")]
    List<string> StartWorkflowFromGUIRequested(WorkFlowConstruct WorkFlow, Dictionary<string, WorkflowBreakpoint[]> Breakpoints, List<string> StartingItemIDs, string ReportingConnectionID, bool ResumeFromFailure, string TransactionID, UserConstruct User, Dictionary<string, string> Variables = null);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StartWorkflowFromGUIRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StartWorkflowFromGUIRequestedResponse")]
    IAsyncResult BeginStartWorkflowFromGUIRequested(WorkFlowConstruct WorkFlow, Dictionary<string, WorkflowBreakpoint[]> Breakpoints, List<string> StartingItemIDs, string ReportingConnectionID, bool ResumeFromFailure, string TransactionID, UserConstruct User, Dictionary<string, string> Variables, AsyncCallback callback, object asyncState);

    List<string> EndStartWorkflowFromGUIRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopAllWorkflowInstancesRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopAllWorkflowInstancesRequestedResponse")]
    void StopAllWorkflowInstancesRequested();

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopAllWorkflowInstancesRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopAllWorkflowInstancesRequestedResponse")]
    IAsyncResult BeginStopAllWorkflowInstancesRequested(AsyncCallback callback, object asyncState);

    void EndStopAllWorkflowInstancesRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowInstanceRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowInstanceRequestedResponse")]
    void StopWorkflowInstanceRequested(string WorkflowInstanceID);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowInstanceRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowInstanceRequestedResponse")]
    IAsyncResult BeginStopWorkflowInstanceRequested(string WorkflowInstanceID, AsyncCallback callback, object asyncState);

    void EndStopWorkflowInstanceRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowItemInstanceRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowItemInstanceRequestedResponse")]
    void StopWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowItemInstanceRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowItemInstanceRequestedResponse")]
    IAsyncResult BeginStopWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID, AsyncCallback callback, object asyncState);

    void EndStopWorkflowItemInstanceRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopTaskInstanceRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopTaskInstanceRequestedResponse")]
    void StopTaskInstanceRequested(string TaskInstanceID);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopTaskInstanceRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopTaskInstanceRequestedResponse")]
    IAsyncResult BeginStopTaskInstanceRequested(string TaskInstanceID, AsyncCallback callback, object asyncState);

    void EndStopTaskInstanceRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowInstanceRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowInstanceRequestedResponse")]
    void PauseWorkflowInstanceRequested(string WorkflowInstanceID);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowInstanceRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowInstanceRequestedResponse")]
    IAsyncResult BeginPauseWorkflowInstanceRequested(string WorkflowInstanceID, AsyncCallback callback, object asyncState);

    void EndPauseWorkflowInstanceRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowItemInstanceRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowItemInstanceRequestedResponse")]
    void PauseWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowItemInstanceRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowItemInstanceRequestedResponse")]
    IAsyncResult BeginPauseWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID, AsyncCallback callback, object asyncState);

    void EndPauseWorkflowItemInstanceRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowInstanceRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowInstanceRequestedResponse")]
    void ResumeWorkflowInstanceRequested(string WorkflowInstanceID);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowInstanceRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowInstanceRequestedResponse")]
    IAsyncResult BeginResumeWorkflowInstanceRequested(string WorkflowInstanceID, AsyncCallback callback, object asyncState);

    void EndResumeWorkflowInstanceRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeFailedWorkflowRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeFailedWorkflowRequestedResponse")]
    void ResumeFailedWorkflowRequested(string WorkflowID);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeFailedWorkflowRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeFailedWorkflowRequestedResponse")]
    IAsyncResult BeginResumeFailedWorkflowRequested(string WorkflowID, AsyncCallback callback, object asyncState);

    void EndResumeFailedWorkflowRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowItemInstanceRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowItemInstanceRequestedResponse")]
    void ResumeWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowItemInstanceRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowItemInstanceRequestedResponse")]
    IAsyncResult BeginResumeWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID, AsyncCallback callback, object asyncState);

    void EndResumeWorkflowItemInstanceRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StepWorkflowItemRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StepWorkflowItemRequestedResponse")]
    void StepWorkflowItemRequested(string WorkflowInstanceID, string WorkflowItemID);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StepWorkflowItemRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StepWorkflowItemRequestedResponse")]
    IAsyncResult BeginStepWorkflowItemRequested(string WorkflowInstanceID, string WorkflowItemID, AsyncCallback callback, object asyncState);

    void EndStepWorkflowItemRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AddWorkflowBreakpointRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AddWorkflowBreakpointRequestedResponse")]
    void AddWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, BreakpointType Type);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AddWorkflowBreakpointRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AddWorkflowBreakpointRequestedResponse")]
    IAsyncResult BeginAddWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, BreakpointType Type, AsyncCallback callback, object asyncState);

    void EndAddWorkflowBreakpointRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RemoveWorkflowBreakpointRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RemoveWorkflowBreakpointRequestedResponse")]
    void RemoveWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RemoveWorkflowBreakpointRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RemoveWorkflowBreakpointRequestedResponse")]
    IAsyncResult BeginRemoveWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, AsyncCallback callback, object asyncState);

    void EndRemoveWorkflowBreakpointRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningWorkflowInstancesRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningWorkflowInstancesRequestedResponse")]
    RunningWorkflowItemInstanceInfo[] RunningWorkflowInstancesRequested();

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningWorkflowInstancesRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningWorkflowInstancesRequestedResponse")]
    IAsyncResult BeginRunningWorkflowInstancesRequested(AsyncCallback callback, object asyncState);

    RunningWorkflowItemInstanceInfo[] EndRunningWorkflowInstancesRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningTaskInstancesRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningTaskInstancesRequestedResponse")]
    RunningWorkflowItemInstanceInfo[] RunningTaskInstancesRequested();

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningTaskInstancesRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningTaskInstancesRequestedResponse")]
    IAsyncResult BeginRunningTaskInstancesRequested(AsyncCallback callback, object asyncState);

    RunningWorkflowItemInstanceInfo[] EndRunningTaskInstancesRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningProcessInstancesRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningProcessInstancesRequestedResponse")]
    RunningWorkflowItemInstanceInfo[] RunningProcessInstancesRequested();

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningProcessInstancesRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningProcessInstancesRequestedResponse")]
    IAsyncResult BeginRunningProcessInstancesRequested(AsyncCallback callback, object asyncState);

    RunningWorkflowItemInstanceInfo[] EndRunningProcessInstancesRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/QueryDoTablesExist", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/QueryDoTablesExistResponse")]
    void QueryDoTablesExist(DataStoreType CurrentDataStoreType, string CurrentConnectionString, ref bool CouldConnectToDatastore, ref bool DoTablesExist);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/QueryDoTablesExist", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/QueryDoTablesExistResponse")]
    IAsyncResult BeginQueryDoTablesExist(DataStoreType CurrentDataStoreType, string CurrentConnectionString, ref bool CouldConnectToDatastore, ref bool DoTablesExist, AsyncCallback callback, object asyncState);

    void EndQueryDoTablesExist(ref bool CouldConnectToDatastore, ref bool DoTablesExist, IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/MigrateFromPreviousToCurrentDataStoreRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/MigrateFromPreviousToCurrentDataStoreRequestedResponse")]
    void MigrateFromPreviousToCurrentDataStoreRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString, DataStoreType PreviousDataStoreType, string PreviousConnectionString);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/MigrateFromPreviousToCurrentDataStoreRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/MigrateFromPreviousToCurrentDataStoreRequestedResponse")]
    IAsyncResult BeginMigrateFromPreviousToCurrentDataStoreRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString, DataStoreType PreviousDataStoreType, string PreviousConnectionString, AsyncCallback callback, object asyncState);

    void EndMigrateFromPreviousToCurrentDataStoreRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/TestDataStoreConnectionRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/TestDataStoreConnectionRequestedResponse")]
    bool TestDataStoreConnectionRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/TestDataStoreConnectionRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/TestDataStoreConnectionRequestedResponse")]
    IAsyncResult BeginTestDataStoreConnectionRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString, AsyncCallback callback, object asyncState);

    bool EndTestDataStoreConnectionRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/CreateDatabaseTablesRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/CreateDatabaseTablesRequestedResponse")]
    void CreateDatabaseTablesRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/CreateDatabaseTablesRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/CreateDatabaseTablesRequestedResponse")]
    IAsyncResult BeginCreateDatabaseTablesRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString, AsyncCallback callback, object asyncState);

    void EndCreateDatabaseTablesRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetConnectedAgentInfoListRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetConnectedAgentInfoListRequestedResponse")]
    ConnectionInformation[] GetConnectedAgentInfoListRequested();

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetConnectedAgentInfoListRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetConnectedAgentInfoListRequestedResponse")]
    IAsyncResult BeginGetConnectedAgentInfoListRequested(AsyncCallback callback, object asyncState);

    ConnectionInformation[] EndGetConnectedAgentInfoListRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTriggersAssignedToAgentRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTriggersAssignedToAgentRequestedResponse")]
    List<TriggerConstruct> GetTriggersAssignedToAgentRequested(string AgentID);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTriggersAssignedToAgentRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTriggersAssignedToAgentRequestedResponse")]
    IAsyncResult BeginGetTriggersAssignedToAgentRequested(string AgentID, AsyncCallback callback, object asyncState);

    List<TriggerConstruct> EndGetTriggersAssignedToAgentRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetInstancesRunningOnAgentRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetInstancesRunningOnAgentRequestedResponse")]
    List<InstanceConstruct> GetInstancesRunningOnAgentRequested(string AgentID);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetInstancesRunningOnAgentRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetInstancesRunningOnAgentRequestedResponse")]
    IAsyncResult BeginGetInstancesRunningOnAgentRequested(string AgentID, AsyncCallback callback, object asyncState);

    List<InstanceConstruct> EndGetInstancesRunningOnAgentRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AgentPropertiesModified", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AgentPropertiesModifiedResponse")]
    void AgentPropertiesModified(AgentPropertiesConstruct theAgentProperties);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AgentPropertiesModified", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AgentPropertiesModifiedResponse")]
    IAsyncResult BeginAgentPropertiesModified(AgentPropertiesConstruct theAgentProperties, AsyncCallback callback, object asyncState);

    void EndAgentPropertiesModified(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ApplyLicenseKeyRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ApplyLicenseKeyRequestedResponse")]
    ApplyLicenseKeyResponseMessage ApplyLicenseKeyRequested(ApplyLicenseKeyRequestMessage Request);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ApplyLicenseKeyRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ApplyLicenseKeyRequestedResponse")]
    IAsyncResult BeginApplyLicenseKeyRequested(ApplyLicenseKeyRequestMessage Request, AsyncCallback callback, object asyncState);

    ApplyLicenseKeyResponseMessage EndApplyLicenseKeyRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetLicenseKeyInfoRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetLicenseKeyInfoRequestedResponse")]
    GetLicenseKeyInfoResponseMessage GetLicenseKeyInfoRequested(GetLicenseKeyInfoRequestMessage Request);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetLicenseKeyInfoRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetLicenseKeyInfoRequestedResponse")]
    IAsyncResult BeginGetLicenseKeyInfoRequested(GetLicenseKeyInfoRequestMessage Request, AsyncCallback callback, object asyncState);

    GetLicenseKeyInfoResponseMessage EndGetLicenseKeyInfoRequested(IAsyncResult result);

    [OperationContract(Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTrialLicenseKeyRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTrialLicenseKeyRequestedResponse")]
    GetTrialLicenseKeyResponseMessage GetTrialLicenseKeyRequested(GetTrialLicenseKeyRequestMessage Request);

    [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTrialLicenseKeyRequested", ReplyAction = "http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTrialLicenseKeyRequestedResponse")]
    IAsyncResult BeginGetTrialLicenseKeyRequested(GetTrialLicenseKeyRequestMessage Request, AsyncCallback callback, object asyncState);

    GetTrialLicenseKeyResponseMessage EndGetTrialLicenseKeyRequested(IAsyncResult result);
}
