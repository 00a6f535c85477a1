/*
 * Collects the settings of one item within a workflow: a long set of switches named after agent,
 * subset agent, task and trigger states, retry counts and delays, error thresholds, distribution,
 * a condition and timeout. Several settings come in groups that each pair an InheritancePath
 * string with a Specified flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class WorkflowItemPropertiesConstruct : AutomationConstruct
    {
        #region Properties

        /// <summary>
        /// The switches fall into name groups: eight Agent flags, five SubsetAgent flags, seven
        /// Task flags and six Trigger flags, beside FailWorkflow, ErrorOnUnhandledFailure,
        /// TimeoutEnabled and the Specified flags; every one starts false.
        /// </summary>
        [DataMember] public bool AgentDisabled { get; set; }
        [DataMember] public bool AgentExcluded { get; set; }
        [DataMember] public bool AgentGroupDisabled { get; set; }
        [DataMember] public bool AgentGroupEmpty { get; set; }
        [DataMember] public bool AgentGroupSubsetErrors { get; set; }
        [DataMember] public bool AgentIncompatible { get; set; }
        [DataMember] public bool AgentStaging { get; set; }
        [DataMember] public bool AgentUnavailable { get; set; }
        /// <summary>
        /// BeforeRetryCount, BeforeRetryDelay, ErrorsCount, ErrorsPercentage, Timeout and
        /// TimeoutUnit are plain ints starting at 0; no range is checked, so ErrorsPercentage also
        /// takes values outside 0 to 100.
        /// </summary>
        [DataMember] public int BeforeRetryCount { get; set; }
        [DataMember] public int BeforeRetryDelay { get; set; }
        [DataMember] public string ConditionID { get; set; } = string.Empty;
        /// <summary>
        /// Four groups use the InheritancePath and Specified pair: distribution, error causes,
        /// on-error and timeout. The path and the flag are set independently.
        /// </summary>
        [DataMember] public string DistributionPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool DistributionPropertiesSpecified { get; set; }
        /// <summary>
        /// DistributionType, OnBeforeErrorAction and OnErrorAction are free strings rather than
        /// enums, so no value is rejected here.
        /// </summary>
        [DataMember] public string DistributionType { get; set; } = string.Empty;
        [DataMember] public string ErrorCausesPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool ErrorCausesPropertiesSpecified { get; set; }
        [DataMember] public bool ErrorOnUnhandledFailure { get; set; }
        [DataMember] public int ErrorsCount { get; set; }
        [DataMember] public int ErrorsPercentage { get; set; }
        [DataMember] public bool FailWorkflow { get; set; }
        [DataMember] public string LastRoundRobinAgentID { get; set; } = string.Empty;
        [DataMember] public string OnBeforeErrorAction { get; set; } = string.Empty;
        [DataMember] public string OnErrorAction { get; set; } = string.Empty;
        [DataMember] public string OnErrorPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool OnErrorPropertiesSpecified { get; set; }
        [DataMember] public bool SubsetAgentDisabled { get; set; }
        [DataMember] public bool SubsetAgentExcluded { get; set; }
        [DataMember] public bool SubsetAgentIncompatible { get; set; }
        [DataMember] public bool SubsetAgentStaging { get; set; }
        [DataMember] public bool SubsetAgentUnavailable { get; set; }
        [DataMember] public bool TaskAborted { get; set; }
        [DataMember] public bool TaskDisabled { get; set; }
        [DataMember] public bool TaskExcluded { get; set; }
        [DataMember] public bool TaskRuntimeFailure { get; set; }
        [DataMember] public bool TaskStopped { get; set; }
        [DataMember] public bool TaskTimedOut { get; set; }
        [DataMember] public bool TaskUnbuilt { get; set; }
        /// <summary>
        /// Timeout is a bare number whose unit is held separately in TimeoutUnit, so the same
        /// Timeout means a different duration for each TimeoutUnit value.
        /// </summary>
        [DataMember] public int Timeout { get; set; }
        [DataMember] public bool TimeoutEnabled { get; set; }
        [DataMember] public string TimeoutPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool TimeoutPropertiesSpecified { get; set; }
        [DataMember] public int TimeoutUnit { get; set; }
        [DataMember] public bool TriggerDisabled { get; set; }
        [DataMember] public bool TriggerEvaluationFailure { get; set; }
        [DataMember] public bool TriggerExcluded { get; set; }
        [DataMember] public bool TriggerStopped { get; set; }
        [DataMember] public bool TriggerTimedOut { get; set; }
        [DataMember] public bool TriggerUnbuilt { get; set; }

        #endregion

        public WorkflowItemPropertiesConstruct()
        {
            Type = ConstructType.WorkflowItemProperties;
        }
    }
}
