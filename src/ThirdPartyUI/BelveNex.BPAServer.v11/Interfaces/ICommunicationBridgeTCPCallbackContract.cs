using System.Diagnostics.Contracts;
namespace BelveNex.BPAServer
{
    using System.ServiceModel;
    using BelveNex.Constructs.v11;
    using BelveNex.Messages.WCF;

    /// <summary>
    /// Comm Bridge TCP Callback Contract
    /// </summary>
    public interface ICommunicationBridgeTCPCallbackContract
    {
        [OperationContract]
        void SendGeneralEventLoggedMessageRequested(GeneralEventConstruct GeneralEvent, EventTypes theEventType, string ConnectionID);

        [OperationContract]
        void SendExecutionEventLoggedMessageRequested(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID);

        [OperationContract]
        void SendMessageToAllClientsOfTypeRequested(QueryMessageQueueResponseMessage Message, ClientType AgentType);

        [OperationContract]
        void SendMessageToSpecificClientRequested(QueryMessageQueueResponseMessage Message, string SessionID);

        [OperationContract]
        void NotifyOfLicenseChangedRequested(NotifyOfLicenseChangedRequestMessage Request, string SessionID);
    }
}
