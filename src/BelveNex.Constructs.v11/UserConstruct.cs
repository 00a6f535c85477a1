/*
 * Holds a user's password and the IDs of four folders, one each for workflows, tasks, processes
 * and conditions, typed as User.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class UserConstruct : AutomationConstruct
    {
        #region Properties

        /// <summary>
        /// All five strings start empty; Password is an ordinary string DataMember and is
        /// serialized like the others.
        /// </summary>
        [DataMember] public string Password { get; set; } = string.Empty;
        [DataMember] public string WorkflowFolderID { get; set; } = string.Empty;
        [DataMember] public string TaskFolderID { get; set; } = string.Empty;
        [DataMember] public string ProcessFolderID { get; set; } = string.Empty;
        [DataMember] public string ConditionFolderID { get; set; } = string.Empty;

        #endregion

        public UserConstruct()
        {
            Type = ConstructType.User;
        }
    }
}
