/*
 * Lists the IDs of a group's users, typed as UserGroup; the list starts empty and nothing here
 * stops an ID being added twice.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class UserGroupConstruct : AutomationConstruct
    {
        #region Properties

        [DataMember] public List<string> UserIDs { get; set; } = new();

        #endregion

        public UserGroupConstruct()
        {
            Type = ConstructType.UserGroup;
        }
    }
}
