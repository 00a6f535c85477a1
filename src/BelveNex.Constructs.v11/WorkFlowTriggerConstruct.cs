/*
 * A workflow item that also records its TriggerType, and can stand in a list typed as
 * WorkFlowItemConstruct.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class WorkFlowTriggerConstruct : WorkFlowItemConstruct
    {
        #region Properties

        [DataMember] public TriggerType TriggerType { get; set; }

        #endregion
    }
}
