/*
 * Collects a workflow's settings: concurrency, default agent, disabling on failure, error
 * notification, an instance limit, priority, resuming and retrying on failure, timeout and a
 * failure action. Several settings come in groups that each pair an InheritancePath string with a
 * Specified flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class WorkflowPropertiesConstruct : AutomationConstruct
    {
        #region Properties

        [DataMember] public string ConcurrencyType { get; set; } = string.Empty;
        [DataMember] public string DefaultAgentID { get; set; } = string.Empty;
        /// <summary>
        /// Four groups use the pair: default agent, error notification, priority and timeout; path
        /// and flag are set independently.
        /// </summary>
        [DataMember] public string DefaultAgentPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool DefaultAgentPropertiesSpecified { get; set; }
        [DataMember] public bool DisableOnFailure { get; set; }
        [DataMember] public string ErrorNotificationPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool ErrorNotificationPropertiesSpecified { get; set; }
        [DataMember] public string ErrorNotifyEmailFromAddress { get; set; } = string.Empty;
        [DataMember] public string ErrorNotifyEmailToAddress { get; set; } = string.Empty;
        [DataMember] public string ErrorRunTaskName { get; set; } = string.Empty;
        [DataMember] public int MaxWorkflowInstances { get; set; }
        [DataMember] public string PriorityAction { get; set; } = string.Empty;
        [DataMember] public string PriorityPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool PriorityPropertiesSpecified { get; set; }
        [DataMember] public int PriorityWaitTimeOut { get; set; }
        [DataMember] public bool ResumeFromFailure { get; set; }
        /// <summary>
        /// RetryCount and RetryDelay sit beside the RetryOnFailure switch but are separate ints
        /// starting at 0; no code here makes them depend on it.
        /// </summary>
        [DataMember] public int RetryCount { get; set; }
        [DataMember] public int RetryDelay { get; set; }
        [DataMember] public bool RetryOnFailure { get; set; }
        /// <summary>
        /// As for workflow items, Timeout is a bare number read together with TimeoutUnit, and both
        /// start at 0.
        /// </summary>
        [DataMember] public int Timeout { get; set; }
        [DataMember] public bool TimeoutEnabled { get; set; }
        [DataMember] public string TimeoutPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool TimeoutPropertiesSpecified { get; set; }
        [DataMember] public int TimeoutUnit { get; set; }
        [DataMember] public string WorkflowFailureAction { get; set; } = string.Empty;

        #endregion

        public WorkflowPropertiesConstruct()
        {
            Type = ConstructType.WorkflowProperties;
        }
    }
}
