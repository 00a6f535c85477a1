/*
 * The nine list permissions, one per ...ListPermission flag of ApiPermissionsConstruct.
 */
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public enum ApiPermissionType
    {
        [EnumMember] AgentGroupsList,
        [EnumMember] AgentsList,
        [EnumMember] FoldersList,
        [EnumMember] ProcessesList,
        [EnumMember] TasksList,
        [EnumMember] TriggersList,
        [EnumMember] UserGroupsList,
        [EnumMember] UsersList,
        [EnumMember] WorkflowsList
    }
}
