namespace BelveNex.BPAServer.Communications;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public interface ICommunicationBridgeTCPServiceContractCallback
{
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommunicationBridgeTCPServiceContract/SendGeneralEventLoggedMe" +
        "ssageRequested", IsOneWay=true)]
    void SendGeneralEventLoggedMessageRequested(BelveNex.Constructs.v11.GeneralEventConstruct GeneralEvent, BelveNex.Messages.WCF.EventTypes theEventType, string ConnectionID);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeTCPServiceContract/SendGeneralEventLoggedMe" +
        "ssageRequested", IsOneWay=true)]
    System.IAsyncResult BeginSendGeneralEventLoggedMessageRequested(BelveNex.Constructs.v11.GeneralEventConstruct GeneralEvent, BelveNex.Messages.WCF.EventTypes theEventType, string ConnectionID, System.AsyncCallback callback, object asyncState);
    
    void EndSendGeneralEventLoggedMessageRequested(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommunicationBridgeTCPServiceContract/SendExecutionEventLogge" +
        "dMessageRequested", IsOneWay=true)]
    void SendExecutionEventLoggedMessageRequested(BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeTCPServiceContract/SendExecutionEventLogge" +
        "dMessageRequested", IsOneWay=true)]
    System.IAsyncResult BeginSendExecutionEventLoggedMessageRequested(BelveNex.Constructs.v11.RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID, System.AsyncCallback callback, object asyncState);
    
    void EndSendExecutionEventLoggedMessageRequested(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommunicationBridgeTCPServiceContract/SendMessageToAllClients" +
        "OfTypeRequested", IsOneWay=true)]
    void SendMessageToAllClientsOfTypeRequested(BelveNex.Messages.WCF.QueryMessageQueueResponseMessage Message, BelveNex.Constructs.v11.ClientType AgentType);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeTCPServiceContract/SendMessageToAllClients" +
        "OfTypeRequested", IsOneWay=true)]
    System.IAsyncResult BeginSendMessageToAllClientsOfTypeRequested(BelveNex.Messages.WCF.QueryMessageQueueResponseMessage Message, BelveNex.Constructs.v11.ClientType AgentType, System.AsyncCallback callback, object asyncState);
    
    void EndSendMessageToAllClientsOfTypeRequested(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommunicationBridgeTCPServiceContract/SendMessageToSpecific" +
        "ClientRequested", IsOneWay=true)]
    void SendMessageToSpecificClientRequested(BelveNex.Messages.WCF.QueryMessageQueueResponseMessage Message, string SessionID);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICommunicationBridgeTCPServiceContract/SendMessageToSpecific" +
        "ClientRequested", IsOneWay=true)]
    System.IAsyncResult BeginSendMessageToSpecificClientRequested(BelveNex.Messages.WCF.QueryMessageQueueResponseMessage Message, string SessionID, System.AsyncCallback callback, object asyncState);
    
    void EndSendMessageToSpecificClientRequested(System.IAsyncResult result);
}
