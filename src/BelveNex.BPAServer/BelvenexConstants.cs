/*
 * Gathers fixed names and machine-wide file locations for the server, and converts between the
 * workflow item execution status enum and the automation object run result enum. The path
 * properties are rebuilt from the common application data folder each time they are read. They
 * only build a string and create nothing on disk. The two TranslateEnums overloads pair members
 * that share a name. Several inputs collapse onto one output, so a round trip does not give back
 * every input.
 */
using BelveNex.Constructs.v11;
using System.IO;

namespace BelveNex.BPAServer
{
    /// <summary>
    /// Holds no mutable state; each path property reads the environment again on every access.
    /// </summary>
    public static class BelvenexConstants
    {
        public const string BPAServerName = "Belvenex Enterprise 2022";
        public const string BPAAgentName = "Belvenex Enterprise 2022 Agent";
        public const string BPA_MANAGEMENTSERVER_NAME = "Belvenex Management Server 2022";
        public const string BPA_EXECUTIONSERVER_NAME = "Belvenex Execution Server 2022";
        /// <summary>
        /// CompanyFolderPath is the parent of ProductFolderPath. The backslash inside
        /// ProductFolderPath makes Path.Combine produce a nested folder on Windows.
        /// </summary>
        public const string CompanyFolderPath = @"Automate";
        public const string ProductFolderPath = @"Automate\Belvenex Enterprise 2022";
        public const string META_WORKFLOW_NAME = "This is a meta workflow";

        /// <summary>
        /// Resolves to the common application data folder (commonly C:\ProgramData on Windows),
        /// then CompanyFolderPath, then the product subfolder, then the log file name.
        /// </summary>
        public static string TraceLogFilename => Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), BelvenexConstants.ProductFolderPath, "BelveNexServerTrace.log");

        /// <summary>
        /// Returns only the company folder, one level above the folder that holds the trace log and
        /// the preferences file.
        /// </summary>
        public static string CompanyFolder => Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), BelvenexConstants.CompanyFolderPath);

        /// <summary>
        /// Unlike the other paths, this file sits in its own folder directly under common
        /// application data, not beneath CompanyFolderPath or ProductFolderPath. Changing those
        /// constants does not move it.
        /// </summary>
        public static string ServerConfigFilename
        {
            get
            {
                var appDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                var folderName = "Belvenex";
                var configFilename = "s_init.cpc";

                return Path.Combine(appDataPath, folderName, configFilename);
            }
        }
        /// <summary>
        /// Sits in the same product folder as the trace log.
        /// </summary>
        public static string ServerPrefsDataFilename => Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), BelvenexConstants.ProductFolderPath, "ServerPrefs.xml");

        /// <summary>
        /// Maps each status to the run result of the same name. PassedWithinTimeout and Passed both
        /// become Passed. Queued, like any value not listed, falls through to Unknown, so an
        /// unexpected status yields Unknown rather than an exception.
        /// </summary>
        public static AutomationObjectRunResultType TranslateEnums(WorkFlowItemExecutionStatus Input)
        {
            switch (Input)
            {
                case WorkFlowItemExecutionStatus.Stopped:
                    return AutomationObjectRunResultType.Stopped;
                case WorkFlowItemExecutionStatus.Error:
                    return AutomationObjectRunResultType.Error;
                case WorkFlowItemExecutionStatus.PassedWithinTimeout:
                    return AutomationObjectRunResultType.Passed;
                case WorkFlowItemExecutionStatus.Passed:
                    return AutomationObjectRunResultType.Passed;
                case WorkFlowItemExecutionStatus.Failed:
                    return AutomationObjectRunResultType.Failed;
                case WorkFlowItemExecutionStatus.TimedOut:
                    return AutomationObjectRunResultType.TimedOut;
                case WorkFlowItemExecutionStatus.DependencyFailed:
                    return AutomationObjectRunResultType.DependencyFailed;
                case WorkFlowItemExecutionStatus.NotStopped:
                    return AutomationObjectRunResultType.NotStopped;
                case WorkFlowItemExecutionStatus.ResumedFromFailure:
                    return AutomationObjectRunResultType.ResumedFromFailure;
                case WorkFlowItemExecutionStatus.Trapped:
                    return AutomationObjectRunResultType.Trapped;
                case WorkFlowItemExecutionStatus.PassedHadException:
                    return AutomationObjectRunResultType.PassedHadException;
                case WorkFlowItemExecutionStatus.Paused:
                    return AutomationObjectRunResultType.Paused;
                case WorkFlowItemExecutionStatus.PassedWithByPassedException:
                    return AutomationObjectRunResultType.PassedWithByPassedException;
                case WorkFlowItemExecutionStatus.NotConnected:
                    return AutomationObjectRunResultType.NotConnected;
                case WorkFlowItemExecutionStatus.Queued:
                default:
                    return AutomationObjectRunResultType.Unknown;
            }
        }

        /// <summary>
        /// Reverse mapping, again by matching names. Passed can only come back as Passed, so
        /// PassedWithinTimeout → Passed → Passed loses the timeout distinction. Queued → Unknown →
        /// Unknown likewise, and any unlisted value gives Unknown.
        /// </summary>
        public static WorkFlowItemExecutionStatus TranslateEnums(AutomationObjectRunResultType Input)
        {
            switch (Input)
            {
                case AutomationObjectRunResultType.Stopped:
                    return WorkFlowItemExecutionStatus.Stopped;
                case AutomationObjectRunResultType.Error:
                    return WorkFlowItemExecutionStatus.Error;
                case AutomationObjectRunResultType.Passed:
                    return WorkFlowItemExecutionStatus.Passed;
                case AutomationObjectRunResultType.Failed:
                    return WorkFlowItemExecutionStatus.Failed;
                case AutomationObjectRunResultType.TimedOut:
                    return WorkFlowItemExecutionStatus.TimedOut;
                case AutomationObjectRunResultType.DependencyFailed:
                    return WorkFlowItemExecutionStatus.DependencyFailed;
                case AutomationObjectRunResultType.NotStopped:
                    return WorkFlowItemExecutionStatus.NotStopped;
                case AutomationObjectRunResultType.ResumedFromFailure:
                    return WorkFlowItemExecutionStatus.ResumedFromFailure;
                case AutomationObjectRunResultType.Trapped:
                    return WorkFlowItemExecutionStatus.Trapped;
                case AutomationObjectRunResultType.PassedHadException:
                    return WorkFlowItemExecutionStatus.PassedHadException;
                case AutomationObjectRunResultType.Paused:
                    return WorkFlowItemExecutionStatus.Paused;
                case AutomationObjectRunResultType.PassedWithByPassedException:
                    return WorkFlowItemExecutionStatus.PassedWithByPassedException;
                case AutomationObjectRunResultType.NotConnected:
                    return WorkFlowItemExecutionStatus.NotConnected;
                case AutomationObjectRunResultType.Unknown:
                default:
                    return WorkFlowItemExecutionStatus.Unknown;
            }
        }
    }
}
