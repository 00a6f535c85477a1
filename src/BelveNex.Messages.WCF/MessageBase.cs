/*
 * Base for these messages, giving each a MessageID and ConnectionID that start empty; being a data
 * contract itself, its members are serialized with every derived message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public class MessageBase
    {
        #region Properties

        [DataMember] public string MessageID { get; set; } = string.Empty;
        [DataMember] public string ConnectionID { get; set; } = string.Empty;

        #endregion
    }
}
