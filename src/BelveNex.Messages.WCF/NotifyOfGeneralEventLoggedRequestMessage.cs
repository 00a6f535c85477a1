/*
 * A data contract message that carries one GeneralEventConstruct; only members marked DataMember
 * are serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BelveNex.Constructs.v11;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public class NotifyOfGeneralEventLoggedRequestMessage : MessageBase
    {
        #region Properties

        [DataMember] public GeneralEventConstruct GeneralEvent { get; set; }

        #endregion
    }
}
