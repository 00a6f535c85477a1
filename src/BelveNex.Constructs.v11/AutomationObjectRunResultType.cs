/*
 * Fourteen run outcomes, with Unknown as 0 and the default. Values follow declaration order, so
 * inserting a member renumbers every member after it.
 */
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public enum AutomationObjectRunResultType
    {
        [EnumMember] Unknown,
        [EnumMember] Passed,
        [EnumMember] Failed,
        [EnumMember] Error,
        [EnumMember] Stopped,
        [EnumMember] TimedOut,
        [EnumMember] DependencyFailed,
        [EnumMember] NotStopped,
        [EnumMember] ResumedFromFailure,
        [EnumMember] Trapped,
        [EnumMember] PassedHadException,
        [EnumMember] Paused,
        [EnumMember] PassedWithByPassedException,
        [EnumMember] NotConnected
    }
}
