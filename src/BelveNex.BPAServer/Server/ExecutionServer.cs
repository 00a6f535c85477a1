/*
 * Runs workflow instances inside this process and answers status, agent, data store and licensing
 * requests. StartWorkflowFromGUIRequested turns a workflow into a WorkflowRun with one info per
 * selected item and registers it in m_Runs under a new instance ID. It then calls Advance, which
 * runs the items one after another through RunItem on the caller's thread until a breakpoint, a
 * pause, a failure or the end. Pause, resume, step and stop calls find the run by instance ID and
 * change its flags or item list before Advance runs again. EndRun removes the run, and a failed
 * run is kept per workflow for ResumeFailedWorkflowRequested.
 */
using BelveNex.BPAServer.DataManager.v11;
using BelveNex.BPAServer.ResourceStrings;
using BelveNex.Constructs.v11;
using BelveNex.Constructs.v11.Licensing;
using BelveNex.Messages.WCF;
using BelveNex.Utilities.Database;
using BelveNex.Utilities.v11;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace BelveNex.BPAServer
{
    /// <summary>
    /// The Execution Server: runs workflow instances, one item after another, and keeps a registry of what runs.
    /// </summary>
    public class ExecutionServer : ServerBase, IExecutionServer
    {
        #region Types

        /// <summary>
        /// One running workflow instance: its own info, its items' infos in run order and where it stands.
        /// </summary>
        private class WorkflowRun
        {
            /// <summary>
            /// The workflow as passed to the start call. ResumeFailedWorkflowRequested starts it
            /// again from here.
            /// </summary>
            public WorkFlowConstruct Workflow;
            /// <summary>
            /// The instance-level info. Its WorkflowInstanceID is the key in m_Runs, and its status
            /// follows the run as a whole.
            /// </summary>
            public RunningWorkflowItemInstanceInfo Info;
            /// <summary>
            /// Holds only the items picked at start, in the workflow's item order.
            /// StopWorkflowItemInstanceRequested may remove entries that have not run yet.
            /// </summary>
            public List<RunningWorkflowItemInstanceInfo> Items = new List<RunningWorkflowItemInstanceInfo>();
            /// <summary>
            /// Keyed by workflow item ID, not item instance ID. Any type other than None pauses the
            /// run before that item.
            /// </summary>
            public Dictionary<string, BreakpointType> Breakpoints = new Dictionary<string, BreakpointType>();
            /// <summary>
            /// Index of the next item to run. Items before it have run, items from it on are what
            /// RunningItems reports, and a value equal to Items.Count means nothing is left.
            /// </summary>
            public int Next = 0;
            public bool Paused = false;
            /// <summary>
            /// Set by resume and step so Advance runs the item it stands at despite that item's
            /// breakpoint. Advance clears it as soon as that item passes the check.
            /// </summary>
            public bool PassBreakpoint = false;
            /// <summary>
            /// Makes Advance pause again after one passed item when more items remain.
            /// </summary>
            public bool StepOnly = false;
            public string ReportingConnectionID;
            public UserConstruct User;
        }

        #endregion

        #region Members

        /// <summary>
        /// Its lock guards both dictionaries and removals from a run's item list. Guarded lookups
        /// go through FindRun and RunningItems.
        /// </summary>
        private readonly Dictionary<string, WorkflowRun> m_Runs = new Dictionary<string, WorkflowRun>();
        /// <summary>
        /// Keyed by workflow ID, so only the latest failed run of each workflow is kept. It is
        /// removed once resumed.
        /// </summary>
        private readonly Dictionary<string, WorkflowRun> m_LastFailedRuns = new Dictionary<string, WorkflowRun>();
        /// <summary>
        /// True only between a completed Start and Stop. RetrieveExecutionServerStatusRequested
        /// reads it together with SHUTTING_DOWN.
        /// </summary>
        private bool m_Started = false;

        #endregion

        #region Construction

        public ExecutionServer()
        {
            m_EventLogSourceName = BelvenexConstants.BPA_EXECUTIONSERVER_NAME;
        }

        #endregion

        #region Start and Stop

        public override void Start()
        {
            base.Start();
            // When shutting down after the base start, the bridge is not touched and m_Started
            // stays false.
            if (SHUTTING_DOWN) return;

            m_CommBridge.Init();
            m_CommBridge.Connect();
            m_Started = true;
        }

        public override void Stop()
        {
            // Instances are stopped before m_Started is cleared and before base.Stop, so each
            // one's Stopped status and end event are logged first.
            StopAllWorkflowInstancesRequested();
            m_Started = false;
            base.Stop();
        }

        #endregion

        #region Notifications

        public void WorkflowsModified(List<WorkFlowConstruct> theWorkflows)
        {
            // Each changed workflow is inserted or updated by SaveConstruct, depending on whether
            // a record with its ID and type exists.
            foreach (WorkFlowConstruct theWorkflow in theWorkflows)
                SaveConstruct(theWorkflow);
        }

        public void ExecutionServerPropertiesModified(ExecutionServerPropertiesConstruct theExecutionServerProperties, ServerPropertiesConstruct theServerProperties)
        {
            SaveConstruct(theExecutionServerProperties);
            SaveConstruct(theServerProperties);
        }

        public void AgentPropertiesModified(AgentPropertiesConstruct theAgentProperties)
        {
            SaveConstruct(theAgentProperties);
        }

        #endregion

        #region Server and Agent Information

        public ExecutionServerPropertiesConstruct GetExecutionServerPropertiesRequested()
        {
            ExecutionServerPropertiesConstruct theProperties = (ExecutionServerPropertiesConstruct)m_DataManager.GetRecord(InfoManagerConstants.SERVER_PROPERTIES_ID, ConstructType.ExecutionServerProperties);
            // A missing properties record is created with defaults and stored, so later calls read
            // that same record.
            if (theProperties == null)
            {
                theProperties = new ExecutionServerPropertiesConstruct();
                theProperties.ID = InfoManagerConstants.SERVER_PROPERTIES_ID;
                m_DataManager.CreateRecord(theProperties);
            }
            return theProperties;
        }

        public bool RetrieveExecutionServerStatusRequested()
        {
            return m_Started && !SHUTTING_DOWN;
        }

        /// <summary>
        /// Agents are other programs and none connects to this server: the list is empty.
        /// </summary>
        public List<ConnectionInformation> GetConnectedAgentInfoListRequested()
        {
            return new List<ConnectionInformation>();
        }

        /// <summary>
        /// The triggers of the stored workflows that run on the agent, of licensed trigger types only.
        /// </summary>
        public List<TriggerConstruct> GetTriggersAssignedToAgentRequested(string AgentID)
        {
            // Trigger entries come from every stored workflow. Each returned TriggerConstruct
            // takes the item's ConstructID as its ID and the workflow's ID as its parent.
            List<TriggerConstruct> theTriggers = new List<TriggerConstruct>();
            foreach (WorkFlowConstruct theWorkflow in m_DataManager.GetAllConstructs(ConstructType.Workflow))
            {
                foreach (WorkFlowTriggerConstruct theItem in theWorkflow.Triggers)
                {
                    if (theItem.AgentID == AgentID && IsTriggerTypeLicensed(theItem.TriggerType))
                    {
                        TriggerConstruct theTrigger = new TriggerConstruct();
                        theTrigger.ID = theItem.ConstructID;
                        theTrigger.ParentID = theWorkflow.ID;
                        theTrigger.TriggerType = theItem.TriggerType;
                        theTrigger.AgentID = AgentID;
                        theTriggers.Add(theTrigger);
                    }
                }
            }
            return theTriggers;
        }

        /// <summary>
        /// Trigger assignments are set on, and sent to, the connected agents (GetTriggersAssignedToAgentRequested
        /// answers from the data store): no agent connects to this server, so there is none to set or send to.
        /// </summary>
        public void SetSystemTriggersForAllWorkFlowsRequested()
        {
        }

        public void SendAgentsTriggerAssignmentsRequested()
        {
        }

        public RenameConstructResponseMessage RenameAgentRequested(AgentConstruct theAgent, string CurrentUserID, string SenderConnectionID)
        {
            RenameConstructResponseMessage theResponse = new RenameConstructResponseMessage();
            // The response carries the sender's connection and the agent ID even when it reports
            // an error.
            theResponse.ConnectionID = SenderConnectionID;
            theResponse.ConstructID = theAgent.ID;

            AgentConstruct theStoredAgent = (AgentConstruct)m_DataManager.GetRecord(theAgent.ID, ConstructType.Agent);
            if (theStoredAgent == null)
            {
                theResponse.ResponseErrorText = ServerStrings.ItemNotFound;
                return theResponse;
            }
            if (!ValidateOperation(theStoredAgent, CurrentUserID, ItemPermissionType.Edit))
            {
                theResponse.ResponseErrorText = "The user may not rename this Agent.";
                return theResponse;
            }

            // The rename works on the stored agent, not on the one sent, so only the name changes.
            // The old name is kept for the rename log.
            string theOldName = theStoredAgent.Name;
            theStoredAgent.Name = theAgent.Name;
            m_DataManager.UpdateRecord(theStoredAgent, CurrentUserID);
            m_LoggingManager.LogRenameEvent(theStoredAgent, theOldName, CurrentUserID, SenderConnectionID);

            theResponse.NewName = theStoredAgent.Name;
            theResponse.ResponseResult = true;
            return theResponse;
        }

        public void UpgradeAgentRequested(string AgentID, UserConstruct theUser)
        {
            // Only logs the upgrade; an unknown agent ID is ignored.
            AgentConstruct theAgent = (AgentConstruct)m_DataManager.GetRecord(AgentID, ConstructType.Agent);
            if (theAgent != null)
                m_LoggingManager.LogAgentUpgrade(theAgent, string.Empty, theUser);
        }

        #endregion

        #region Running Instances

        public List<InstanceConstruct> GetInstancesRunningOnAgentRequested(string AgentID)
        {
            List<InstanceConstruct> theInstances = new List<InstanceConstruct>();
            // Built from RunningItems, so only items not yet run in registered instances appear.
            // Each becomes a new InstanceConstruct whose InstanceID is the item instance ID.
            foreach (RunningWorkflowItemInstanceInfo theItem in RunningItems().Where(theItem => theItem.AgentID == AgentID))
            {
                InstanceConstruct theInstance = new InstanceConstruct();
                theInstance.InstanceID = theItem.WorkflowItemInstanceID;
                theInstance.WorkflowInstanceID = theItem.WorkflowInstanceID;
                theInstance.TransactionID = theItem.TransactionID;
                theInstance.ConstructID = theItem.ConstructID;
                theInstance.ConstructName = theItem.ConstructName;
                theInstance.ConstructType = theItem.ConstructType;
                theInstance.AgentID = theItem.AgentID;
                theInstance.AgentName = theItem.AgentName;
                theInstance.StartDateTime = theItem.StartDateTime;
                theInstance.Status = (int)theItem.Status;
                theInstances.Add(theInstance);
            }
            return theInstances;
        }

        public List<RunningWorkflowItemInstanceInfo> RunningWorkflowInstancesRequested()
        {
            // Gives one info per registered run: the runs' own Info objects, since Select passes
            // the references through.
            lock (m_Runs)
                return m_Runs.Values.Select(theRun => theRun.Info).ToList();
        }

        public List<RunningWorkflowItemInstanceInfo> RunningTaskInstancesRequested()
        {
            return RunningItems().Where(theItem => theItem.ConstructType == ConstructType.Task).ToList();
        }

        public List<RunningWorkflowItemInstanceInfo> RunningProcessInstancesRequested()
        {
            return RunningItems().Where(theItem => theItem.ConstructType == ConstructType.Process).ToList();
        }

        public ExecutionServerMetrics GetExecutionServerMetricsRequested()
        {
            ExecutionServerMetrics theMetrics = new ExecutionServerMetrics();
            theMetrics.RunningWorkflowInstances = RunningWorkflowInstancesRequested().Count;
            theMetrics.RunningTaskInstances = RunningTaskInstancesRequested().Count;
            theMetrics.RunningProcessInstances = RunningProcessInstancesRequested().Count;
            // Counts waiting items whose status is Paused, set by
            // PauseWorkflowItemInstanceRequested or by a breakpoint. Run infos are not counted.
            theMetrics.PausedItemInstances = RunningItems().Count(theItem => theItem.Status == WorkFlowItemExecutionStatus.Paused);
            return theMetrics;
        }

        public List<AgentMetrics> GetAllAgentMetricsRequested()
        {
            // One snapshot serves every agent, so items whose agent has no stored record appear in
            // no count.
            List<RunningWorkflowItemInstanceInfo> theItems = RunningItems();
            List<AgentMetrics> theMetrics = new List<AgentMetrics>();
            foreach (AgentConstruct theAgent in m_DataManager.GetAllConstructs(ConstructType.Agent))
            {
                AgentMetrics theAgentMetrics = new AgentMetrics();
                theAgentMetrics.AgentID = theAgent.ID;
                theAgentMetrics.AgentName = theAgent.Name;
                theAgentMetrics.RunningItemInstances = theItems.Count(theItem => theItem.AgentID == theAgent.ID);
                theMetrics.Add(theAgentMetrics);
            }
            return theMetrics;
        }

        #endregion

        #region Workflow Execution

        public List<string> StartWorkflowFromGUIRequested(WorkFlowConstruct WorkFlow, Dictionary<string, List<WorkflowBreakpoint>> Breakpoints, List<string> StartingItemIDs,
                                                         string ReportingConnectionID, bool ResumeFromFailure, string TransactionID, UserConstruct User, Dictionary<string, string> Variables = null)
        {
            List<string> theInstanceIDs = new List<string>();
            // A missing user becomes an empty user with an empty ID, so the permission check and
            // the infos always have a user to read.
            if (User == null)
            {
                User = new UserConstruct();
                User.ID = string.Empty;
            }

            AutomationConstruct theStoredWorkflow = m_DataManager.GetRecord(WorkFlow.ID, ConstructType.Workflow);

            WorkflowRun theRun = new WorkflowRun();
            theRun.Workflow = WorkFlow;
            theRun.ReportingConnectionID = ReportingConnectionID;
            theRun.User = User;

            RunningWorkflowItemInstanceInfo theInfo = new RunningWorkflowItemInstanceInfo();
            theInfo.WorkflowID = WorkFlow.ID;
            theInfo.WorkflowName = WorkFlow.Name;
            // A braced, upper-case GUID. The same value is the key in m_Runs and the instance ID
            // returned to the caller.
            theInfo.WorkflowInstanceID = Guid.NewGuid().ToString("B").ToUpper();
            theInfo.WorkflowItemInstanceID = theInfo.WorkflowInstanceID;
            theInfo.ConstructID = WorkFlow.ID;
            theInfo.ConstructName = WorkFlow.Name;
            theInfo.ConstructType = ConstructType.Workflow;
            theInfo.TransactionID = TransactionID;
            theInfo.UserID = User.ID;
            theInfo.UserName = User.Name;
            theInfo.StartDateTime = DateTime.UtcNow;
            // A restart after a failure shows that in its first status; any other instance starts
            // Queued.
            theInfo.Status = ResumeFromFailure ? WorkFlowItemExecutionStatus.ResumedFromFailure : WorkFlowItemExecutionStatus.Queued;
            theRun.Info = theInfo;

            // Permission and staging are checked on the stored workflow when one exists, else on
            // the one passed. On refusal a blocked event is logged and an empty list is returned,
            // with nothing registered.
            if (!ValidateOperation(theStoredWorkflow ?? WorkFlow, User.ID, ItemPermissionType.Run) || !DoesConstructMeetServerStaging(theStoredWorkflow ?? WorkFlow))
            {
                m_LoggingManager.LogConstructBlockedEvent(theInfo.Clone(), "The user may not run this Workflow, or it does not meet the server's staging.", (int)AutomationObjectRunResultType.Failed, ReportingConnectionID);
                return theInstanceIDs;
            }
            // A workflow run before it was ever saved is stored now. An existing record is left as
            // it is, and the run uses the passed workflow's items either way.
            if (theStoredWorkflow == null)
                m_DataManager.CreateRecord(WorkFlow);

            // Read once for the default agent of items that name none.
            WorkflowPropertiesConstruct theProperties = GetCompositeWorkflowProperties(WorkFlow.ID, InfoManagerConstants.SERVER_PROPERTIES_ID, null);
            foreach (WorkFlowItemConstruct theItem in WorkFlow.Items)
            {
                // A null or empty StartingItemIDs selects every item; otherwise only the listed
                // item IDs are kept, in the workflow's order.
                if (StartingItemIDs != null && StartingItemIDs.Count > 0 && !StartingItemIDs.Contains(theItem.ID))
                    continue;

                RunningWorkflowItemInstanceInfo theItemInfo = new RunningWorkflowItemInstanceInfo();
                theItemInfo.WorkflowID = WorkFlow.ID;
                theItemInfo.WorkflowName = WorkFlow.Name;
                theItemInfo.WorkflowInstanceID = theInfo.WorkflowInstanceID;
                theItemInfo.WorkflowItemID = theItem.ID;
                theItemInfo.WorkflowItemInstanceID = Guid.NewGuid().ToString("B").ToUpper();
                theItemInfo.ConstructID = theItem.ConstructID;
                theItemInfo.ConstructType = theItem.ConstructType;
                AutomationConstruct theConstruct = m_DataManager.GetRecord(theItem.ConstructID, theItem.ConstructType);
                theItemInfo.ConstructName = theConstruct != null ? theConstruct.Name : string.Empty;
                // The agent is the item's own, else the workflow's default, else empty. RunItem
                // passes an item with no agent and gives NotConnected to an item with one.
                theItemInfo.AgentID = !string.IsNullOrEmpty(theItem.AgentID) ? theItem.AgentID : (theProperties != null ? theProperties.DefaultAgentID : string.Empty);
                AutomationConstruct theAgent = m_DataManager.GetRecord(theItemInfo.AgentID, ConstructType.Agent);
                theItemInfo.AgentName = theAgent != null ? theAgent.Name : string.Empty;
                theItemInfo.TransactionID = TransactionID;
                theItemInfo.UserID = User.ID;
                theItemInfo.UserName = User.Name;
                theItemInfo.Status = WorkFlowItemExecutionStatus.Queued;
                theRun.Items.Add(theItemInfo);
            }

            // Only breakpoints listed under this workflow's ID apply, and a later entry for the
            // same item overrides an earlier one.
            if (Breakpoints != null && Breakpoints.ContainsKey(WorkFlow.ID))
            {
                foreach (WorkflowBreakpoint theBreakpoint in Breakpoints[WorkFlow.ID])
                    theRun.Breakpoints[theBreakpoint.WorkflowItemID] = theBreakpoint.Type;
            }

            // The run is registered before any logging and before Advance, so FindRun can find it
            // while its items run.
            lock (m_Runs)
                m_Runs.Add(theInfo.WorkflowInstanceID, theRun);

            m_LoggingManager.LogConstructQueuedEvent(theInfo.Clone(), ReportingConnectionID);
            m_LoggingManager.LogInstanceStartEvent(theInfo, ReportingConnectionID);
            foreach (RunningWorkflowItemInstanceInfo theItemInfo in theRun.Items)
                m_LoggingManager.LogConstructQueuedEvent(theItemInfo.Clone(), ReportingConnectionID);

            theInstanceIDs.Add(theInfo.WorkflowInstanceID);
            // Advance runs synchronously, so when it returns the run has ended, failed or paused.
            // Example: item A with no agent and item B with one give A Passed, B NotConnected and
            // the run Failed and kept in m_LastFailedRuns, and the instance ID is still returned.
            Advance(theRun);
            return theInstanceIDs;
        }

        public void StopAllWorkflowInstancesRequested()
        {
            // Works on a snapshot of the run infos, so EndRun removing each run does not disturb
            // the loop.
            foreach (RunningWorkflowItemInstanceInfo theInfo in RunningWorkflowInstancesRequested())
                StopWorkflowInstanceRequested(theInfo.WorkflowInstanceID);
        }

        public void StopWorkflowInstanceRequested(string WorkflowInstanceID)
        {
            WorkflowRun theRun = FindRun(WorkflowInstanceID);
            if (theRun == null)
                return;

            // Only items not yet run are marked Stopped, and setting Next to Count leaves Advance
            // nothing to run. A stopped run is not kept as failed.
            foreach (RunningWorkflowItemInstanceInfo theItem in theRun.Items.Skip(theRun.Next))
                SetStatus(theRun, theItem, WorkFlowItemExecutionStatus.Stopped);
            theRun.Next = theRun.Items.Count;
            EndRun(theRun, WorkFlowItemExecutionStatus.Stopped);
        }

        public void StopWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
        {
            WorkflowRun theRun = FindRun(WorkflowInstanceID);
            if (theRun == null)
                return;

            // The search starts at Next, so an item that has already run cannot be stopped.
            int theIndex = theRun.Items.FindIndex(theRun.Next, theItem => theItem.WorkflowItemInstanceID == WorkflowItemInstanceID);
            if (theIndex < 0)
                return;

            SetStatus(theRun, theRun.Items[theIndex], WorkFlowItemExecutionStatus.Stopped);
            // Removed under the lock because RunningItems enumerates the item lists under it.
            lock (m_Runs)
                theRun.Items.RemoveAt(theIndex);
            // Advance continues a run that is not paused. When no item is left after the removal,
            // the run ends as Passed, paused or not.
            Advance(theRun);
        }

        public void StopTaskInstanceRequested(string TaskInstanceID)
        {
            // Finds the item across all runs by its instance ID, then stops it within its own run.
            RunningWorkflowItemInstanceInfo theItem = RunningItems().FirstOrDefault(theInfo => theInfo.WorkflowItemInstanceID == TaskInstanceID);
            if (theItem != null)
                StopWorkflowItemInstanceRequested(theItem.WorkflowInstanceID, TaskInstanceID);
        }

        public void PauseWorkflowInstanceRequested(string WorkflowInstanceID)
        {
            WorkflowRun theRun = FindRun(WorkflowInstanceID);
            if (theRun == null)
                return;

            // Advance checks Paused before each item, so the run holds at its current Next until
            // resumed or stepped.
            theRun.Paused = true;
            SetStatus(theRun, theRun.Info, WorkFlowItemExecutionStatus.Paused);
        }

        /// <summary>
        /// The item pauses its instance when its turn comes.
        /// </summary>
        public void PauseWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
        {
            WorkflowRun theRun = FindRun(WorkflowInstanceID);
            RunningWorkflowItemInstanceInfo theItem = theRun == null ? null : theRun.Items.Skip(theRun.Next).FirstOrDefault(theInfo => theInfo.WorkflowItemInstanceID == WorkflowItemInstanceID);
            if (theItem == null)
                return;

            // A Before breakpoint on the item's workflow item ID makes Advance pause when it
            // reaches the item, while the item shows Paused from now on.
            theRun.Breakpoints[theItem.WorkflowItemID] = BreakpointType.Before;
            SetStatus(theRun, theItem, WorkFlowItemExecutionStatus.Paused);
        }

        public void ResumeWorkflowInstanceRequested(string WorkflowInstanceID)
        {
            WorkflowRun theRun = FindRun(WorkflowInstanceID);
            // Only a paused run resumes. PassBreakpoint lets the item the run stopped at run even
            // if it has a breakpoint.
            if (theRun == null || !theRun.Paused)
                return;

            theRun.Paused = false;
            theRun.PassBreakpoint = true;
            Advance(theRun);
        }

        public void ResumeWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
        {
            WorkflowRun theRun = FindRun(WorkflowInstanceID);
            RunningWorkflowItemInstanceInfo theItem = theRun == null ? null : theRun.Items.Skip(theRun.Next).FirstOrDefault(theInfo => theInfo.WorkflowItemInstanceID == WorkflowItemInstanceID);
            if (theItem == null)
                return;

            // For an item further ahead, removing the breakpoint is enough; the whole run resumes
            // only when it is paused exactly at this item. Items[Next] is in range because the
            // item was found at or after Next.
            theRun.Breakpoints.Remove(theItem.WorkflowItemID);
            if (theRun.Paused && theRun.Items[theRun.Next] == theItem)
                ResumeWorkflowInstanceRequested(WorkflowInstanceID);
            else
                SetStatus(theRun, theItem, WorkFlowItemExecutionStatus.Queued);
        }

        /// <summary>
        /// Starts the workflow's last failed instance again, from the items that did not pass.
        /// </summary>
        public void ResumeFailedWorkflowRequested(string WorkflowID)
        {
            WorkflowRun theFailedRun;
            lock (m_Runs)
            {
                // Taken and removed under the lock, so a failed run is resumed at most once.
                if (!m_LastFailedRuns.TryGetValue(WorkflowID, out theFailedRun))
                    return;
                m_LastFailedRuns.Remove(WorkflowID);
            }

            // Takes every item that did not pass, both the failed one and those never reached.
            // With A Passed, B NotConnected and C Queued, a new instance starts with B and C, a
            // new transaction ID and no breakpoints.
            List<string> theFailedItemIDs = theFailedRun.Items.Where(theItem => theItem.Status != WorkFlowItemExecutionStatus.Passed).Select(theItem => theItem.WorkflowItemID).ToList();
            StartWorkflowFromGUIRequested(theFailedRun.Workflow, null, theFailedItemIDs, theFailedRun.ReportingConnectionID, true, Guid.NewGuid().ToString("B").ToUpper(), theFailedRun.User);
        }

        /// <summary>
        /// Runs the item the instance stands at, then pauses before the next one.
        /// </summary>
        public void StepWorkflowItemRequested(string WorkflowInstanceID, string WorkflowItemID)
        {
            WorkflowRun theRun = FindRun(WorkflowInstanceID);
            if (theRun == null || !theRun.Paused)
                return;

            // Works as resume, plus StepOnly, so Advance runs the item at Next and pauses again if
            // more items remain.
            theRun.Paused = false;
            theRun.PassBreakpoint = true;
            theRun.StepOnly = true;
            Advance(theRun);
        }

        public void AddWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, BreakpointType Type)
        {
            WorkflowRun theRun = FindRun(WorkflowInstanceID);
            // Takes effect for items not yet reached, because Advance reads the dictionary before
            // each item.
            if (theRun != null)
                theRun.Breakpoints[WorkflowItemID] = Type;
        }

        public void RemoveWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID)
        {
            WorkflowRun theRun = FindRun(WorkflowInstanceID);
            if (theRun != null)
                theRun.Breakpoints.Remove(WorkflowItemID);
        }

        /// <summary>
        /// Runs the instance's items in order until a breakpoint, a pause, a failure or the end.
        /// </summary>
        private void Advance(WorkflowRun theRun)
        {
            // The loop runs while items remain and the run is not paused. A run already paused
            // when Advance is called does nothing unless no items remain.
            while (theRun.Next < theRun.Items.Count && !theRun.Paused)
            {
                RunningWorkflowItemInstanceInfo theItem = theRun.Items[theRun.Next];
                BreakpointType theBreakpoint;
                // The check is skipped once after a resume or step so the held item can run.
                // Example: items A, B, C with a breakpoint on B: A runs and the run pauses at B
                // with Next 1; after resume, B and C run and the run ends Passed.
                if (!theRun.PassBreakpoint && theRun.Breakpoints.TryGetValue(theItem.WorkflowItemID, out theBreakpoint) && theBreakpoint != BreakpointType.None)
                {
                    theRun.Paused = true;
                    SetStatus(theRun, theItem, WorkFlowItemExecutionStatus.Paused);
                    SetStatus(theRun, theRun.Info, WorkFlowItemExecutionStatus.Paused);
                    return;
                }
                theRun.PassBreakpoint = false;

                RunItem(theRun, theItem);
                // Next moves past the item before the status check, so a failed item no longer
                // counts as running.
                theRun.Next++;
                // Any status other than Passed, such as NotConnected, ends the whole run as
                // Failed.
                if (theItem.Status != WorkFlowItemExecutionStatus.Passed)
                {
                    EndRun(theRun, WorkFlowItemExecutionStatus.Failed);
                    return;
                }
                // A step pauses only when items remain; after the last item the loop ends and the
                // run passes.
                if (theRun.StepOnly && theRun.Next < theRun.Items.Count)
                {
                    theRun.StepOnly = false;
                    theRun.Paused = true;
                    SetStatus(theRun, theRun.Info, WorkFlowItemExecutionStatus.Paused);
                    return;
                }
            }

            // Reached when the loop ends without returning: either every item has run, or the run
            // was paused on entry.
            if (theRun.Next >= theRun.Items.Count)
                EndRun(theRun, WorkFlowItemExecutionStatus.Passed);
        }

        /// <summary>
        /// An item on an agent needs that agent connected; no agent connects here, so it ends NotConnected.
        /// An item that names no agent has nothing to wait for and passes.
        /// </summary>
        private void RunItem(WorkflowRun theRun, RunningWorkflowItemInstanceInfo theItem)
        {
            theItem.StartDateTime = DateTime.UtcNow;
            // The run's info is set to Running at every item, so after a pause it shows Running
            // again.
            SetStatus(theRun, theRun.Info, WorkFlowItemExecutionStatus.Running);
            SetStatus(theRun, theItem, WorkFlowItemExecutionStatus.Running);
            m_LoggingManager.LogInstanceStartEvent(theItem, theRun.ReportingConnectionID);

            // Any agent ID, stored or not, leads to NotConnected. The notes name the agent by name
            // when known, else by ID, and are passed to both the blocked and the end event.
            if (!string.IsNullOrEmpty(theItem.AgentID))
            {
                theItem.Notes = string.Format("The Agent '{0}' is not connected.", string.IsNullOrEmpty(theItem.AgentName) ? theItem.AgentID : theItem.AgentName);
                SetStatus(theRun, theItem, WorkFlowItemExecutionStatus.NotConnected);
                m_LoggingManager.LogConstructBlockedEvent(theItem.Clone(), theItem.Notes, (int)AutomationObjectRunResultType.NotConnected, theRun.ReportingConnectionID);
            }
            else
            {
                SetStatus(theRun, theItem, WorkFlowItemExecutionStatus.Passed);
            }
            m_LoggingManager.LogInstanceEndEvent(theItem, theItem.Notes, (int)BelvenexConstants.TranslateEnums(theItem.Status), theRun.ReportingConnectionID);
        }

        private void EndRun(WorkflowRun theRun, WorkFlowItemExecutionStatus Status)
        {
            // The run is removed before its final status is logged. A failed run replaces any
            // earlier failed run of the same workflow.
            lock (m_Runs)
            {
                m_Runs.Remove(theRun.Info.WorkflowInstanceID);
                if (Status == WorkFlowItemExecutionStatus.Failed)
                    m_LastFailedRuns[theRun.Workflow.ID] = theRun;
            }
            SetStatus(theRun, theRun.Info, Status);
            m_LoggingManager.LogInstanceEndEvent(theRun.Info, theRun.Info.Notes, (int)BelvenexConstants.TranslateEnums(Status), theRun.ReportingConnectionID);
        }

        private void SetStatus(WorkflowRun theRun, RunningWorkflowItemInstanceInfo theInfo, WorkFlowItemExecutionStatus Status)
        {
            theInfo.Status = Status;
            m_LoggingManager.LogExecutionEvent(theInfo.Clone(), theRun.ReportingConnectionID);
        }

        private WorkflowRun FindRun(string WorkflowInstanceID)
        {
            WorkflowRun theRun;
            // Gives null for an unknown instance or one that has ended, which every caller treats
            // as nothing to do.
            lock (m_Runs)
                return m_Runs.TryGetValue(WorkflowInstanceID, out theRun) ? theRun : null;
        }

        private List<RunningWorkflowItemInstanceInfo> RunningItems()
        {
            // A list, taken under the lock, of the items from each run's Next onward. The run
            // infos themselves are not included.
            lock (m_Runs)
                return m_Runs.Values.SelectMany(theRun => theRun.Items.Skip(theRun.Next)).ToList();
        }

        #endregion

        #region Data Store

        public void QueryDoTablesExist(DataStoreType CurrentDataStoreType, string CurrentConnectionString, ref bool CouldConnectToDatastore, ref bool DoTablesExist)
        {
            // When no connection opens, both flags are false. Load's COUNT(*) on
            // belvenexconstructs is the table test, and any exception from it leaves DoTablesExist
            // false.
            CouldConnectToDatastore = TestDataStoreConnectionRequested(CurrentDataStoreType, CurrentConnectionString);
            DoTablesExist = false;
            if (!CouldConnectToDatastore)
                return;

            try
            {
                new BPAServerDataManager().Load(CurrentDataStoreType, CurrentConnectionString);
                DoTablesExist = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies every record of the previous data store into the current one.
        /// </summary>
        public void MigrateFromPreviousToCurrentDataStoreRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString, DataStoreType PreviousDataStoreType, string PreviousConnectionString)
        {
            BPAServerDataManager thePrevious = new BPAServerDataManager();
            // Both stores are loaded first, so a missing table in either throws before any record
            // is copied.
            thePrevious.Load(PreviousDataStoreType, PreviousConnectionString);
            BPAServerDataManager theCurrent = new BPAServerDataManager();
            theCurrent.Load(CurrentDataStoreType, CurrentConnectionString);

            // Records are copied in the previous store's RecordNumber order and keep their IDs,
            // because CreateRecord replaces only an empty ID.
            foreach (ObjectConstruct theConstruct in thePrevious.GetAllRecords())
                theCurrent.CreateRecord(theConstruct);
        }

        public bool TestDataStoreConnectionRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString)
        {
            try
            {
                // Opens and disposes a connection. Any failure, including NotSupportedException
                // for an unknown store type, gives false.
                using (DbConnection theConnection = BPAServerDataManager.CreateConnection(CurrentDataStoreType, CurrentConnectionString))
                    theConnection.Open();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void CreateDatabaseTablesRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString)
        {
            // A type outside the four cases does nothing.
            switch (CurrentDataStoreType)
            {
                case DataStoreType.SQLServer:
                    DatabaseManager.CreateTablesViaSQL(CurrentConnectionString);
                    break;
                case DataStoreType.MySql:
                    DatabaseManager.CreateTablesViaMySql(CurrentConnectionString);
                    break;
                case DataStoreType.Oracle:
                    DatabaseManager.CreateTablesViaODP(CurrentConnectionString);
                    break;
                case DataStoreType.OleDb:
                    DatabaseManager.CreateTablesViaOleDb(CurrentConnectionString);
                    break;
            }
        }

        #endregion

        #region Licensing

        public ApplyLicenseKeyResponseMessage ApplyLicenseKeyRequested(ApplyLicenseKeyRequestMessage Request)
        {
            ApplyLicenseKeyResponseMessage theResponse = new ApplyLicenseKeyResponseMessage();
            SetDefaultResponseMessage(Request, theResponse);

            string theErrorText;
            theResponse.ResponseResult = m_LicenseManager.ApplyLicenseKey(Request.LicenseKey, out theErrorText);
            theResponse.ResponseErrorText = theErrorText;
            // The license-added event is logged only when the key was applied.
            if (theResponse.ResponseResult)
                m_LoggingManager.LogLicenseAddedEvent(Request.LicenseKey, Request.UserID, Request.ConnectionID);
            return theResponse;
        }

        public GetLicenseKeyInfoResponseMessage GetLicenseKeyInfoRequested(GetLicenseKeyInfoRequestMessage Request)
        {
            GetLicenseKeyInfoResponseMessage theResponse = new GetLicenseKeyInfoResponseMessage();
            SetDefaultResponseMessage(Request, theResponse);

            LicenseKeyInfo theLicenseKeyInfo;
            m_LicenseManager.GetLicenseKeyInfo(out theLicenseKeyInfo);
            theResponse.LicenseKeyInfo = theLicenseKeyInfo;
            // ResponseResult reports whether the key is valid, not whether reading it worked.
            theResponse.ResponseResult = theLicenseKeyInfo.IsKeyValid;
            return theResponse;
        }

        public GetTrialLicenseKeyResponseMessage GetTrialLicenseKeyRequested(GetTrialLicenseKeyRequestMessage Request)
        {
            GetTrialLicenseKeyResponseMessage theResponse = new GetTrialLicenseKeyResponseMessage();
            SetDefaultResponseMessage(Request, theResponse);

            string theTrialLicenseKey, theErrorText;
            theResponse.ResponseResult = m_LicenseManager.GetTrialLicenseKey(out theTrialLicenseKey, out theErrorText);
            theResponse.TrialLicenseKey = theTrialLicenseKey;
            theResponse.ResponseErrorText = theErrorText;
            return theResponse;
        }

        #endregion

        #region Helpers

        private void SaveConstruct(AutomationConstruct Construct)
        {
            // An existing record with this ID and type decides between update and insert. The
            // notification handlers save through here.
            if (m_DataManager.GetRecord(Construct.ID, Construct.Type) == null)
                m_DataManager.CreateRecord(Construct);
            else
                m_DataManager.UpdateRecord(Construct, string.Empty);
        }

        #endregion
    }
}
