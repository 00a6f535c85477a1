/*
 * Breakpoint modes: none (the default), before, or once.
 */
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public enum BreakpointType
    {
        [EnumMember] None,
        [EnumMember] Before,
        [EnumMember] Once
    }
}
