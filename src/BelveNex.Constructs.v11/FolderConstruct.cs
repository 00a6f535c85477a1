/*
 * Adds no members of its own; it only marks the construct as a folder by setting Type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class FolderConstruct : AutomationConstruct
    {
        public FolderConstruct()
        {
            Type = ConstructType.Folder;
        }
    }
}
