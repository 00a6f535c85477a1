/*
 * Lightweight record naming a construct only by ID, Name, ParentID and Type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class AutomationObjectInfoConstruct : ObjectConstruct
    {
        public AutomationObjectInfoConstruct()
        {
        }

        /// <summary>
        /// Copies only those four members, leaving out Enabled, CompletionState, LockedBy and any
        /// subtype data. A null Construct throws NullReferenceException.
        /// </summary>
        public AutomationObjectInfoConstruct(AutomationConstruct Construct)
        {
            ID = Construct.ID;
            Name = Construct.Name;
            ParentID = Construct.ParentID;
            Type = Construct.Type;
        }
    }
}
