using System;
using System.Collections.Generic;
using System.ServiceModel;

using BelveNex.Constructs.v11;
using BelveNex.Messages.WCF;
namespace BelveNex.BPAServer.Communications;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="ICommunicationBridgeTCPServiceContract", CallbackContract=typeof(ICommunicationBridgeTCPServiceContractCallback))]
public interface ICommunicationBridgeTCPServiceContract
{
	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RetrieveExecutionServerSta" +
		"tusRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RetrieveExecutionServerSta" +
		"tusRequestedResponse")]
	bool RetrieveExecutionServerStatusRequested();

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RetrieveExecutionServerSta" +
		"tusRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RetrieveExecutionServerSta" +
		"tusRequestedResponse")]
	System.IAsyncResult BeginRetrieveExecutionServerStatusRequested(System.AsyncCallback callback, object asyncState);

	bool EndRetrieveExecutionServerStatusRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/InitConnection", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/InitConnectionResponse")]
	void InitConnection();

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/InitConnection", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/InitConnectionResponse")]
	System.IAsyncResult BeginInitConnection(System.AsyncCallback callback, object asyncState);

	void EndInitConnection(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/WorkflowsModified", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/WorkflowsModifiedRespons" +
		"e")]
	void WorkflowsModified(System.Collections.Generic.List<BelveNex.Constructs.v11.WorkFlowConstruct> theWorkflows);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/WorkflowsModified", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/WorkflowsModifiedRespons" +
		"e")]
	System.IAsyncResult BeginWorkflowsModified(System.Collections.Generic.List<BelveNex.Constructs.v11.WorkFlowConstruct> theWorkflows, System.AsyncCallback callback, object asyncState);

	void EndWorkflowsModified(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ExecutionServerPropertiesMod" +
		"ified", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ExecutionServerPropertiesMod" +
		"ifiedResponse")]
	void ExecutionServerPropertiesModified(BelveNex.Constructs.v11.ExecutionServerPropertiesConstruct theExecutionServerProperties, BelveNex.Constructs.v11.ServerPropertiesConstruct theServerProperties);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ExecutionServerPropertiesMod" +
		"ified", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ExecutionServerPropertiesMod" +
		"ifiedResponse")]
	System.IAsyncResult BeginExecutionServerPropertiesModified(BelveNex.Constructs.v11.ExecutionServerPropertiesConstruct theExecutionServerProperties, BelveNex.Constructs.v11.ServerPropertiesConstruct theServerProperties, System.AsyncCallback callback, object asyncState);

	void EndExecutionServerPropertiesModified(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetExecutionServerProperti" +
		"esRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetExecutionServerProperti" +
		"esRequestedResponse")]
	BelveNex.Constructs.v11.ExecutionServerPropertiesConstruct GetExecutionServerPropertiesRequested();

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetExecutionServerProperti" +
		"esRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetExecutionServerProperti" +
		"esRequestedResponse")]
	System.IAsyncResult BeginGetExecutionServerPropertiesRequested(System.AsyncCallback callback, object asyncState);

	BelveNex.Constructs.v11.ExecutionServerPropertiesConstruct EndGetExecutionServerPropertiesRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SetSystemTriggersForAllWor" +
		"kFlowsRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SetSystemTriggersForAllWor" +
		"kFlowsRequestedResponse")]
	void SetSystemTriggersForAllWorkFlowsRequested();

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SetSystemTriggersForAllWor" +
		"kFlowsRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SetSystemTriggersForAllWor" +
		"kFlowsRequestedResponse")]
	System.IAsyncResult BeginSetSystemTriggersForAllWorkFlowsRequested(System.AsyncCallback callback, object asyncState);

	void EndSetSystemTriggersForAllWorkFlowsRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SendAgentsTriggerAssignmen" +
		"tsRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SendAgentsTriggerAssignmen" +
		"tsRequestedResponse")]
	void SendAgentsTriggerAssignmentsRequested();

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SendAgentsTriggerAssignmen" +
		"tsRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/SendAgentsTriggerAssignmen" +
		"tsRequestedResponse")]
	System.IAsyncResult BeginSendAgentsTriggerAssignmentsRequested(System.AsyncCallback callback, object asyncState);

	void EndSendAgentsTriggerAssignmentsRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/UpgradeAgentRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/UpgradeAgentRequestedRespo" +
		"nse")]
	void UpgradeAgentRequested(string AgentID, BelveNex.Constructs.v11.UserConstruct theUser);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/UpgradeAgentRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/UpgradeAgentRequestedRespo" +
		"nse")]
	System.IAsyncResult BeginUpgradeAgentRequested(string AgentID, BelveNex.Constructs.v11.UserConstruct theUser, System.AsyncCallback callback, object asyncState);

	void EndUpgradeAgentRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RenameAgentRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RenameAgentRequestedResp" +
		"onse")]
	BelveNex.Messages.WCF.RenameConstructResponseMessage RenameAgentRequested(BelveNex.Constructs.v11.AgentConstruct theAgent, string CurrentUserID, string SenderConnectionID);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RenameAgentRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RenameAgentRequestedResp" +
		"onse")]
	System.IAsyncResult BeginRenameAgentRequested(BelveNex.Constructs.v11.AgentConstruct theAgent, string CurrentUserID, string SenderConnectionID, System.AsyncCallback callback, object asyncState);

	BelveNex.Messages.WCF.RenameConstructResponseMessage EndRenameAgentRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StartWorkflowFromGUIReques" +
		"ted", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StartWorkflowFromGUIReques" +
		"tedResponse")]
	System.Collections.Generic.List<string> StartWorkflowFromGUIRequested(BelveNex.Constructs.v11.WorkFlowConstruct WorkFlow, System.Collections.Generic.Dictionary<string, BelveNex.Constructs.v11.WorkflowBreakpoint[]> Breakpoints, System.Collections.Generic.List<string> StartingItemIDs, string ReportingConnectionID, bool ResumeFromFailure, string TransactionID, BelveNex.Constructs.v11.UserConstruct User, System.Collections.Generic.Dictionary<string, string> Variables = null);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StartWorkflowFromGUIReques" +
		"ted", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StartWorkflowFromGUIReques" +
		"tedResponse")]
	System.IAsyncResult BeginStartWorkflowFromGUIRequested(BelveNex.Constructs.v11.WorkFlowConstruct WorkFlow, System.Collections.Generic.Dictionary<string, BelveNex.Constructs.v11.WorkflowBreakpoint[]> Breakpoints, System.Collections.Generic.List<string> StartingItemIDs, string ReportingConnectionID, bool ResumeFromFailure, string TransactionID, BelveNex.Constructs.v11.UserConstruct User, System.Collections.Generic.Dictionary<string, string> Variables, System.AsyncCallback callback, object asyncState);

	System.Collections.Generic.List<string> EndStartWorkflowFromGUIRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopAllWorkflowInstancesRe" +
		"quested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopAllWorkflowInstancesRe" +
		"questedResponse")]
	void StopAllWorkflowInstancesRequested();

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopAllWorkflowInstancesRe" +
		"quested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopAllWorkflowInstancesRe" +
		"questedResponse")]
	System.IAsyncResult BeginStopAllWorkflowInstancesRequested(System.AsyncCallback callback, object asyncState);

	void EndStopAllWorkflowInstancesRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowInstanceReque" +
		"sted", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowInstanceReque" +
		"stedResponse")]
	void StopWorkflowInstanceRequested(string WorkflowInstanceID);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowInstanceReque" +
		"sted", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowInstanceReque" +
		"stedResponse")]
	System.IAsyncResult BeginStopWorkflowInstanceRequested(string WorkflowInstanceID, System.AsyncCallback callback, object asyncState);

	void EndStopWorkflowInstanceRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowItemInstanceR" +
		"equested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowItemInstanceR" +
		"equestedResponse")]
	void StopWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowItemInstanceR" +
		"equested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopWorkflowItemInstanceR" +
		"equestedResponse")]
	System.IAsyncResult BeginStopWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID, System.AsyncCallback callback, object asyncState);

	void EndStopWorkflowItemInstanceRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopTaskInstanceRequest" +
		"ed", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopTaskInstanceRequest" +
		"edResponse")]
	void StopTaskInstanceRequested(string TaskInstanceID);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopTaskInstanceRequest" +
		"ed", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StopTaskInstanceRequest" +
		"edResponse")]
	System.IAsyncResult BeginStopTaskInstanceRequested(string TaskInstanceID, System.AsyncCallback callback, object asyncState);

	void EndStopTaskInstanceRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowInstanceReq" +
		"uested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowInstanceReq" +
		"uestedResponse")]
	void PauseWorkflowInstanceRequested(string WorkflowInstanceID);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowInstanceReq" +
		"uested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowInstanceReq" +
		"uestedResponse")]
	System.IAsyncResult BeginPauseWorkflowInstanceRequested(string WorkflowInstanceID, System.AsyncCallback callback, object asyncState);

	void EndPauseWorkflowInstanceRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowItemInstanceR" +
		"equested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowItemInstanceR" +
		"equestedResponse")]
	void PauseWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowItemInstanceR" +
		"equested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/PauseWorkflowItemInstanceR" +
		"equestedResponse")]
	System.IAsyncResult BeginPauseWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID, System.AsyncCallback callback, object asyncState);

	void EndPauseWorkflowItemInstanceRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowInstanceReq" +
		"uested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowInstanceReq" +
		"uestedResponse")]
	void ResumeWorkflowInstanceRequested(string WorkflowInstanceID);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowInstanceReq" +
		"uested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowInstanceReq" +
		"uestedResponse")]
	System.IAsyncResult BeginResumeWorkflowInstanceRequested(string WorkflowInstanceID, System.AsyncCallback callback, object asyncState);

	void EndResumeWorkflowInstanceRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeFailedWorkflowRequ" +
		"ested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeFailedWorkflowRequ" +
		"estedResponse")]
	void ResumeFailedWorkflowRequested(string WorkflowID);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeFailedWorkflowRequ" +
		"ested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeFailedWorkflowRequ" +
		"estedResponse")]
	System.IAsyncResult BeginResumeFailedWorkflowRequested(string WorkflowID, System.AsyncCallback callback, object asyncState);

	void EndResumeFailedWorkflowRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowItemInstance" +
		"Requested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowItemInstance" +
		"RequestedResponse")]
	void ResumeWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowItemInstance" +
		"Requested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ResumeWorkflowItemInstance" +
		"RequestedResponse")]
	System.IAsyncResult BeginResumeWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID, System.AsyncCallback callback, object asyncState);

	void EndResumeWorkflowItemInstanceRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StepWorkflowItemRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StepWorkflowItemRequest" +
		"edResponse")]
	void StepWorkflowItemRequested(string WorkflowInstanceID, string WorkflowItemID);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StepWorkflowItemRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/StepWorkflowItemRequest" +
		"edResponse")]
	System.IAsyncResult BeginStepWorkflowItemRequested(string WorkflowInstanceID, string WorkflowItemID, System.AsyncCallback callback, object asyncState);

	void EndStepWorkflowItemRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AddWorkflowBreakpointRequ" +
		"ested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AddWorkflowBreakpointRequ" +
		"estedResponse")]
	void AddWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, BelveNex.Constructs.v11.BreakpointType Type);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AddWorkflowBreakpointRequ" +
		"ested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AddWorkflowBreakpointRequ" +
		"estedResponse")]
	System.IAsyncResult BeginAddWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, BelveNex.Constructs.v11.BreakpointType Type, System.AsyncCallback callback, object asyncState);

	void EndAddWorkflowBreakpointRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RemoveWorkflowBreakpoint" +
		"Requested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RemoveWorkflowBreakpoint" +
		"RequestedResponse")]
	void RemoveWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RemoveWorkflowBreakpoint" +
		"Requested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RemoveWorkflowBreakpoint" +
		"RequestedResponse")]
	System.IAsyncResult BeginRemoveWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, System.AsyncCallback callback, object asyncState);

	void EndRemoveWorkflowBreakpointRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningWorkflowInstancesRe" +
		"quested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningWorkflowInstancesRe" +
		"questedResponse")]
	BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo[] RunningWorkflowInstancesRequested();

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningWorkflowInstancesRe" +
		"quested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningWorkflowInstancesRe" +
		"questedResponse")]
	System.IAsyncResult BeginRunningWorkflowInstancesRequested(System.AsyncCallback callback, object asyncState);

	BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo[] EndRunningWorkflowInstancesRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningTaskInstancesReque" +
		"sted", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningTaskInstancesReque" +
		"stedResponse")]
	BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo[] RunningTaskInstancesRequested();

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningTaskInstancesReque" +
		"sted", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningTaskInstancesReque" +
		"stedResponse")]
	System.IAsyncResult BeginRunningTaskInstancesRequested(System.AsyncCallback callback, object asyncState);

	BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo[] EndRunningTaskInstancesRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningProcessInstancesRe" +
		"quested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningProcessInstancesRe" +
		"questedResponse")]
	BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo[] RunningProcessInstancesRequested();

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningProcessInstancesRe" +
		"quested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/RunningProcessInstancesRe" +
		"questedResponse")]
	System.IAsyncResult BeginRunningProcessInstancesRequested(System.AsyncCallback callback, object asyncState);

	BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo[] EndRunningProcessInstancesRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/QueryDoTablesExist", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/QueryDoTablesExistResp" +
		"onse")]
	void QueryDoTablesExist(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString, ref bool CouldConnectToDatastore, ref bool DoTablesExist);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/QueryDoTablesExist", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/QueryDoTablesExistResp" +
		"onse")]
	System.IAsyncResult BeginQueryDoTablesExist(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString, ref bool CouldConnectToDatastore, ref bool DoTablesExist, System.AsyncCallback callback, object asyncState);

	void EndQueryDoTablesExist(ref bool CouldConnectToDatastore, ref bool DoTablesExist, System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/MigrateFromPreviousToCurr" +
		"entDataStoreRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/MigrateFromPreviousToCurr" +
		"entDataStoreRequestedResponse")]
	void MigrateFromPreviousToCurrentDataStoreRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString, BelveNex.Constructs.v11.DataStoreType PreviousDataStoreType, string PreviousConnectionString);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/MigrateFromPreviousToCurr" +
		"entDataStoreRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/MigrateFromPreviousToCurr" +
		"entDataStoreRequestedResponse")]
	System.IAsyncResult BeginMigrateFromPreviousToCurrentDataStoreRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString, BelveNex.Constructs.v11.DataStoreType PreviousDataStoreType, string PreviousConnectionString, System.AsyncCallback callback, object asyncState);

	void EndMigrateFromPreviousToCurrentDataStoreRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/TestDataStoreConnectionRe" +
		"quested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/TestDataStoreConnectionRe" +
		"questedResponse")]
	bool TestDataStoreConnectionRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/TestDataStoreConnectionRe" +
		"quested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/TestDataStoreConnectionRe" +
		"questedResponse")]
	System.IAsyncResult BeginTestDataStoreConnectionRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString, System.AsyncCallback callback, object asyncState);

	bool EndTestDataStoreConnectionRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/CreateDatabaseTablesReque" +
		"sted", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/CreateDatabaseTablesReque" +
		"stedResponse")]
	void CreateDatabaseTablesRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/CreateDatabaseTablesReque" +
		"sted", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/CreateDatabaseTablesReque" +
		"stedResponse")]
	System.IAsyncResult BeginCreateDatabaseTablesRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString, System.AsyncCallback callback, object asyncState);

	void EndCreateDatabaseTablesRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetExecutionServerMetric" +
		"sRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetExecutionServerMetric" +
		"sRequestedResponse")]
	BelveNex.Constructs.v11.ExecutionServerMetrics GetExecutionServerMetricsRequested();

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetExecutionServerMetric" +
		"sRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetExecutionServerMetric" +
		"sRequestedResponse")]
	System.IAsyncResult BeginGetExecutionServerMetricsRequested(System.AsyncCallback callback, object asyncState);

	BelveNex.Constructs.v11.ExecutionServerMetrics EndGetExecutionServerMetricsRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetAllAgentMetricsReques" +
		"ted", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetAllAgentMetricsReques" +
		"tedResponse")]
	System.Collections.Generic.List<BelveNex.Constructs.v11.AgentMetrics> GetAllAgentMetricsRequested();

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetAllAgentMetricsReques" +
		"ted", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetAllAgentMetricsReques" +
		"tedResponse")]
	System.IAsyncResult BeginGetAllAgentMetricsRequested(System.AsyncCallback callback, object asyncState);

	System.Collections.Generic.List<BelveNex.Constructs.v11.AgentMetrics> EndGetAllAgentMetricsRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetConnectedAgentInfoLis" +
		"tRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetConnectedAgentInfoLis" +
		"tRequestedResponse")]
	BelveNex.Constructs.v11.ConnectionInformation[] GetConnectedAgentInfoListRequested();

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetConnectedAgentInfoLis" +
		"tRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetConnectedAgentInfoLis" +
		"tRequestedResponse")]
	System.IAsyncResult BeginGetConnectedAgentInfoListRequested(System.AsyncCallback callback, object asyncState);

	BelveNex.Constructs.v11.ConnectionInformation[] EndGetConnectedAgentInfoListRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTriggersAssignedToAgen" +
		"tRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTriggersAssignedToAgen" +
		"tRequestedResponse")]
	System.Collections.Generic.List<BelveNex.Constructs.v11.TriggerConstruct> GetTriggersAssignedToAgentRequested(string AgentID);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTriggersAssignedToAgen" +
		"tRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTriggersAssignedToAgen" +
		"tRequestedResponse")]
	System.IAsyncResult BeginGetTriggersAssignedToAgentRequested(string AgentID, System.AsyncCallback callback, object asyncState);

	System.Collections.Generic.List<BelveNex.Constructs.v11.TriggerConstruct> EndGetTriggersAssignedToAgentRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetInstancesRunningOnAgen" +
		"tRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetInstancesRunningOnAgen" +
		"tRequestedResponse")]
	System.Collections.Generic.List<BelveNex.Constructs.v11.InstanceConstruct> GetInstancesRunningOnAgentRequested(string AgentID);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetInstancesRunningOnAgen" +
		"tRequested", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetInstancesRunningOnAgen" +
		"tRequestedResponse")]
	System.IAsyncResult BeginGetInstancesRunningOnAgentRequested(string AgentID, System.AsyncCallback callback, object asyncState);

	System.Collections.Generic.List<BelveNex.Constructs.v11.InstanceConstruct> EndGetInstancesRunningOnAgentRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AgentPropertiesModified" +
		"", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AgentPropertiesModified" +
		"Response")]
	void AgentPropertiesModified(BelveNex.Constructs.v11.AgentPropertiesConstruct theAgentProperties);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AgentPropertiesModified" +
		"", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/AgentPropertiesModified" +
		"Response")]
	System.IAsyncResult BeginAgentPropertiesModified(BelveNex.Constructs.v11.AgentPropertiesConstruct theAgentProperties, System.AsyncCallback callback, object asyncState);

	void EndAgentPropertiesModified(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ApplyLicenseKeyRequested" +
		"", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ApplyLicenseKeyRequested" +
		"Response")]
	BelveNex.Messages.WCF.ApplyLicenseKeyResponseMessage ApplyLicenseKeyRequested(BelveNex.Messages.WCF.ApplyLicenseKeyRequestMessage Request);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ApplyLicenseKeyRequested" +
		"", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/ApplyLicenseKeyRequested" +
		"Response")]
	System.IAsyncResult BeginApplyLicenseKeyRequested(BelveNex.Messages.WCF.ApplyLicenseKeyRequestMessage Request, System.AsyncCallback callback, object asyncState);

	BelveNex.Messages.WCF.ApplyLicenseKeyResponseMessage EndApplyLicenseKeyRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetLicenseKeyInfoRequeste" +
		"d", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetLicenseKeyInfoRequeste" +
		"dResponse")]
	BelveNex.Messages.WCF.GetLicenseKeyInfoResponseMessage GetLicenseKeyInfoRequested(BelveNex.Messages.WCF.GetLicenseKeyInfoRequestMessage Request);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetLicenseKeyInfoRequeste" +
		"d", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetLicenseKeyInfoRequeste" +
		"dResponse")]
	System.IAsyncResult BeginGetLicenseKeyInfoRequested(BelveNex.Messages.WCF.GetLicenseKeyInfoRequestMessage Request, System.AsyncCallback callback, object asyncState);

	BelveNex.Messages.WCF.GetLicenseKeyInfoResponseMessage EndGetLicenseKeyInfoRequested(System.IAsyncResult result);

	[OperationContract(Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTrialLicenseKeyRequest" +
		"ed", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTrialLicenseKeyRequest" +
		"edResponse")]
	BelveNex.Messages.WCF.GetTrialLicenseKeyResponseMessage GetTrialLicenseKeyRequested(BelveNex.Messages.WCF.GetTrialLicenseKeyRequestMessage Request);

	[OperationContract(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTrialLicenseKeyRequest" +
		"ed", ReplyAction="http://tempuri.org/ICommunicationBridgeHTTPServiceContract/GetTrialLicenseKeyRequest" +
		"edResponse")]
	System.IAsyncResult BeginGetTrialLicenseKeyRequested(BelveNex.Messages.WCF.GetTrialLicenseKeyRequestMessage Request, System.AsyncCallback callback, object asyncState);

	BelveNex.Messages.WCF.GetTrialLicenseKeyResponseMessage EndGetTrialLicenseKeyRequested(System.IAsyncResult result);
}
