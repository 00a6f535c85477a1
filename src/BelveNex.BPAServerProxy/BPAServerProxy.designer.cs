namespace BelveNex.BPAServerProxy {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CommunicationBridgeHTTPServiceContractClient : System.ServiceModel.ClientBase<BelveNex.BPAServerProxy.ICommunicationBridgeHTTPServiceContract>, BelveNex.BPAServerProxy.ICommunicationBridgeHTTPServiceContract {
        
        public CommunicationBridgeHTTPServiceContractClient() {
        }
        
        public CommunicationBridgeHTTPServiceContractClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CommunicationBridgeHTTPServiceContractClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CommunicationBridgeHTTPServiceContractClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CommunicationBridgeHTTPServiceContractClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool RetrieveExecutionServerStatusRequested() {
            return base.Channel.RetrieveExecutionServerStatusRequested();
        }
        
        public System.IAsyncResult BeginRetrieveExecutionServerStatusRequested(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRetrieveExecutionServerStatusRequested(callback, asyncState);
        }
        
        public bool EndRetrieveExecutionServerStatusRequested(System.IAsyncResult result) {
            return base.Channel.EndRetrieveExecutionServerStatusRequested(result);
        }
        
        public void InitConnection() {
            base.Channel.InitConnection();
        }
        
        public System.IAsyncResult BeginInitConnection(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInitConnection(callback, asyncState);
        }
        
        public void EndInitConnection(System.IAsyncResult result) {
            base.Channel.EndInitConnection(result);
        }
        
        public void WorkflowsModified(System.Collections.Generic.List<BelveNex.Constructs.v11.WorkFlowConstruct> theWorkflows) {
            base.Channel.WorkflowsModified(theWorkflows);
        }
        
        public System.IAsyncResult BeginWorkflowsModified(System.Collections.Generic.List<BelveNex.Constructs.v11.WorkFlowConstruct> theWorkflows, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginWorkflowsModified(theWorkflows, callback, asyncState);
        }
        
        public void EndWorkflowsModified(System.IAsyncResult result) {
            base.Channel.EndWorkflowsModified(result);
        }
        
        public void ExecutionServerPropertiesModified(BelveNex.Constructs.v11.ExecutionServerPropertiesConstruct theExecutionServerProperties, BelveNex.Constructs.v11.ServerPropertiesConstruct theServerProperties) {
            base.Channel.ExecutionServerPropertiesModified(theExecutionServerProperties, theServerProperties);
        }
        
        public System.IAsyncResult BeginExecutionServerPropertiesModified(BelveNex.Constructs.v11.ExecutionServerPropertiesConstruct theExecutionServerProperties, BelveNex.Constructs.v11.ServerPropertiesConstruct theServerProperties, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecutionServerPropertiesModified(theExecutionServerProperties, theServerProperties, callback, asyncState);
        }
        
        public void EndExecutionServerPropertiesModified(System.IAsyncResult result) {
            base.Channel.EndExecutionServerPropertiesModified(result);
        }
        
        public BelveNex.Constructs.v11.ExecutionServerPropertiesConstruct GetExecutionServerPropertiesRequested() {
            return base.Channel.GetExecutionServerPropertiesRequested();
        }
        
        public System.IAsyncResult BeginGetExecutionServerPropertiesRequested(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetExecutionServerPropertiesRequested(callback, asyncState);
        }
        
        public BelveNex.Constructs.v11.ExecutionServerPropertiesConstruct EndGetExecutionServerPropertiesRequested(System.IAsyncResult result) {
            return base.Channel.EndGetExecutionServerPropertiesRequested(result);
        }
        
        public void SetSystemTriggersForAllWorkFlowsRequested() {
            base.Channel.SetSystemTriggersForAllWorkFlowsRequested();
        }
        
        public System.IAsyncResult BeginSetSystemTriggersForAllWorkFlowsRequested(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSystemTriggersForAllWorkFlowsRequested(callback, asyncState);
        }
        
        public void EndSetSystemTriggersForAllWorkFlowsRequested(System.IAsyncResult result) {
            base.Channel.EndSetSystemTriggersForAllWorkFlowsRequested(result);
        }
        
        public void SendAgentsTriggerAssignmentsRequested() {
            base.Channel.SendAgentsTriggerAssignmentsRequested();
        }
        
        public System.IAsyncResult BeginSendAgentsTriggerAssignmentsRequested(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendAgentsTriggerAssignmentsRequested(callback, asyncState);
        }
        
        public void EndSendAgentsTriggerAssignmentsRequested(System.IAsyncResult result) {
            base.Channel.EndSendAgentsTriggerAssignmentsRequested(result);
        }
        
        public void UpgradeAgentRequested(string AgentID, BelveNex.Constructs.v11.UserConstruct theUser) {
            base.Channel.UpgradeAgentRequested(AgentID, theUser);
        }
        
        public System.IAsyncResult BeginUpgradeAgentRequested(string AgentID, BelveNex.Constructs.v11.UserConstruct theUser, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpgradeAgentRequested(AgentID, theUser, callback, asyncState);
        }
        
        public void EndUpgradeAgentRequested(System.IAsyncResult result) {
            base.Channel.EndUpgradeAgentRequested(result);
        }
        
        public BelveNex.Messages.WCF.RenameConstructResponseMessage RenameAgentRequested(BelveNex.Constructs.v11.AgentConstruct theAgent, string CurrentUserID, string SenderConnectionID) {
            return base.Channel.RenameAgentRequested(theAgent, CurrentUserID, SenderConnectionID);
        }
        
        public System.IAsyncResult BeginRenameAgentRequested(BelveNex.Constructs.v11.AgentConstruct theAgent, string CurrentUserID, string SenderConnectionID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRenameAgentRequested(theAgent, CurrentUserID, SenderConnectionID, callback, asyncState);
        }
        
        public BelveNex.Messages.WCF.RenameConstructResponseMessage EndRenameAgentRequested(System.IAsyncResult result) {
            return base.Channel.EndRenameAgentRequested(result);
        }
        
        public System.Collections.Generic.List<string> StartWorkflowFromGUIRequested(BelveNex.Constructs.v11.WorkFlowConstruct WorkFlow, System.Collections.Generic.Dictionary<string, BelveNex.Constructs.v11.WorkflowBreakpoint[]> Breakpoints, System.Collections.Generic.List<string> StartingItemIDs, string ReportingConnectionID, bool ResumeFromFailure, string TransactionID, BelveNex.Constructs.v11.UserConstruct User, System.Collections.Generic.Dictionary<string, string> Variables=null) {
            return base.Channel.StartWorkflowFromGUIRequested(WorkFlow, Breakpoints, StartingItemIDs, ReportingConnectionID, ResumeFromFailure, TransactionID, User, Variables);
        }
        
        public System.IAsyncResult BeginStartWorkflowFromGUIRequested(BelveNex.Constructs.v11.WorkFlowConstruct WorkFlow, System.Collections.Generic.Dictionary<string, BelveNex.Constructs.v11.WorkflowBreakpoint[]> Breakpoints, System.Collections.Generic.List<string> StartingItemIDs, string ReportingConnectionID, bool ResumeFromFailure, string TransactionID, BelveNex.Constructs.v11.UserConstruct User, System.Collections.Generic.Dictionary<string, string> Variables, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartWorkflowFromGUIRequested(WorkFlow, Breakpoints, StartingItemIDs, ReportingConnectionID, ResumeFromFailure, TransactionID, User, Variables, callback, asyncState);
        }
        
        public System.Collections.Generic.List<string> EndStartWorkflowFromGUIRequested(System.IAsyncResult result) {
            return base.Channel.EndStartWorkflowFromGUIRequested(result);
        }
        
        public void StopAllWorkflowInstancesRequested() {
            base.Channel.StopAllWorkflowInstancesRequested();
        }
        
        public System.IAsyncResult BeginStopAllWorkflowInstancesRequested(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStopAllWorkflowInstancesRequested(callback, asyncState);
        }
        
        public void EndStopAllWorkflowInstancesRequested(System.IAsyncResult result) {
            base.Channel.EndStopAllWorkflowInstancesRequested(result);
        }
        
        public void StopWorkflowInstanceRequested(string WorkflowInstanceID) {
            base.Channel.StopWorkflowInstanceRequested(WorkflowInstanceID);
        }
        
        public System.IAsyncResult BeginStopWorkflowInstanceRequested(string WorkflowInstanceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStopWorkflowInstanceRequested(WorkflowInstanceID, callback, asyncState);
        }
        
        public void EndStopWorkflowInstanceRequested(System.IAsyncResult result) {
            base.Channel.EndStopWorkflowInstanceRequested(result);
        }
        
        public void StopWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID) {
            base.Channel.StopWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);
        }
        
        public System.IAsyncResult BeginStopWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStopWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID, callback, asyncState);
        }
        
        public void EndStopWorkflowItemInstanceRequested(System.IAsyncResult result) {
            base.Channel.EndStopWorkflowItemInstanceRequested(result);
        }
        
        public void StopTaskInstanceRequested(string TaskInstanceID) {
            base.Channel.StopTaskInstanceRequested(TaskInstanceID);
        }
        
        public System.IAsyncResult BeginStopTaskInstanceRequested(string TaskInstanceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStopTaskInstanceRequested(TaskInstanceID, callback, asyncState);
        }
        
        public void EndStopTaskInstanceRequested(System.IAsyncResult result) {
            base.Channel.EndStopTaskInstanceRequested(result);
        }
        
        public void PauseWorkflowInstanceRequested(string WorkflowInstanceID) {
            base.Channel.PauseWorkflowInstanceRequested(WorkflowInstanceID);
        }
        
        public System.IAsyncResult BeginPauseWorkflowInstanceRequested(string WorkflowInstanceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPauseWorkflowInstanceRequested(WorkflowInstanceID, callback, asyncState);
        }
        
        public void EndPauseWorkflowInstanceRequested(System.IAsyncResult result) {
            base.Channel.EndPauseWorkflowInstanceRequested(result);
        }
        
        public void PauseWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID) {
            base.Channel.PauseWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);
        }
        
        public System.IAsyncResult BeginPauseWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPauseWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID, callback, asyncState);
        }
        
        public void EndPauseWorkflowItemInstanceRequested(System.IAsyncResult result) {
            base.Channel.EndPauseWorkflowItemInstanceRequested(result);
        }
        
        public void ResumeWorkflowInstanceRequested(string WorkflowInstanceID) {
            base.Channel.ResumeWorkflowInstanceRequested(WorkflowInstanceID);
        }
        
        public System.IAsyncResult BeginResumeWorkflowInstanceRequested(string WorkflowInstanceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResumeWorkflowInstanceRequested(WorkflowInstanceID, callback, asyncState);
        }
        
        public void EndResumeWorkflowInstanceRequested(System.IAsyncResult result) {
            base.Channel.EndResumeWorkflowInstanceRequested(result);
        }
        
        public void ResumeFailedWorkflowRequested(string WorkflowID) {
            base.Channel.ResumeFailedWorkflowRequested(WorkflowID);
        }
        
        public System.IAsyncResult BeginResumeFailedWorkflowRequested(string WorkflowID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResumeFailedWorkflowRequested(WorkflowID, callback, asyncState);
        }
        
        public void EndResumeFailedWorkflowRequested(System.IAsyncResult result) {
            base.Channel.EndResumeFailedWorkflowRequested(result);
        }
        
        public void ResumeWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID) {
            base.Channel.ResumeWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);
        }
        
        public System.IAsyncResult BeginResumeWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResumeWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID, callback, asyncState);
        }
        
        public void EndResumeWorkflowItemInstanceRequested(System.IAsyncResult result) {
            base.Channel.EndResumeWorkflowItemInstanceRequested(result);
        }
        
        public void StepWorkflowItemRequested(string WorkflowInstanceID, string WorkflowItemID) {
            base.Channel.StepWorkflowItemRequested(WorkflowInstanceID, WorkflowItemID);
        }
        
        public System.IAsyncResult BeginStepWorkflowItemRequested(string WorkflowInstanceID, string WorkflowItemID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStepWorkflowItemRequested(WorkflowInstanceID, WorkflowItemID, callback, asyncState);
        }
        
        public void EndStepWorkflowItemRequested(System.IAsyncResult result) {
            base.Channel.EndStepWorkflowItemRequested(result);
        }
        
        public void AddWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, BelveNex.Constructs.v11.BreakpointType Type) {
            base.Channel.AddWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID, Type);
        }
        
        public System.IAsyncResult BeginAddWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, BelveNex.Constructs.v11.BreakpointType Type, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID, Type, callback, asyncState);
        }
        
        public void EndAddWorkflowBreakpointRequested(System.IAsyncResult result) {
            base.Channel.EndAddWorkflowBreakpointRequested(result);
        }
        
        public void RemoveWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID) {
            base.Channel.RemoveWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID);
        }
        
        public System.IAsyncResult BeginRemoveWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID, callback, asyncState);
        }
        
        public void EndRemoveWorkflowBreakpointRequested(System.IAsyncResult result) {
            base.Channel.EndRemoveWorkflowBreakpointRequested(result);
        }
        
        public BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo[] RunningWorkflowInstancesRequested() {
            return base.Channel.RunningWorkflowInstancesRequested();
        }
        
        public System.IAsyncResult BeginRunningWorkflowInstancesRequested(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRunningWorkflowInstancesRequested(callback, asyncState);
        }
        
        public BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo[] EndRunningWorkflowInstancesRequested(System.IAsyncResult result) {
            return base.Channel.EndRunningWorkflowInstancesRequested(result);
        }
        
        public BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo[] RunningTaskInstancesRequested() {
            return base.Channel.RunningTaskInstancesRequested();
        }
        
        public System.IAsyncResult BeginRunningTaskInstancesRequested(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRunningTaskInstancesRequested(callback, asyncState);
        }
        
        public BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo[] EndRunningTaskInstancesRequested(System.IAsyncResult result) {
            return base.Channel.EndRunningTaskInstancesRequested(result);
        }
        
        public BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo[] RunningProcessInstancesRequested() {
            return base.Channel.RunningProcessInstancesRequested();
        }
        
        public System.IAsyncResult BeginRunningProcessInstancesRequested(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRunningProcessInstancesRequested(callback, asyncState);
        }
        
        public BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo[] EndRunningProcessInstancesRequested(System.IAsyncResult result) {
            return base.Channel.EndRunningProcessInstancesRequested(result);
        }
        
        public void QueryDoTablesExist(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString, ref bool CouldConnectToDatastore, ref bool DoTablesExist) {
            base.Channel.QueryDoTablesExist(CurrentDataStoreType, CurrentConnectionString, ref CouldConnectToDatastore, ref DoTablesExist);
        }
        
        public System.IAsyncResult BeginQueryDoTablesExist(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString, ref bool CouldConnectToDatastore, ref bool DoTablesExist, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginQueryDoTablesExist(CurrentDataStoreType, CurrentConnectionString, ref CouldConnectToDatastore, ref DoTablesExist, callback, asyncState);
        }
        
        public void EndQueryDoTablesExist(ref bool CouldConnectToDatastore, ref bool DoTablesExist, System.IAsyncResult result) {
            base.Channel.EndQueryDoTablesExist(ref CouldConnectToDatastore, ref DoTablesExist, result);
        }
        
        public void MigrateFromPreviousToCurrentDataStoreRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString, BelveNex.Constructs.v11.DataStoreType PreviousDataStoreType, string PreviousConnectionString) {
            base.Channel.MigrateFromPreviousToCurrentDataStoreRequested(CurrentDataStoreType, CurrentConnectionString, PreviousDataStoreType, PreviousConnectionString);
        }
        
        public System.IAsyncResult BeginMigrateFromPreviousToCurrentDataStoreRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString, BelveNex.Constructs.v11.DataStoreType PreviousDataStoreType, string PreviousConnectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMigrateFromPreviousToCurrentDataStoreRequested(CurrentDataStoreType, CurrentConnectionString, PreviousDataStoreType, PreviousConnectionString, callback, asyncState);
        }
        
        public void EndMigrateFromPreviousToCurrentDataStoreRequested(System.IAsyncResult result) {
            base.Channel.EndMigrateFromPreviousToCurrentDataStoreRequested(result);
        }
        
        public bool TestDataStoreConnectionRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString) {
            return base.Channel.TestDataStoreConnectionRequested(CurrentDataStoreType, CurrentConnectionString);
        }
        
        public System.IAsyncResult BeginTestDataStoreConnectionRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTestDataStoreConnectionRequested(CurrentDataStoreType, CurrentConnectionString, callback, asyncState);
        }
        
        public bool EndTestDataStoreConnectionRequested(System.IAsyncResult result) {
            return base.Channel.EndTestDataStoreConnectionRequested(result);
        }
        
        public void CreateDatabaseTablesRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString) {
            base.Channel.CreateDatabaseTablesRequested(CurrentDataStoreType, CurrentConnectionString);
        }
        
        public System.IAsyncResult BeginCreateDatabaseTablesRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateDatabaseTablesRequested(CurrentDataStoreType, CurrentConnectionString, callback, asyncState);
        }
        
        public void EndCreateDatabaseTablesRequested(System.IAsyncResult result) {
            base.Channel.EndCreateDatabaseTablesRequested(result);
        }
        
        public BelveNex.Constructs.v11.ConnectionInformation[] GetConnectedAgentInfoListRequested() {
            return base.Channel.GetConnectedAgentInfoListRequested();
        }
        
        public System.IAsyncResult BeginGetConnectedAgentInfoListRequested(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetConnectedAgentInfoListRequested(callback, asyncState);
        }
        
        public BelveNex.Constructs.v11.ConnectionInformation[] EndGetConnectedAgentInfoListRequested(System.IAsyncResult result) {
            return base.Channel.EndGetConnectedAgentInfoListRequested(result);
        }
        
        public System.Collections.Generic.List<BelveNex.Constructs.v11.TriggerConstruct> GetTriggersAssignedToAgentRequested(string AgentID) {
            return base.Channel.GetTriggersAssignedToAgentRequested(AgentID);
        }
        
        public System.IAsyncResult BeginGetTriggersAssignedToAgentRequested(string AgentID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTriggersAssignedToAgentRequested(AgentID, callback, asyncState);
        }
        
        public System.Collections.Generic.List<BelveNex.Constructs.v11.TriggerConstruct> EndGetTriggersAssignedToAgentRequested(System.IAsyncResult result) {
            return base.Channel.EndGetTriggersAssignedToAgentRequested(result);
        }
        
        public System.Collections.Generic.List<BelveNex.Constructs.v11.InstanceConstruct> GetInstancesRunningOnAgentRequested(string AgentID) {
            return base.Channel.GetInstancesRunningOnAgentRequested(AgentID);
        }
        
        public System.IAsyncResult BeginGetInstancesRunningOnAgentRequested(string AgentID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetInstancesRunningOnAgentRequested(AgentID, callback, asyncState);
        }
        
        public System.Collections.Generic.List<BelveNex.Constructs.v11.InstanceConstruct> EndGetInstancesRunningOnAgentRequested(System.IAsyncResult result) {
            return base.Channel.EndGetInstancesRunningOnAgentRequested(result);
        }
        
        public void AgentPropertiesModified(BelveNex.Constructs.v11.AgentPropertiesConstruct theAgentProperties) {
            base.Channel.AgentPropertiesModified(theAgentProperties);
        }
        
        public System.IAsyncResult BeginAgentPropertiesModified(BelveNex.Constructs.v11.AgentPropertiesConstruct theAgentProperties, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAgentPropertiesModified(theAgentProperties, callback, asyncState);
        }
        
        public void EndAgentPropertiesModified(System.IAsyncResult result) {
            base.Channel.EndAgentPropertiesModified(result);
        }
        
        public BelveNex.Messages.WCF.ApplyLicenseKeyResponseMessage ApplyLicenseKeyRequested(BelveNex.Messages.WCF.ApplyLicenseKeyRequestMessage Request) {
            return base.Channel.ApplyLicenseKeyRequested(Request);
        }
        
        public System.IAsyncResult BeginApplyLicenseKeyRequested(BelveNex.Messages.WCF.ApplyLicenseKeyRequestMessage Request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginApplyLicenseKeyRequested(Request, callback, asyncState);
        }
        
        public BelveNex.Messages.WCF.ApplyLicenseKeyResponseMessage EndApplyLicenseKeyRequested(System.IAsyncResult result) {
            return base.Channel.EndApplyLicenseKeyRequested(result);
        }
        
        public BelveNex.Messages.WCF.GetLicenseKeyInfoResponseMessage GetLicenseKeyInfoRequested(BelveNex.Messages.WCF.GetLicenseKeyInfoRequestMessage Request) {
            return base.Channel.GetLicenseKeyInfoRequested(Request);
        }
        
        public System.IAsyncResult BeginGetLicenseKeyInfoRequested(BelveNex.Messages.WCF.GetLicenseKeyInfoRequestMessage Request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLicenseKeyInfoRequested(Request, callback, asyncState);
        }
        
        public BelveNex.Messages.WCF.GetLicenseKeyInfoResponseMessage EndGetLicenseKeyInfoRequested(System.IAsyncResult result) {
            return base.Channel.EndGetLicenseKeyInfoRequested(result);
        }
        
        public BelveNex.Messages.WCF.GetTrialLicenseKeyResponseMessage GetTrialLicenseKeyRequested(BelveNex.Messages.WCF.GetTrialLicenseKeyRequestMessage Request) {
            return base.Channel.GetTrialLicenseKeyRequested(Request);
        }
        
        public System.IAsyncResult BeginGetTrialLicenseKeyRequested(BelveNex.Messages.WCF.GetTrialLicenseKeyRequestMessage Request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrialLicenseKeyRequested(Request, callback, asyncState);
        }
        
        public BelveNex.Messages.WCF.GetTrialLicenseKeyResponseMessage EndGetTrialLicenseKeyRequested(System.IAsyncResult result) {
            return base.Channel.EndGetTrialLicenseKeyRequested(result);
        }
    }
}
