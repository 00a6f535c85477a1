/*
 * Three automation states; InUnknownStatus is 0, so an unset field reads as unknown.
 */
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public enum Automation
    {
        [EnumMember] InUnknownStatus,
        [EnumMember] Queued,
        [EnumMember] TriggerConditionMet
    }
}
