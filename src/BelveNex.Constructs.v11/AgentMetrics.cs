/*
 * Count of running item instances for one agent, named by ID and name, both empty strings rather
 * than null when new.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class AgentMetrics
    {
        #region Properties

        [DataMember] public string AgentID { get; set; } = string.Empty;
        [DataMember] public string AgentName { get; set; } = string.Empty;
        [DataMember] public int RunningItemInstances { get; set; }

        #endregion
    }
}
