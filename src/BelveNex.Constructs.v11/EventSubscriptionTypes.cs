/*
 * Subscription levels that ManagementServer.ModifySubscription passes on for one event type.
 */
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public enum EventSubscriptionTypes
    {
        [EnumMember] None,
        [EnumMember] Mine,
        [EnumMember] All
    }
}
