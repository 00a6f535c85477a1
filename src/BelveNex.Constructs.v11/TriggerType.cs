/*
 * Lists 13 trigger kinds numbered 0 to 12; the underscores are part of the names, so ToString and
 * serialization give Time_and_Date exactly as written.
 */
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public enum TriggerType
    {
        [EnumMember] Time_and_Date,
        [EnumMember] File_System,
        [EnumMember] Event_Log,
        [EnumMember] Process,
        [EnumMember] Service,
        [EnumMember] Performance,
        [EnumMember] Idle,
        [EnumMember] Email,
        [EnumMember] Database,
        [EnumMember] SNMP,
        [EnumMember] WMI,
        [EnumMember] Window,
        [EnumMember] Workflow
    }
}
