/*
 * Lists the outbound notifications grouped under execution server communications: relaying logged
 * general and execution events, sending a message to every client of a type or to one session, and
 * announcing license changes. Unlike the TCP callback contract, its broadcast methods accept any
 * MessageBase, and its license notice carries no session ID.
 */
namespace BelveNex.BPAServer
{
    using BelveNex.Constructs.v11;
    using BelveNex.Messages.WCF;
    using System.ServiceModel;

    public interface IManagementServer
    {
        #region -> Execution Server Communications <-

        #region -> General Event Messages <-

        void SendGeneralEventLoggedMessageRequested(GeneralEventConstruct GeneralEvent, EventTypes theEventType, string ConnectionID);

        #endregion


        #region -> Execution Event Messages <-

        void SendExecutionEventLoggedMessageRequested(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID);

        #endregion


        #region
        void SendMessageToAllClientsOfTypeRequested(MessageBase Message, ClientType AgentType);

        void SendMessageToSpecificClientRequested(MessageBase Message, string SessionID);
        #endregion


        #region -> Licensing Messages <-
        void NotifyOfLicenseChangedRequested(NotifyOfLicenseChangedRequestMessage Request);

        #endregion

        #endregion


    }
}
