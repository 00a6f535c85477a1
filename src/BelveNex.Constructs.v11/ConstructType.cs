/*
 * Record kinds: each construct's constructor sets its own kind, and data manager calls address
 * records by it. Unknown is 0, the default.
 */
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public enum ConstructType
    {
        [EnumMember] Unknown,
        [EnumMember] Folder,
        [EnumMember] Workflow,
        /// <summary>
        /// An alias with Workflow's value and no EnumMember, so it adds no contract value and Task
        /// still directly follows Workflow: Unknown 0, Folder 1, Workflow and WorkFlow 2, Task 3.
        /// </summary>
        WorkFlow = Workflow,
        [EnumMember] Task,
        [EnumMember] Process,
        [EnumMember] Trigger,
        [EnumMember] User,
        [EnumMember] UserGroup,
        [EnumMember] Agent,
        [EnumMember] AgentGroup,
        [EnumMember] TaskProperties,
        [EnumMember] WorkflowProperties,
        [EnumMember] WorkflowItemProperties,
        [EnumMember] AgentProperties,
        [EnumMember] ServerProperties,
        [EnumMember] ExecutionServerProperties,
        [EnumMember] ItemPermission,
        [EnumMember] SystemPermission,
        [EnumMember] ApiPermission,
        [EnumMember] ExclusionPeriod,
        [EnumMember] SnapshotInfo,
        [EnumMember] Credential,
        [EnumMember] VaultConnection,
        [EnumMember] GeneralEvent,
        [EnumMember] ExecutionEvent,
        [EnumMember] Instance
    }
}
