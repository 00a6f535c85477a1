using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using BelveNex.Constructs.v11;

namespace BelveNex.BPAServer
{
    /// <summary>
    /// Which servers this process runs: both, joined in the process, or one of them over the WCF bridge.
    /// </summary>
    [DataContract(Namespace = "")]
    public enum ServerMode
    {
        [EnumMember] Both,
        [EnumMember] ExecutionServer,
        [EnumMember] ManagementServer
    }

    /// <summary>
    /// The settings file at InfoManagerConstants.SERVER_CONFIG_PATH: the data store, and which servers run
    /// (the execution server hosts the bridge on Port; the management server alone connects to Host and Port).
    /// </summary>
    [DataContract(Name = "BPAServerSettings", Namespace = "")]
    public class BPAServerSettings
    {
        #region Properties

        [DataMember] public string ConnectionString { get; set; }
        [DataMember] public DataStoreType DataStore { get; set; }
        [DataMember] public string Host { get; set; }
        [DataMember] public int Port { get; set; }
        [DataMember] public ServerMode Servers { get; set; }

        #endregion

        #region Methods

        public static BPAServerSettings Load(string Path)
        {
            using (XmlReader theReader = XmlReader.Create(Path))
                return (BPAServerSettings)new DataContractSerializer(typeof(BPAServerSettings)).ReadObject(theReader);
        }

        #endregion
    }
}
