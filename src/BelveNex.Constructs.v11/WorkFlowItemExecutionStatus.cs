/*
 * Lists 17 states a workflow item can report, numbered from Unknown = 0 to NotConnected = 16.
 * Unknown is the default, so a status never set reads as Unknown.
 */
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public enum WorkFlowItemExecutionStatus
    {
        [EnumMember] Unknown,
        [EnumMember] Queued,
        [EnumMember] Running,
        [EnumMember] Paused,
        [EnumMember] Stopped,
        [EnumMember] Error,
        [EnumMember] Passed,
        [EnumMember] PassedWithinTimeout,
        [EnumMember] Failed,
        [EnumMember] TimedOut,
        [EnumMember] DependencyFailed,
        [EnumMember] NotStopped,
        [EnumMember] ResumedFromFailure,
        [EnumMember] Trapped,
        [EnumMember] PassedHadException,
        [EnumMember] PassedWithByPassedException,
        [EnumMember] NotConnected
    }
}
