/*
 * Names three event kinds: GeneralEvent = 0, AuditEvent = 1 and ExecutionEvent = 2.
 */
using System.Runtime.Serialization;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public enum EventTypes
    {
        [EnumMember] GeneralEvent,
        [EnumMember] AuditEvent,
        [EnumMember] ExecutionEvent
    }
}
