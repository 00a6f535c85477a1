/*
 * Collects the settings of a task: stopping, concurrency, error notification, execution,
 * isolation, logon, priority, failure handling, speed and an instance limit. Several settings come
 * in groups that each pair an InheritancePath string with a Specified flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class TaskPropertiesConstruct : AutomationConstruct
    {
        #region Properties

        [DataMember] public bool CanStopTask { get; set; }
        /// <summary>
        /// ConcurrencyType, PriorityAction, TaskFailureAction and the On* strings are free text
        /// rather than enums, so any value passes through unchecked.
        /// </summary>
        [DataMember] public string ConcurrencyType { get; set; } = string.Empty;
        /// <summary>
        /// Five groups use the InheritancePath and Specified pair: error notification, execution,
        /// isolation, logon and priority. Nothing here reads either value, and a group with
        /// Specified false and an empty path looks the same as one never set.
        /// </summary>
        [DataMember] public string ErrorNotificationPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool ErrorNotificationPropertiesSpecified { get; set; }
        [DataMember] public string ErrorNotifyEmailFromAddress { get; set; } = string.Empty;
        [DataMember] public string ErrorNotifyEmailToAddress { get; set; } = string.Empty;
        [DataMember] public string ErrorRunTaskName { get; set; } = string.Empty;
        [DataMember] public string ExecutionPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool ExecutionPropertiesSpecified { get; set; }
        [DataMember] public string IsolationOverride { get; set; } = string.Empty;
        [DataMember] public string IsolationPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool IsolationPropertiesSpecified { get; set; }
        [DataMember] public string LogonDomain { get; set; } = string.Empty;
        /// <summary>
        /// LogonPassword is an ordinary string DataMember, so it is serialized together with the
        /// rest of the object.
        /// </summary>
        [DataMember] public string LogonPassword { get; set; } = string.Empty;
        [DataMember] public string LogonPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool LogonPropertiesSpecified { get; set; }
        [DataMember] public string LogonUsername { get; set; } = string.Empty;
        /// <summary>
        /// MaxTaskInstances, PriorityWaitTimeOut and TaskExecutionSpeed are plain ints that start
        /// at 0; no range is checked here.
        /// </summary>
        [DataMember] public int MaxTaskInstances { get; set; }
        [DataMember] public string OnLocked { get; set; } = string.Empty;
        [DataMember] public string OnLogged { get; set; } = string.Empty;
        [DataMember] public string OnLogoff { get; set; } = string.Empty;
        [DataMember] public string PriorityAction { get; set; } = string.Empty;
        [DataMember] public string PriorityPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool PriorityPropertiesSpecified { get; set; }
        [DataMember] public int PriorityWaitTimeOut { get; set; }
        [DataMember] public bool RunAsElevated { get; set; }
        [DataMember] public int TaskExecutionSpeed { get; set; }
        [DataMember] public string TaskFailureAction { get; set; } = string.Empty;
        [DataMember] public bool UseLogonDefault { get; set; }

        #endregion

        public TaskPropertiesConstruct()
        {
            Type = ConstructType.TaskProperties;
        }
    }
}
