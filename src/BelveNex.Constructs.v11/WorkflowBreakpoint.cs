/*
 * Marks a breakpoint of a given BreakpointType on one workflow item, identified by WorkflowItemID;
 * it derives from no construct.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class WorkflowBreakpoint
    {
        #region Properties

        [DataMember] public string WorkflowItemID { get; set; } = string.Empty;
        [DataMember] public BreakpointType Type { get; set; }

        #endregion
    }
}
