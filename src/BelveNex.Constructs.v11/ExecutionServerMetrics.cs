/*
 * Carries four counts of running or paused instances on an execution server, as a plain
 * serializable record that derives from no construct and has no Type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class ExecutionServerMetrics
    {
        #region Properties

        [DataMember] public int RunningWorkflowInstances { get; set; }
        [DataMember] public int RunningTaskInstances { get; set; }
        [DataMember] public int RunningProcessInstances { get; set; }
        [DataMember] public int PausedItemInstances { get; set; }

        #endregion
    }
}
