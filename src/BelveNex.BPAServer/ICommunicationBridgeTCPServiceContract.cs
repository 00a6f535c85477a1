namespace BelveNex.BPAServer
{
    using System.ServiceModel;

    /// <summary>
    /// Comm Bridge TCP Service Contract: the HTTP contract over net.tcp, with callbacks to the Management Server
    /// </summary>
    [ServiceContract(CallbackContract = typeof(ICommunicationBridgeTCPCallbackContract))]
    public interface ICommunicationBridgeTCPServiceContract : ICommunicationBridgeHTTPServiceContract
    {
    }
}
