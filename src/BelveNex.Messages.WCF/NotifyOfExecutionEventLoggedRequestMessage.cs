/*
 * A data contract message that carries one RunningWorkflowItemInstanceInfo; only members marked
 * DataMember are serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BelveNex.Constructs.v11;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public class NotifyOfExecutionEventLoggedRequestMessage : MessageBase
    {
        #region Properties

        [DataMember] public RunningWorkflowItemInstanceInfo Info { get; set; }

        #endregion
    }
}
