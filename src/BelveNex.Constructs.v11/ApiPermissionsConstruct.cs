/*
 * One user group's API permissions, with its constructor setting Type to ApiPermission. The nine
 * list flags match ApiPermissionType and all start false, so a new record grants none.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class ApiPermissionsConstruct : AutomationConstruct
    {
        #region Properties

        /// <summary>
        /// The group these flags belong to; the data manager's GetApiPermissionsForGroup looks
        /// records up by this ID.
        /// </summary>
        [DataMember] public string GroupID { get; set; } = string.Empty;
        [DataMember] public bool AgentGroupsListPermission { get; set; }
        [DataMember] public bool AgentsListPermission { get; set; }
        [DataMember] public bool FoldersListPermission { get; set; }
        [DataMember] public bool ProcessesListPermission { get; set; }
        [DataMember] public bool TasksListPermission { get; set; }
        [DataMember] public bool TriggersListPermission { get; set; }
        [DataMember] public bool UserGroupsListPermission { get; set; }
        [DataMember] public bool UsersListPermission { get; set; }
        [DataMember] public bool WorkflowsListPermission { get; set; }

        #endregion

        public ApiPermissionsConstruct()
        {
            Type = ConstructType.ApiPermission;
        }
    }
}
