/*
 * Declares the one-way operations the server pushes to connected TCP clients: general event log
 * entries, execution events, queued messages addressed by client type or by session ID, and
 * license change notices. Being one-way, each returns void, and the sender does not wait for the
 * client to handle it.
 */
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
        [OperationContract(IsOneWay = true)]
        void SendGeneralEventLoggedMessageRequested(GeneralEventConstruct GeneralEvent, EventTypes theEventType, string ConnectionID);

        [OperationContract(IsOneWay = true)]
        void SendExecutionEventLoggedMessageRequested(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID);

        [OperationContract(IsOneWay = true)]
        void SendMessageToAllClientsOfTypeRequested(QueryMessageQueueResponseMessage Message, ClientType AgentType);

        [OperationContract(IsOneWay = true)]
        void SendMessageToSpecificClientRequested(QueryMessageQueueResponseMessage Message, string SessionID);

        /// <summary>
        /// Carries a SessionID, which IManagementServer's NotifyOfLicenseChangedRequested lacks.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void NotifyOfLicenseChangedRequested(NotifyOfLicenseChangedRequestMessage Request, string SessionID);
    }
}
