/*
 * Drives an ExecutionServer and a ManagementServer wired in-process by LocalServers. The tests
 * call the bridge as a client would, then check running-instance lists, metrics, the messages
 * queued for a client connection and the rows written to belvenexconstructs. Each fact gets its
 * own LocalServers and so its own database. CreateWorkflowOnAgent stores an agent that no client
 * ever connects as, so task items end NotConnected and their workflow ends Failed. Licensing is
 * set by individual facts through LocalServers or LicensingManagerCOMWrapper and is cleared by
 * LocalServers.Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelveNex.BPAServer;
using BelveNex.Constructs.v11;
using BelveNex.Constructs.v11.Licensing;
using BelveNex.Licensing;
using BelveNex.Messages.WCF;
using BelveNex.Utilities.v11;
using Xunit;

namespace BPAServer.Tests
{
    public class ExecutionServerTests : IDisposable
    {
        private readonly LocalServers m_Servers = new LocalServers();

        public void Dispose()
        {
            m_Servers.Dispose();
        }

        /// <summary>
        /// The breakpoint list is keyed by the workflow ID, and its Before breakpoint on ITEM1
        /// holds the run before the first task. Single asserts that exactly one instance ID comes
        /// back.
        /// </summary>
        private string StartWithBreakpointOnFirstItem(WorkFlowConstruct theWorkflow)
        {
            var theBreakpoints = new Dictionary<string, List<WorkflowBreakpoint>>
            {
                { theWorkflow.ID, new List<WorkflowBreakpoint> { new WorkflowBreakpoint { WorkflowItemID = "ITEM1", Type = BreakpointType.Before } } }
            };
            return m_Servers.Bridge.StartWorkflowFromGUIRequested(theWorkflow, theBreakpoints, null, "C1", false, "TX1", null).Single();
        }

        [Fact]
        public void AWorkflowPausesAtItsBreakpointAndFailsWhenItsAgentIsNotConnected()
        {
            // C1 has to be connected and subscribed to execution events before the start, or none
            // of this run's events would be queued for it.
            m_Servers.ManagementServer.AddClientConnection("C1", ClientType.ManagementConsole);
            m_Servers.ManagementServer.ModifySubscription("C1", EventTypes.ExecutionEvent, EventSubscriptionTypes.All);
            WorkFlowConstruct theWorkflow = m_Servers.CreateWorkflowOnAgent();

            string theInstanceID = StartWithBreakpointOnFirstItem(theWorkflow);

            RunningWorkflowItemInstanceInfo theRunning = m_Servers.Bridge.RunningWorkflowInstancesRequested().Single();
            Assert.Equal(theInstanceID, theRunning.WorkflowInstanceID);
            Assert.Equal(WorkFlowItemExecutionStatus.Paused, theRunning.Status);
            // While the run is paused, the task list, the agent's instance list and the agent
            // metrics each count two running item instances.
            Assert.Equal(2, m_Servers.Bridge.RunningTaskInstancesRequested().Count);
            Assert.Equal(2, m_Servers.Bridge.GetInstancesRunningOnAgentRequested(LocalServers.AgentID).Count);
            Assert.Equal(2, m_Servers.Bridge.GetAllAgentMetricsRequested().Single().RunningItemInstances);

            // Stepping releases ITEM1. No agent connection exists, so the item cannot run on its
            // agent and the whole run ends.
            m_Servers.Bridge.StepWorkflowItemRequested(theInstanceID, "ITEM1");

            Assert.Empty(m_Servers.Bridge.RunningWorkflowInstancesRequested());
            Assert.Equal(0, m_Servers.Bridge.GetExecutionServerMetricsRequested().RunningTaskInstances);
            List<RunningWorkflowItemInstanceInfo> theSent = m_Servers.ManagementServer.QueryMessageQueue("C1").NotifyOfExecutionEventLoggedMessages.Select(theMessage => theMessage.Info).ToList();
            // The order is checked exactly: Queued, then Paused at the breakpoint, then Running,
            // then NotConnected twice.
            Assert.Equal(new[] { WorkFlowItemExecutionStatus.Queued, WorkFlowItemExecutionStatus.Paused, WorkFlowItemExecutionStatus.Running, WorkFlowItemExecutionStatus.NotConnected, WorkFlowItemExecutionStatus.NotConnected },
                theSent.Where(theInfo => theInfo.WorkflowItemID == "ITEM1").Select(theInfo => theInfo.Status).ToArray());
            Assert.Equal(WorkFlowItemExecutionStatus.Failed, theSent.Last(theInfo => theInfo.WorkflowInstanceID == theInstanceID).Status);
            // ConstructType is cast to int to match the stored column. The check uses >= because
            // the stored ExecutionEvent rows must at least cover every message sent to C1.
            Assert.True(Convert.ToInt64(m_Servers.Database.Scalar("SELECT COUNT(*) FROM belvenexconstructs WHERE ConstructType = " + (int)ConstructType.ExecutionEvent)) >= theSent.Count);
        }

        [Fact]
        public void PauseResumeAndStopChangeWhatIsRunning()
        {
            WorkFlowConstruct theWorkflow = m_Servers.CreateWorkflowOnAgent();
            string theFirst = StartWithBreakpointOnFirstItem(theWorkflow);
            string theSecond = StartWithBreakpointOnFirstItem(theWorkflow);
            // Both instances start paused at ITEM1. theSecondItem is the last task instance listed
            // for the second run.
            string theSecondItem = m_Servers.Bridge.RunningTaskInstancesRequested().Last(theItem => theItem.WorkflowInstanceID == theSecond).WorkflowItemInstanceID;

            m_Servers.Bridge.PauseWorkflowItemInstanceRequested(theSecond, theSecondItem);
            Assert.Equal(WorkFlowItemExecutionStatus.Paused, m_Servers.Bridge.RunningTaskInstancesRequested().Single(theItem => theItem.WorkflowItemInstanceID == theSecondItem).Status);

            // The first run is resumed past its breakpoint and ends, so only the second one
            // remains running.
            m_Servers.Bridge.ResumeWorkflowInstanceRequested(theFirst);
            Assert.Equal(new[] { theSecond }, m_Servers.Bridge.RunningWorkflowInstancesRequested().Select(theInfo => theInfo.WorkflowInstanceID));

            m_Servers.Bridge.StopWorkflowInstanceRequested(theSecond);
            Assert.Empty(m_Servers.Bridge.RunningWorkflowInstancesRequested());

            // Afterwards no workflow instance is left running.
            m_Servers.Bridge.ResumeFailedWorkflowRequested(theWorkflow.ID);
            Assert.Equal(0, m_Servers.Bridge.GetExecutionServerMetricsRequested().RunningWorkflowInstances);
            // Both runs are stored as Instance constructs of 'Nightly' with the Failed result
            // code, the stopped one as well as the one that ended by itself, so the count is 2.
            Assert.Equal(2L, Convert.ToInt64(m_Servers.Database.Scalar("SELECT COUNT(*) FROM belvenexconstructs WHERE ConstructType = " + (int)ConstructType.Instance + " AND ConstructData LIKE '%Nightly%' AND ConstructData LIKE '%<ResultCode>" + (int)AutomationObjectRunResultType.Failed + "</ResultCode>%'")));
        }

        [Fact]
        public void AUserWithoutRunRightsStartsNothingAndStoresNothingWhateverFolderTheCallerNames()
        {
            // A valid key with security enabled, so starting a workflow on behalf of a user is
            // checked against that user's rights.
            LicensingManagerCOMWrapper.SetReportedLicenseKeyInfo(new LicenseKeyInfo { IsKeyValid = true, SecurityEnabled = true });
            m_Servers.Store.CreateRecord(new UserConstruct { ID = "U1", Name = "bob" });
            m_Servers.Store.CreateRecord(new FolderConstruct { ID = "F1", Name = "Runnable" });
            // The permission's GroupID is the user's own ID, giving U1 run rights on folder F1.
            m_Servers.Store.CreateRecord(new ItemPermissionsConstruct { ID = "P1", ParentID = "F1", GroupID = "U1", RunPermission = true });
            WorkFlowConstruct theWorkflow = m_Servers.CreateWorkflowOnAgent();
            m_Servers.Store.CreateRecord(theWorkflow);
            UserConstruct theUser = new UserConstruct { ID = "U1" };

            // A workflow ID with no stored record starts nothing, and the start also leaves no
            // record behind.
            Assert.Empty(m_Servers.Bridge.StartWorkflowFromGUIRequested(new WorkFlowConstruct { ID = "UNKNOWN" }, null, null, "C1", false, "TX1", theUser));
            Assert.Null(m_Servers.Store.GetRecord("UNKNOWN", ConstructType.Workflow));
            // Only the caller's copy gets F1. The stored workflow still has no parent, so the
            // start is refused.
            theWorkflow.ParentID = "F1";
            Assert.Empty(m_Servers.Bridge.StartWorkflowFromGUIRequested(theWorkflow, null, null, "C1", false, "TX2", theUser));

            // Once the stored record carries F1, the same call starts exactly one instance.
            m_Servers.Store.UpdateRecord(theWorkflow, string.Empty);
            Assert.Single(m_Servers.Bridge.StartWorkflowFromGUIRequested(theWorkflow, null, null, "C1", false, "TX3", theUser));
        }

        [Fact]
        public void AnInstanceOfAWorkflowWithNoStoredRecordIsStillRecorded()
        {
            LoggingManager theLoggingManager = new LoggingManager { DataManager = m_Servers.Store, CommBridge = m_Servers.Bridge };

            // ConstructID names a workflow that has no stored record, yet the instance is still
            // stored under I1.
            theLoggingManager.LogInstanceStartEvent(new RunningWorkflowItemInstanceInfo { WorkflowInstanceID = "I1", WorkflowItemInstanceID = "I1", ConstructID = "REMOVED", ConstructType = ConstructType.Workflow }, "C1");

            Assert.NotNull(m_Servers.Store.GetInstance("I1"));
        }

        [Fact]
        public void RenamingAnAgentStoresTheNameAndItsAuditEvent()
        {
            // Auditing is licensed so that the rename writes an AgentRenamed general event.
            LocalServers.LicenseAuditTracking();
            // Called only to store the agent; the workflow it returns is not used.
            m_Servers.CreateWorkflowOnAgent();

            RenameConstructResponseMessage theResponse = m_Servers.Bridge.RenameAgentRequested(new AgentConstruct { ID = LocalServers.AgentID, Name = "Agent Renamed" }, string.Empty, "C1");

            Assert.True(theResponse.ResponseResult);
            Assert.Equal("Agent Renamed", m_Servers.Store.GetRecord(LocalServers.AgentID, ConstructType.Agent).Name);
            Assert.Equal(1L, Convert.ToInt64(m_Servers.Database.Scalar("SELECT COUNT(*) FROM belvenexconstructs WHERE ConstructType = " + (int)ConstructType.GeneralEvent + " AND ConstructData LIKE '%<EventType>AgentRenamed</EventType>%'")));
            // An agent ID with no stored record makes the rename report false.
            Assert.False(m_Servers.Bridge.RenameAgentRequested(new AgentConstruct { ID = "missing", Name = "x" }, string.Empty, "C1").ResponseResult);
        }

        [Fact]
        public void DataStoreCallsReportOnARealAndAnUnreachableDatabase()
        {
            using (TestDatabase theEmpty = new TestDatabase())
            {
                // The flags start at the opposite of the expected answers, so the asserts show
                // that the call wrote both of them.
                bool bCouldConnect = false, bTablesExist = true;
                m_Servers.Bridge.QueryDoTablesExist(DataStoreType.MySql, theEmpty.ConnectionString, ref bCouldConnect, ref bTablesExist);
                Assert.True(bCouldConnect);
                Assert.False(bTablesExist);

                m_Servers.Bridge.CreateDatabaseTablesRequested(DataStoreType.MySql, theEmpty.ConnectionString);
                m_Servers.Bridge.QueryDoTablesExist(DataStoreType.MySql, theEmpty.ConnectionString, ref bCouldConnect, ref bTablesExist);
                Assert.True(bTablesExist);

                m_Servers.Store.CreateRecord(new AgentConstruct { ID = "MIGRATED" });
                // The asserts show that after the call the MIGRATED row, created in the servers'
                // database, is present in the database named first.
                m_Servers.Bridge.MigrateFromPreviousToCurrentDataStoreRequested(DataStoreType.MySql, theEmpty.ConnectionString, DataStoreType.MySql, m_Servers.Database.ConnectionString);
                Assert.Equal(1L, Convert.ToInt64(theEmpty.Scalar("SELECT COUNT(*) FROM belvenexconstructs WHERE ID = 'MIGRATED'")));
            }

            Assert.True(m_Servers.Bridge.TestDataStoreConnectionRequested(DataStoreType.MySql, m_Servers.Database.ConnectionString));
            Assert.False(m_Servers.Bridge.TestDataStoreConnectionRequested(DataStoreType.MySql, "Server=127.0.0.1;Port=" + TestDatabase.FreePort() + ";Uid=bpa;Pwd=bpa;"));
            // An Oracle connection cannot be opened here, and the test reports false instead of
            // throwing.
            Assert.False(m_Servers.Bridge.TestDataStoreConnectionRequested(DataStoreType.Oracle, "Data Source=127.0.0.1/xe"));
        }

        [Fact]
        public void LicenceCallsAnswerRefused()
        {
            Assert.False(m_Servers.Bridge.ApplyLicenseKeyRequested(new ApplyLicenseKeyRequestMessage { LicenseKey = "ANY-KEY", MessageID = "M1" }).ResponseResult);
            GetLicenseKeyInfoResponseMessage theInfo = m_Servers.Bridge.GetLicenseKeyInfoRequested(new GetLicenseKeyInfoRequestMessage { MessageID = "M2" });
            Assert.False(theInfo.LicenseKeyInfo.IsKeyValid);
            // Even a refused info request echoes the request's MessageID as ResponseToMessageID.
            Assert.Equal("M2", theInfo.ResponseToMessageID);
            Assert.False(m_Servers.Bridge.GetTrialLicenseKeyRequested(new GetTrialLicenseKeyRequestMessage()).ResponseResult);
        }

        [Fact]
        public void AgentTriggersComeFromStoredWorkflowsOfLicensedTypesOnly()
        {
            WorkFlowConstruct theWorkflow = m_Servers.CreateWorkflowOnAgent();
            theWorkflow.Triggers.Add(new WorkFlowTriggerConstruct { ID = "TRIG1", ConstructID = "TR1", AgentID = LocalServers.AgentID, TriggerType = TriggerType.Time_and_Date });
            theWorkflow.Triggers.Add(new WorkFlowTriggerConstruct { ID = "TRIG2", ConstructID = "TR2", AgentID = LocalServers.AgentID, TriggerType = TriggerType.File_System });
            // The triggers reach the execution server only through WorkflowsModified. The workflow
            // itself is never stored.
            m_Servers.Bridge.WorkflowsModified(new List<WorkFlowConstruct> { theWorkflow });

            // No licence is set yet, so no trigger type is licensed and no trigger comes back.
            Assert.Empty(m_Servers.Bridge.GetTriggersAssignedToAgentRequested(LocalServers.AgentID));

            LocalServers.LicenseAuditTracking(TriggerType.Time_and_Date);
            // Only the Time_and_Date trigger qualifies. The ID returned is its ConstructID TR1,
            // not the item ID TRIG1.
            Assert.Equal(new[] { "TR1" }, m_Servers.Bridge.GetTriggersAssignedToAgentRequested(LocalServers.AgentID).Select(theTrigger => theTrigger.ID));
        }

        [Fact]
        public void OwnPropertiesOverrideTheServersOnlyWhereSpecifiedAndInheritNothing()
        {
            m_Servers.Store.CreateRecord(new WorkflowPropertiesConstruct { ID = "WP1", ParentID = InfoManagerConstants.SERVER_PROPERTIES_ID, Timeout = 5 });
            m_Servers.Store.CreateRecord(new WorkflowPropertiesConstruct { ID = "WP2", ParentID = "W1", Timeout = 9, TimeoutPropertiesSpecified = true });
            WorkflowPropertiesConstruct theWorkflowProperties = m_Servers.ExecutionServer.GetCompositeWorkflowProperties("W1", InfoManagerConstants.SERVER_PROPERTIES_ID, null);
            // W1's own record specifies its timeout group, so 9 replaces the server's 5 and the
            // timeout inheritance path stays empty. Priority was not specified, so it is inherited
            // and its path is not empty.
            Assert.Equal(9, theWorkflowProperties.Timeout);
            Assert.Equal(string.Empty, theWorkflowProperties.TimeoutPropertiesInheritancePath);
            Assert.NotEqual(string.Empty, theWorkflowProperties.PriorityPropertiesInheritancePath);

            m_Servers.Store.CreateRecord(new TaskPropertiesConstruct { ID = "TP1", ParentID = InfoManagerConstants.SERVER_PROPERTIES_ID, TaskExecutionSpeed = 3, CanStopTask = true });
            m_Servers.Store.CreateRecord(new TaskPropertiesConstruct { ID = "TP2", ParentID = "T1", MaxTaskInstances = 4, TaskExecutionSpeed = 8, PriorityPropertiesSpecified = true });
            TaskPropertiesConstruct theTaskProperties = m_Servers.ExecutionServer.GetCompositeTaskProperties("T1", null, null, InfoManagerConstants.SERVER_PROPERTIES_ID, null);
            // The asserts show how T1's record (priority specified) merges with the server record:
            // MaxTaskInstances 4 comes from T1, but TaskExecutionSpeed is the server's 3, not T1's
            // 8, and CanStopTask also comes from the server.
            Assert.Equal(4, theTaskProperties.MaxTaskInstances);
            Assert.Equal(3, theTaskProperties.TaskExecutionSpeed);
            Assert.True(theTaskProperties.CanStopTask);
            Assert.Equal(string.Empty, theTaskProperties.PriorityPropertiesInheritancePath);
        }

        [Fact]
        public void ModifiedPropertiesAreKeptAndTheStatusIsUp()
        {
            ExecutionServerPropertiesConstruct theDefaults = m_Servers.Bridge.GetExecutionServerPropertiesRequested();
            Assert.NotNull(theDefaults);

            theDefaults.Name = "Changed";
            // The ServerPropertiesConstruct given here is stored under its own ID, so it can be
            // read back from Store with VersionTrimValue 7.
            m_Servers.Bridge.ExecutionServerPropertiesModified(theDefaults, new ServerPropertiesConstruct { ID = "{F910794D-0969-409d-9096-BB9A5BF3D5FE}", VersionTrimValue = 7 });

            Assert.Equal("Changed", m_Servers.Bridge.GetExecutionServerPropertiesRequested().Name);
            Assert.Equal(7, m_Servers.Store.GetServerProperties("{F910794D-0969-409d-9096-BB9A5BF3D5FE}").VersionTrimValue);
            Assert.True(m_Servers.Bridge.RetrieveExecutionServerStatusRequested());
            // No agent has connected, so the list is empty.
            Assert.Empty(m_Servers.Bridge.GetConnectedAgentInfoListRequested());
        }
    }
}
