/*
 * Three event severities; Information is 0, the default.
 */
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public enum EventStatusType
    {
        [EnumMember] Information,
        [EnumMember] Warning,
        [EnumMember] Error
    }
}
