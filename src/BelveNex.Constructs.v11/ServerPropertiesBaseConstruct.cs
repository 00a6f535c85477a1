/*
 * Holds the data store kind and connection string of a server, typed as ServerProperties;
 * ServerPropertiesConstruct gets that same Type because its implicit constructor runs this one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class ServerPropertiesBaseConstruct : AutomationConstruct
    {
        #region Properties

        [DataMember] public DataStoreType DataStore { get; set; }
        [DataMember] public string ConnectionString { get; set; } = string.Empty;

        #endregion

        public ServerPropertiesBaseConstruct()
        {
            Type = ConstructType.ServerProperties;
        }
    }
}
