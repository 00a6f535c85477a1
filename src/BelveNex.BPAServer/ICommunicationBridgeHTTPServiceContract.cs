/*
 * Declares the request-reply WCF service contract for the execution-server bridge over HTTP,
 * together with the integer-backed enums that travel with it. The contract carries every operation
 * of IExecutionServer with the same names and signatures and adds InitConnection, so one class can
 * satisfy both interfaces with the same methods. None of the operations sets IsOneWay, so every
 * call, including the void ones, waits for the service to finish and can surface a service fault
 * to the caller. Each enum pins its numbers explicitly, and each puts a named member at zero,
 * which is what an unset field or default(...) holds.
 */
namespace BelveNex.BPAServer
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    
    
    /// <summary>
    /// Values run 0 through 24 with no gaps. NotRefused sits at 0, so a result that is never
    /// assigned reports acceptance rather than a refusal; code that refuses a connection has to set
    /// one of the other members explicitly.
    /// </summary>
    public enum ConnectionRefusedReason : int {
        
        NotRefused = 0,
        
        IPIsFiltered = 1,
        
        BadUsername = 2,
        
        BadPassword = 3,
        
        BadUsernameOrPassword = 4,
        
        BadCertificate = 5,
        
        TimeoutWaitingForAuthentication = 6,
        
        UnhandledAuthenticationError = 7,
        
        UnknownAgentType = 8,
        
        BadAuthenticationParameters = 9,
        
        DuplicateConnection = 10,
        
        AgentRegistrationServiceUnavailable = 11,
        
        AgentRegistrationNameAlreadyExists = 12,
        
        AgentRegistrationUnknownError = 13,
        
        AgentRegistrationLicenseRestriction = 14,
        
        ProcessAgentLicenseRestriction = 15,
        
        UserIsNotActive = 16,
        
        UserLicenseRestriction = 17,
        
        AgentDoesNotExist = 18,
        
        CALCountExceeded = 19,
        
        BadAuthenticationMessage = 20,
        
        VersionConflict = 21,
        
        UserAlreadyLoggedIn = 22,

        UserLockedOut = 23,
        
        /// <summary>
        /// Distinct from UserLicenseRestriction at 17, so a comparison against either one does not
        /// match the other.
        /// </summary>
        UserLicenseRestriction2 = 24,
    }
    
    /// <summary>
    /// Undefined at 0 is what an unset result holds, and only ConstructSuccess (1) names success. A
    /// check such as result != Undefined therefore does not mean the construct ran; AgentNotFound
    /// (8), for example, also passes it.
    /// </summary>
    public enum ConstructExecutionResult : int {
        
        Undefined = 0,
        
        ConstructSuccess = 1,
        
        ConstructNotFound = 2,
        
        AgentNotConnected = 3,
        
        AgentDisabled = 4,
        
        ConstructDisabled = 5,
        
        ConstructEmpty = 6,
        
        AgentRestrictsCompletionState = 7,
        
        AgentNotFound = 8,
        
        AgentGroupAgentsDisabled = 9,
        
        AgentGroupEmpty = 10,
        
        AgentGroupAgentsNotConnected = 11,
        
        AgentGroupAgentsRestrictCompletionState = 12,
        
        AgentGroupAgentsFailPrerequisites = 13,
        
        ProcessAgentCannotRunTask = 14,
        
        TaskAgentCannotRunProcess = 15,
        
        ProcessAgentCannotRunCondition = 16,
        
        ConstructExcluded = 17,
        
        AgentExcluded = 18,
    }
    
    /// <summary>
    /// Grant sits at 0, so a default-initialized BlockTypeEnum grants.
    /// </summary>
    public enum BlockTypeEnum : int {
        
        Grant = 0,
        
        Deny = 1,
    }
    
    /// <summary>
    /// Allow at 0 and Deny at 1 are numbered like BlockTypeEnum's Grant and Deny, so an int cast
    /// between the two enums keeps each member's meaning.
    /// </summary>
    public enum IPFilterType : int {
        
        Allow = 0,
        
        Deny = 1,
    }
    
    /// <summary>
    /// Success is 0, the default value, so a result that is never assigned reads as success; every
    /// failure is 1 through 4.
    /// </summary>
    public enum AgentCreationResult : int {
        
        Success = 0,
        
        AlreadyExists = 1,
        
        LicenseRestriction = 2,
        
        UnknownError = 3,
        
        NotAuthorized = 4,
    }
    
    /// <summary>
    /// ProcessInstanceState and TaskInstanceState declare the same eight names with the same values
    /// 0 to 7. Casting one to the other through int keeps the name, e.g.
    /// (TaskInstanceState)(int)ProcessInstanceState.Paused gives TaskInstanceState.Paused (6).
    /// </summary>
    public enum ProcessInstanceState : int {
        
        Init = 0,
        
        RequestPending = 1,
        
        RequestDenied = 2,
        
        RequestTimedout = 3,
        
        Running = 4,
        
        Ended = 5,
        
        Paused = 6,
        
        Queued = 7,
    }
    
    public enum TaskInstanceState : int {
        
        Init = 0,
        
        RequestPending = 1,
        
        RequestDenied = 2,
        
        RequestTimedout = 3,
        
        Running = 4,
        
        Ended = 5,
        
        Paused = 6,
        
        Queued = 7,
    }
    
    /// <summary>
    /// TaskRunResult_OK is 0 and TaskRunResult_AddedToQueue (2) is a separate value, so a test for
    /// OK alone treats a queued run as not OK.
    /// </summary>
    public enum TaskResult : int {
        
        TaskRunResult_OK = 0,
        
        TaskRunResult_TaskFileNotFound = 1,
        
        TaskRunResult_AddedToQueue = 2,
        
        TaskRunResult_PriorityAborted = 3,
        
        TaskRunResult_WorkstationLocked = 4,
        
        TaskRunResult_WorkstationLoggedOff = 5,
        
        TaskRunResult_CantUnlock = 6,
        
        TaskRunResult_CantLogOn = 7,
        
        TaskRunResult_NoAMEM = 8,
        
        TaskRunResult_CannotVerifyProcessID = 9,
    }
    
    /// <summary>
    /// Comm Bridge HTTP Service Contract
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute()]
    public interface ICommunicationBridgeHTTPServiceContract
    {
        
        /// <summary>
        /// Takes nothing and returns nothing. Because the operation is request-reply, the caller
        /// still blocks until the service returns or faults.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void InitConnection();
        
        [System.ServiceModel.OperationContractAttribute()]
        void WorkflowsModified(System.Collections.Generic.List<BelveNex.Constructs.v11.WorkFlowConstruct> theWorkflows);

        [System.ServiceModel.OperationContractAttribute()]
        void ExecutionServerPropertiesModified(BelveNex.Constructs.v11.ExecutionServerPropertiesConstruct theExecutionServerProperties, BelveNex.Constructs.v11.ServerPropertiesConstruct theServerProperties);
        
        [System.ServiceModel.OperationContractAttribute()]
        void AgentPropertiesModified(BelveNex.Constructs.v11.AgentPropertiesConstruct theAgentProperties);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<BelveNex.Constructs.v11.ConnectionInformation> GetConnectedAgentInfoListRequested();
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<BelveNex.Constructs.v11.TriggerConstruct> GetTriggersAssignedToAgentRequested(string AgentID);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<BelveNex.Constructs.v11.InstanceConstruct> GetInstancesRunningOnAgentRequested(string AgentID);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool RetrieveExecutionServerStatusRequested();
        
        [System.ServiceModel.OperationContractAttribute()]
        BelveNex.Constructs.v11.ExecutionServerPropertiesConstruct GetExecutionServerPropertiesRequested();
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo> RunningWorkflowInstancesRequested();
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo> RunningTaskInstancesRequested();
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo> RunningProcessInstancesRequested();
        
        [System.ServiceModel.OperationContractAttribute()]
        void SetSystemTriggersForAllWorkFlowsRequested();
        
        [System.ServiceModel.OperationContractAttribute()]
        void SendAgentsTriggerAssignmentsRequested();
        
        [System.ServiceModel.OperationContractAttribute()]
        BelveNex.Messages.WCF.RenameConstructResponseMessage RenameAgentRequested(BelveNex.Constructs.v11.AgentConstruct theAgent, string CurrentUserID, string SenderConnectionID);
        
        [System.ServiceModel.OperationContractAttribute()]
        void UpgradeAgentRequested(string AgentID, BelveNex.Constructs.v11.UserConstruct theUser);
        
        /// <summary>
        /// The null default lets C# callers of this interface omit Variables, so implementations
        /// receive null rather than an empty dictionary and must cope with that.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        List<string> StartWorkflowFromGUIRequested(BelveNex.Constructs.v11.WorkFlowConstruct WorkFlow, Dictionary<string, List<BelveNex.Constructs.v11.WorkflowBreakpoint>> Breakpoints, List<string> StartingItemIDs, string ReportingConnectionID, bool ResumeFromFailure, string TransactionID, BelveNex.Constructs.v11.UserConstruct User, Dictionary<string, string> Variables = null);
        
        [System.ServiceModel.OperationContractAttribute()]
        void StopAllWorkflowInstancesRequested();
        
        [System.ServiceModel.OperationContractAttribute()]
        void StopWorkflowInstanceRequested(string WorkflowInstanceID);
        
        [System.ServiceModel.OperationContractAttribute()]
        void StopWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID);
        
        [System.ServiceModel.OperationContractAttribute()]
        void StopTaskInstanceRequested(string TaskInstanceID);
        
        [System.ServiceModel.OperationContractAttribute()]
        void PauseWorkflowInstanceRequested(string WorkflowInstanceID);
        
        [System.ServiceModel.OperationContractAttribute()]
        void PauseWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID);
        
        [System.ServiceModel.OperationContractAttribute()]
        void ResumeWorkflowInstanceRequested(string WorkflowInstanceID);
        
        [System.ServiceModel.OperationContractAttribute()]
        void ResumeWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID);
        
        [System.ServiceModel.OperationContractAttribute()]
        void ResumeFailedWorkflowRequested(string WorkflowID);
        
        [System.ServiceModel.OperationContractAttribute()]
        void StepWorkflowItemRequested(string WorkflowInstanceID, string WorkflowItemID);
        
        [System.ServiceModel.OperationContractAttribute()]
        void AddWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, BelveNex.Constructs.v11.BreakpointType Type);
        
        [System.ServiceModel.OperationContractAttribute()]
        void RemoveWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID);
        
        /// <summary>
        /// The two bool flags are results passed by ref. WCF sends ref parameters in both
        /// directions, so the caller's initial values reach the service and the service's final
        /// values come back in the reply.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void QueryDoTablesExist(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString, ref bool CouldConnectToDatastore, ref bool DoTablesExist);
        
        [System.ServiceModel.OperationContractAttribute()]
        void MigrateFromPreviousToCurrentDataStoreRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString, BelveNex.Constructs.v11.DataStoreType PreviousDataStoreType, string PreviousConnectionString);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool TestDataStoreConnectionRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString);
        
        [System.ServiceModel.OperationContractAttribute()]
        void CreateDatabaseTablesRequested(BelveNex.Constructs.v11.DataStoreType CurrentDataStoreType, string CurrentConnectionString);
        
        [System.ServiceModel.OperationContractAttribute()]
        BelveNex.Constructs.v11.ExecutionServerMetrics GetExecutionServerMetricsRequested();
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<BelveNex.Constructs.v11.AgentMetrics> GetAllAgentMetricsRequested();
        
        /// <summary>
        /// The three licensing operations wrap their input and output in request and response
        /// message types, unlike the other operations, which take plain parameters.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        BelveNex.Messages.WCF.ApplyLicenseKeyResponseMessage ApplyLicenseKeyRequested(BelveNex.Messages.WCF.ApplyLicenseKeyRequestMessage Request);
        
        [System.ServiceModel.OperationContractAttribute()]
        BelveNex.Messages.WCF.GetLicenseKeyInfoResponseMessage GetLicenseKeyInfoRequested(BelveNex.Messages.WCF.GetLicenseKeyInfoRequestMessage Request);
        
        [System.ServiceModel.OperationContractAttribute()]
        BelveNex.Messages.WCF.GetTrialLicenseKeyResponseMessage GetTrialLicenseKeyRequested(BelveNex.Messages.WCF.GetTrialLicenseKeyRequestMessage Request);
    }
}
