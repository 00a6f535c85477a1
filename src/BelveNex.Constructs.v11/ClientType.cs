/*
 * Nine client kinds. ManagementServer stores one per connection and sends type-wide messages only
 * to connections of the matching kind.
 */
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public enum ClientType
    {
        [EnumMember] ManagementConsole,
        [EnumMember] WebManagementConsole,
        [EnumMember] WorkflowDesigner,
        [EnumMember] TaskAgent,
        [EnumMember] ProcessAgent,
        [EnumMember] Skybot,
        [EnumMember] ScheduleEnterprise,
        [EnumMember] InterMapper,
        [EnumMember] AMExecute
    }
}
