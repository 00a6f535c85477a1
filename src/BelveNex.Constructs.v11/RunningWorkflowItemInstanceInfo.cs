/*
 * Describes one workflow item while it runs: the workflow and item instance, the construct and
 * agent behind it, the transaction and user, its current status, notes and start time. Clone gives
 * a caller a separate copy taken at one moment.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class RunningWorkflowItemInstanceInfo
    {
        #region Properties

        [DataMember] public string WorkflowID { get; set; } = string.Empty;
        [DataMember] public string WorkflowName { get; set; } = string.Empty;
        [DataMember] public string WorkflowInstanceID { get; set; } = string.Empty;
        [DataMember] public string WorkflowItemID { get; set; } = string.Empty;
        [DataMember] public string WorkflowItemInstanceID { get; set; } = string.Empty;
        [DataMember] public string ConstructID { get; set; } = string.Empty;
        [DataMember] public string ConstructName { get; set; } = string.Empty;
        [DataMember] public ConstructType ConstructType { get; set; }
        [DataMember] public string AgentID { get; set; } = string.Empty;
        [DataMember] public string AgentName { get; set; } = string.Empty;
        [DataMember] public string TransactionID { get; set; } = string.Empty;
        [DataMember] public string UserID { get; set; } = string.Empty;
        [DataMember] public string UserName { get; set; } = string.Empty;
        /// <summary>
        /// A new object reports Unknown, the first member with value 0, until Status is set.
        /// </summary>
        [DataMember] public WorkFlowItemExecutionStatus Status { get; set; }
        [DataMember] public string Notes { get; set; } = string.Empty;
        [DataMember] public DateTime StartDateTime { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The info as it stands now, for an event that must not change with the instance afterwards.
        /// </summary>
        public RunningWorkflowItemInstanceInfo Clone()
        {
            // MemberwiseClone copies each property value into a new object, so setting a property
            // on either object afterwards leaves the other as it was.
            return (RunningWorkflowItemInstanceInfo)MemberwiseClone();
        }

        #endregion
    }
}
