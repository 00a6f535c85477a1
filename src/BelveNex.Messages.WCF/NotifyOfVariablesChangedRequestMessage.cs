/*
 * A data contract message that adds no members to MessageBase.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public class NotifyOfVariablesChangedRequestMessage : MessageBase
    {
    }
}
