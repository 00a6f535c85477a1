/*
 * Serializable agent settings record whose constructor sets Type to AgentProperties. Nine setting
 * groups each carry a ...PropertiesSpecified flag and a ...PropertiesInheritancePath string:
 * default user, indicators, load management, proxy, SMTP, SNMP, staging, system and task
 * isolation. The other members hold ports, a broker timeout, window and tray options, scripts,
 * credentials and name-value constants. Built in code, an instance holds empty strings, empty
 * lists, a fresh ConfigurationConstruct, false and zero, with no null member.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class AgentPropertiesConstruct : AutomationConstruct
    {
        #region Properties

        /// <summary>
        /// Ports and counts here default to 0, so a port that was never set reads as 0.
        /// </summary>
        [DataMember] public int AgentPort { get; set; }
        /// <summary>
        /// Each record gets its own instance. ConfigurationConstruct.CopyFrom can fill its Settings
        /// from another record without sharing the dictionary.
        /// </summary>
        [DataMember] public ConfigurationConstruct ConfigurationConstruct { get; set; } = new();
        [DataMember] public List<ConstantConstruct> Constants { get; set; } = new();
        /// <summary>
        /// Address, port and client timeout of the credential broker; this class does not fix the
        /// timeout's unit.
        /// </summary>
        [DataMember] public string CredentialBrokerAddress { get; set; } = string.Empty;
        [DataMember] public int CredentialBrokerClientTimeout { get; set; }
        [DataMember] public int CredentialBrokerPort { get; set; }
        [DataMember] public string DefaultRunAsDomain { get; set; } = string.Empty;
        /// <summary>
        /// The run-as, proxy and SMTP passwords are plain string data members, so they are
        /// serialized with the rest of the record.
        /// </summary>
        [DataMember] public string DefaultRunAsPassword { get; set; } = string.Empty;
        [DataMember] public string DefaultRunAsUserName { get; set; } = string.Empty;
        /// <summary>
        /// Each ...PropertiesInheritancePath in this class pairs with the ...PropertiesSpecified
        /// flag next to it; both start empty or false.
        /// </summary>
        [DataMember] public string DefaultUserPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool DefaultUserPropertiesSpecified { get; set; }
        [DataMember] public bool DisableForegroundTimeout { get; set; }
        [DataMember] public bool EnableSAS { get; set; }
        [DataMember] public int EventMonitorBelveNexStartMode { get; set; }
        [DataMember] public string IndicatorsPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool IndicatorsPropertiesSpecified { get; set; }
        [DataMember] public string InterruptHotkey { get; set; } = string.Empty;
        [DataMember] public string LoadManagementPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool LoadManagementPropertiesSpecified { get; set; }
        [DataMember] public string LogonScript { get; set; } = string.Empty;
        [DataMember] public int LogonScriptKeystrokeDelay { get; set; }
        [DataMember] public int LowestCompletionState { get; set; }
        [DataMember] public string MIBLocation { get; set; } = string.Empty;
        [DataMember] public int MaxRunningTasks { get; set; }
        [DataMember] public bool MonitorAgentConnection { get; set; }
        [DataMember] public string ProxyHost { get; set; } = string.Empty;
        [DataMember] public string ProxyPassword { get; set; } = string.Empty;
        [DataMember] public int ProxyPort { get; set; }
        [DataMember] public string ProxyPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool ProxyPropertiesSpecified { get; set; }
        [DataMember] public string ProxyUserID { get; set; } = string.Empty;
        [DataMember] public bool RunningTaskOnTop { get; set; }
        [DataMember] public bool RunningTaskWindowTransparent { get; set; }
        [DataMember] public bool RunningTaskWindowWithTitleBar { get; set; }
        [DataMember] public string SMTPPassword { get; set; } = string.Empty;
        [DataMember] public int SMTPPort { get; set; }
        [DataMember] public string SMTPPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool SMTPPropertiesSpecified { get; set; }
        [DataMember] public string SMTPServer { get; set; } = string.Empty;
        [DataMember] public string SMTPUser { get; set; } = string.Empty;
        [DataMember] public string SNMPPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool SNMPPropertiesSpecified { get; set; }
        [DataMember] public int SNMPTrapPort { get; set; }
        [DataMember] public bool ShowRunningTaskWindow { get; set; }
        [DataMember] public bool ShowTrayIcon { get; set; }
        [DataMember] public bool ShowTrayIconMenu { get; set; }
        [DataMember] public string SocksType { get; set; } = string.Empty;
        /// <summary>
        /// A second name-value constant list, kept apart from Constants and starting empty.
        /// </summary>
        [DataMember] public List<ConstantConstruct> SqlConnectionConstants { get; set; } = new();
        [DataMember] public string StagingPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool StagingPropertiesSpecified { get; set; }
        [DataMember] public string SystemPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool SystemPropertiesSpecified { get; set; }
        [DataMember] public string TaskCacheFilePath { get; set; } = string.Empty;
        [DataMember] public bool TaskIsolation { get; set; }
        [DataMember] public string TaskIsolationPropertiesInheritancePath { get; set; } = string.Empty;
        [DataMember] public bool TaskIsolationPropertiesSpecified { get; set; }
        [DataMember] public string TerminalServicesUser { get; set; } = string.Empty;
        [DataMember] public string UnlockScript { get; set; } = string.Empty;
        [DataMember] public bool UseInterruptHotkey { get; set; }
        [DataMember] public bool UseLowestCompletionState { get; set; }

        #endregion

        public AgentPropertiesConstruct()
        {
            Type = ConstructType.AgentProperties;
        }
    }
}
