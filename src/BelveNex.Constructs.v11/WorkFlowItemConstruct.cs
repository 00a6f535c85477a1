/*
 * Places one construct in a workflow by the item's own ID, the construct's ID and type, and an
 * agent ID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    [KnownType(typeof(WorkFlowTriggerConstruct))]
    public class WorkFlowItemConstruct
    {
        #region Properties

        [DataMember] public string ID { get; set; } = string.Empty;
        [DataMember] public string ConstructID { get; set; } = string.Empty;
        [DataMember] public ConstructType ConstructType { get; set; }
        [DataMember] public string AgentID { get; set; } = string.Empty;

        #endregion
    }
}
