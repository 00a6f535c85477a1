/*
 * Has no members of its own; it only marks the construct as a task through Type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class TaskConstruct : AutomationConstruct
    {
        public TaskConstruct()
        {
            Type = ConstructType.Task;
        }
    }
}
