/*
 * The two roles BPAService can give a remote communication bridge.
 */
namespace BelveNex.BPAServer.DataManager.v11
{
    public enum ServerType
    {
        managementServer,
        executionServer
    }
}
