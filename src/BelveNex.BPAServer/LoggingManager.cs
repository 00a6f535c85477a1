/*
 * Turns server activity into stored log records and pushes notifications about them to connected
 * clients. Audit, credential-broker and session methods build GeneralEventConstruct records;
 * execution methods build ExecutionEventConstruct and InstanceConstruct records. The audit,
 * credential and session methods first ask the license manager whether the key is valid and audit
 * tracking is on. The execution methods skip that check and are gated only by the Enabled flag
 * inside CommitLoggingRecord. Most audit methods come in pairs: a user-ID overload resolves a
 * UserConstruct with GetUser and delegates to the overload that builds, stores and broadcasts the
 * event. DataManager and CommBridge must be assigned before logging, and the per-transaction event
 * lists and per-connection subscriptions are dictionaries guarded by locks on themselves.
 */
using System;
using System.Collections.Generic;
using BelveNex.Utilities.v11;
using BelveNex.Constructs.v11;
using BelveNex.Constructs.v11.Licensing;
using BelveNex.Licensing;

namespace BelveNex.BPAServer
{
    // Handles all the logging functionality for BPAServer
    public class LoggingManager 
    {        
        /// <summary>
        /// Write-only injection point. The data manager receives every CreateRecord, GetRecord,
        /// GetInstance and UpdateRecord call made here. It is dereferenced without a null check, so
        /// it must be assigned before the first logging call.
        /// </summary>
        public BelveNex.BPAServer.DataManager.v11.IBPAServerDataManager DataManager
        {
            set { m_DataManager = value; }
        }
        /// <summary>
        /// Optional injection. When it is left null, AllowAuditLogging and the remove/edit methods
        /// create a LicensingManagerCOMWrapper on first use and keep it in m_LicenseManager for
        /// later calls.
        /// </summary>
        public BelveNex.Licensing.LicensingManagerCOMWrapper LicenseManager
        {
            set { m_LicenseManager = value; }
        }
        /// <summary>
        /// Target of every client notification made here. In the Log* methods these calls sit
        /// inside try blocks, so a failure there never reaches the caller.
        /// </summary>
        public CommunicationBridgeBase CommBridge
        {
            set { m_CommBridge = value; }
        }
        /// <summary>
        /// Turning this off suppresses storage of every record created through CommitLoggingRecord.
        /// The license checks, GetUser lookups, client notifications and direct UpdateRecord calls
        /// in the Log* methods still run.
        /// </summary>
        public bool Enabled
        {
            set { m_LoggingEnabled = value; }
            get { return m_LoggingEnabled; }
        }

        private const bool USE_THREADING = false;

        /// <summary>
        /// Backing field for DataManager. It is used for user, record and instance lookups and for
        /// every write, and is null until the setter runs.
        /// </summary>
        private BelveNex.BPAServer.DataManager.v11.IBPAServerDataManager m_DataManager = null;
        /// <summary>
        /// Null until it is injected or lazily created. Once set, the same wrapper answers each
        /// later license query.
        /// </summary>
        private Licensing.LicensingManagerCOMWrapper m_LicenseManager = null;
        /// <summary>
        /// Backing field for CommBridge. Audit broadcasts, execution notifications and the
        /// per-subscriber sends in the subscription methods all go through it.
        /// </summary>
        private CommunicationBridgeBase m_CommBridge = null;
        // Keeps track of who wants to recieve event notifications
        private Dictionary<string, Subscription> m_Subscriptions = new Dictionary<string, Subscription>();
        /// <summary>
        /// Backing value for Enabled. It starts true, so records are stored unless a caller
        /// switches logging off.
        /// </summary>
        private bool m_LoggingEnabled = true;
        /// <summary>
        /// Pending records for the DoWork consumer. The count check and the dequeue both lock the
        /// list itself, and items leave in insertion order.
        /// </summary>
        private List<ObjectConstruct> m_Queue = new List<ObjectConstruct>();
        /// <summary>
        /// Maps a TransactionID to the execution events recorded for it while it is monitored. A
        /// key exists only between StartMonitoringTransaction and StopMonitoringTransaction. Every
        /// access locks the dictionary instance.
        /// </summary>
        private Dictionary<string, List<ExecutionEventConstruct>> m_ListOfTransactionEvents = new Dictionary<string, List<ExecutionEventConstruct>>();
        /// <summary>
        /// Set by Stop and polled by the DoWork loop, both between records and before each 100 ms
        /// idle sleep.
        /// </summary>
        private bool m_Terminated = false;
        
        public LoggingManager()
        {
        }

        public void Start()
        {
        }

        public void Stop()
        {
            // Stopping only raises the flag. A running DoWork task exits at its next check, which
            // is at most about 100 ms later while it is idle.
            m_Terminated = true;
        }

        /// <summary>
        /// Starts one background task that drains m_Queue into the data manager until Stop is
        /// called. The Task returned by StartNew is not kept, so nothing here can wait on it or
        /// observe its exceptions.
        /// </summary>
        private void DoWork()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() => 
                {
                    int numInQueue = 0;
                    int counter = 0;

                    while (!m_Terminated)
                    {
                        // The count is read under the lock and the queue is locked again to
                        // dequeue. No other method here removes items, so a positive count still
                        // means an item is present at the second lock.
                        lock (m_Queue)
                        {
                            numInQueue = m_Queue.Count;
                        }
                        if (numInQueue > 0)
                        {
                            lock (m_Queue)
                            {
                                // Taking index 0 keeps first-in, first-out order. The record is
                                // written while the lock is still held, so anything else locking
                                // m_Queue waits until CreateRecord returns.
                                ObjectConstruct constructToBeStored = m_Queue[0];
                                m_Queue.RemoveAt(0);
                                m_DataManager.CreateRecord(constructToBeStored);
                            }
                        }
                        else
                        {
                            // Idle back-off of ten sleeps of 100 ms, about one second between
                            // queue checks. m_Terminated is tested before each sleep, so Stop is
                            // honoured within about 100 ms.
                            counter = 0;
                            while (!m_Terminated &&
                                counter < 10)
                            {
                                System.Threading.Thread.Sleep(100);
                                counter++;
                            }
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Every new record passes through this method, which drops it silently when Enabled is
        /// false. Exceptions from CreateRecord propagate to the caller, and each caller decides
        /// whether to swallow them.
        /// </summary>
        private void CommitLoggingRecord(ObjectConstruct RecordToCommit)
        {
                if (m_LoggingEnabled == true)
                {
                    m_DataManager.CreateRecord(RecordToCommit);
                }
        }

        /// <summary>
        /// Never returns null. A known ID yields the stored user, and an unknown ID yields a
        /// placeholder that keeps that ID with the localized unknown-user name. A null or empty ID
        /// yields a placeholder with an empty ID. The UserConstruct overloads dereference their
        /// user at once, so this guarantee is what lets the string-ID overloads accept missing
        /// users.
        /// </summary>
        private UserConstruct GetUser(string UserID)
        {
            UserConstruct toReturn = null;

            if (!string.IsNullOrEmpty(UserID))
            {
                // The cast assumes GetRecord returns a UserConstruct for ConstructType.User. A
                // null result falls through to the placeholder below.
                toReturn = (UserConstruct)m_DataManager.GetRecord(UserID, ConstructType.User);
                if (toReturn == null)
                {
                    toReturn = new UserConstruct();
                    toReturn.ID = UserID;
                    toReturn.Name = BelveNex.BPAServer.ResourceStrings.LoggingStrings.UnknownUsername;
                }
            }
            else
            {
                // For an empty or null ID the data manager is not consulted at all. The
                // placeholder carries an empty ID rather than null.
                toReturn = new UserConstruct();
                toReturn.ID = string.Empty;
                toReturn.Name = BelveNex.BPAServer.ResourceStrings.LoggingStrings.UnknownUsername;
            }

            return toReturn;
        }

        /// <summary>
        /// Returns true only when the key reported by the license manager is valid and its
        /// AuditTrackingEnabled flag is set. The license is queried on every call, not cached. The
        /// string-ID overloads therefore query it twice: once themselves and once in the overload
        /// they delegate to.
        /// </summary>
        private bool AllowAuditLogging()
        {
            LicenseKeyInfo license = null;
            if (m_LicenseManager == null)
            {
                // Lazily creates the wrapper when none was injected. The instance is stored in
                // m_LicenseManager and reused afterwards.
                m_LicenseManager = new Licensing.LicensingManagerCOMWrapper();
            }

            m_LicenseManager.GetLicenseKeyInfo(out license);

            if (!license.IsKeyValid)
                return false;

            if (license.AuditTrackingEnabled)
                return true;

            return false;
        }

        /// <summary>
        /// Chooses the key under which an instance record is stored and found. A workflow-level
        /// item (WorkFlow type with no ConstructID) uses WorkflowInstanceID, and anything else uses
        /// WorkflowItemInstanceID. For example, a workflow start with an empty ConstructID maps to
        /// the workflow instance, while a task inside that workflow maps to its own item instance.
        /// </summary>
        private string GetInstanceID(RunningWorkflowItemInstanceInfo ItemInstanceInfo)
        {
            string instanceID = string.Empty;

            // Both conditions are needed. A WorkFlow-type item that names a ConstructID is treated
            // as an item and keyed by its item instance ID.
            if (ItemInstanceInfo.ConstructType == ConstructType.WorkFlow &&
                string.IsNullOrEmpty(ItemInstanceInfo.ConstructID))
            {
                instanceID = ItemInstanceInfo.WorkflowInstanceID;
            }
            else
            {
                instanceID = ItemInstanceInfo.WorkflowItemInstanceID;
            }

            return instanceID;
        }

        /// <summary>
        /// The lookup goes by InstanceID alone. A null result means no instance record exists yet,
        /// which LogInstanceStartEvent treats as the cue to create one.
        /// </summary>
        private InstanceConstruct GetInstance(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string InstanceID)
        {
            return m_DataManager.GetInstance(InstanceID);
        }


        #region Credential Broker Logging

        /// <summary>
        /// Records a credential broker failure with no user, session or construct attached. It is
        /// stored but not broadcast to clients, and storage errors are swallowed.
        /// </summary>
        public void LogCredentialBrokerErrorEvent(string message)
        {
            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            // Timestamps here and throughout use DateTime.UtcNow, so stored EventDateTime,
            // StartDateTime and LastChanged values are UTC.
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.EventType = GeneralEventCode.CredentialBrokerError;
            generalEvent.EventText = message;
            generalEvent.StatusType = EventStatusType.Error;

            try
            {
                this.CommitLoggingRecord(generalEvent);
            }
            catch (Exception e)
            {

            }
        }
        /// <summary>
        /// Stores a credential broker error, then sends it as a GeneralEvent to the given
        /// connection. The stored text is the message with newline characters trimmed from both
        /// ends. The sent text is the untrimmed message plus a localized detail line.
        /// </summary>
        public void LogCredentialBrokerClientErrorEvent(string message, string connectionID)
        {
            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.EventType = GeneralEventCode.CredentialBrokerError;
            // Trim removes any of the characters in Environment.NewLine from both ends, so "Vault
            // locked\r\n" is stored as "Vault locked".
            generalEvent.EventText = message.Trim(Environment.NewLine.ToCharArray());
            generalEvent.StatusType = EventStatusType.Error;

            try
            {
                this.CommitLoggingRecord(generalEvent);

                // The separator avoids a space after a line break. "Failed\r\n" is followed
                // directly by the detail text, while "Failed" becomes "Failed " plus the detail.
                // EventText is replaced only after the commit call returns, and a commit exception
                // skips this send entirely.
                string separator = message.EndsWith(Environment.NewLine) ? string.Empty : " ";
                generalEvent.EventText = message + separator + BelveNex.BPAServer.ResourceStrings.LoggingStrings.CredentialBrokerClientErrorDetailMessage;
                // Sent with EventTypes.GeneralEvent, whereas the audit methods below send
                // EventTypes.AuditEvent.
                m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.GeneralEvent, connectionID);
            }
            catch (Exception e)
            {

            }

        }

        /// <summary>
        /// Resolves userID through GetUser so that a missing or empty ID still yields a non-null
        /// user, then delegates. The license check runs here and again in the delegated overload.
        /// </summary>
        public void LogObjectConstructAddEvent(ObjectConstruct objectConstruct, string userID, string connectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct userConstruct = GetUser(userID);
            this.LogObjectConstructAddEvent(objectConstruct, userConstruct, connectionID);

        }
        /// <summary>
        /// Logs creation of a credential or vault connection. userConstruct must not be null
        /// because its ID and Name are read before any check. A null objectConstruct produces no
        /// record and no notification. A construct of any other type is still committed and sent,
        /// with EventType and EventText left as GeneralEventConstruct initializes them.
        /// </summary>
        public void LogObjectConstructAddEvent(ObjectConstruct objectConstruct, UserConstruct userConstruct, string connectionID)
        {
            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.UserID = userConstruct.ID;
            generalEvent.SessionID = connectionID;
            string userName = userConstruct.Name;

            if (objectConstruct != null)
            {
                generalEvent.PrimaryConstructID = objectConstruct.ID;
                // Each case pairs an event code with a localized format taking {0} the object's
                // name and {1} the acting user's name.
                switch (objectConstruct.Type)
                {
                    case ConstructType.Credential:
                        generalEvent.EventType = GeneralEventCode.CredentialCreated;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.CredentialCreated, objectConstruct.Name, userName);
                        break;
                    case ConstructType.VaultConnection:
                        generalEvent.EventType = GeneralEventCode.VaultConnectionCreated;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.VaultConnectionCreated, objectConstruct.Name, userName);
                        break;
                }

                // Commit and broadcast share one try block, so a storage exception also cancels
                // the client notification. Every exception is swallowed, and the caller never sees
                // it.
                try
                {
                    this.CommitLoggingRecord(generalEvent);

                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, connectionID);
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// Same user resolution as the add overload, here for removal of a credential or vault
        /// connection.
        /// </summary>
        public void LogObjectConstructRemoveEvent(ObjectConstruct objectConstruct, string userID, string connectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct userConstruct = GetUser(userID);
            this.LogObjectConstructRemoveEvent(objectConstruct, userConstruct, connectionID);

        }
        /// <summary>
        /// Mirrors the add overload with the Removed event codes. The same null rules apply:
        /// userConstruct must be non-null, and a null objectConstruct logs nothing.
        /// </summary>
        public void LogObjectConstructRemoveEvent(ObjectConstruct objectConstruct, UserConstruct userConstruct, string connectionID)
        {
            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.UserID = userConstruct.ID;
            generalEvent.SessionID = connectionID;
            if (m_LicenseManager == null)
            {
                m_LicenseManager = new Licensing.LicensingManagerCOMWrapper();
            }

            LicenseKeyInfo license = null;
            m_LicenseManager.GetLicenseKeyInfo(out license);

            bool useRecycleBin = license.RecycleBinEnabled;
            string userName = userConstruct.Name;

            if (objectConstruct != null)
            {
                generalEvent.PrimaryConstructID = objectConstruct.ID;
                // Credentials and vault connections each get one fixed removal wording; the
                // recycle-bin wording switch exists only in LogRemoveEvent.
                switch (objectConstruct.Type)
                {
                    case ConstructType.Credential:
                        generalEvent.EventType = GeneralEventCode.CredentialRemoved;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.CredentialRemoved, objectConstruct.Name, userName);
                        break;
                    case ConstructType.VaultConnection:
                        generalEvent.EventType = GeneralEventCode.VaultConnectionRemoved;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.VaultConnectionRemoved, objectConstruct.Name, userName);
                        break;
                }

                try
                {
                    this.CommitLoggingRecord(generalEvent);

                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, connectionID);
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// Resolves the user, then delegates to the edit overload for credentials and vault
        /// connections.
        /// </summary>
        public void LogObjectConstructEditEvent(ObjectConstruct objectConstruct, string userID, string connectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct userConstruct = GetUser(userID);
            this.LogObjectConstructEditEvent(objectConstruct, userConstruct, connectionID);
        }
        /// <summary>
        /// Mirrors the add overload with the Modified event codes and the same null rules.
        /// </summary>
        public void LogObjectConstructEditEvent(ObjectConstruct objectConstruct, UserConstruct userConstruct, string connectionID)
        {
            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.UserID = userConstruct.ID;
            generalEvent.SessionID = connectionID;
            if (m_LicenseManager == null)
            {
                m_LicenseManager = new Licensing.LicensingManagerCOMWrapper();
            }

            LicenseKeyInfo license = null;
            m_LicenseManager.GetLicenseKeyInfo(out license);

            bool useRecycleBin = license.RecycleBinEnabled;
            string userName = userConstruct.Name;

            if (objectConstruct != null)
            {
                generalEvent.PrimaryConstructID = objectConstruct.ID;
                // The format arguments are the object's name and the acting user's name, in that
                // order, as for add and remove.
                switch (objectConstruct.Type)
                {
                    case ConstructType.Credential:
                        generalEvent.EventType = GeneralEventCode.CredentialModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.CredentialModified, objectConstruct.Name, userName);
                        break;
                    case ConstructType.VaultConnection:
                        generalEvent.EventType = GeneralEventCode.VaultConnectionModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.VaultConnectionModified, objectConstruct.Name, userName);
                        break;
                }

                try
                {
                    this.CommitLoggingRecord(generalEvent);

                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, connectionID);
                }
                catch (Exception e)
                {

                }

            }
        }

        #endregion

        #region Audit Logging
        /// <summary>
        /// Resolves the acting user for the creation of an automation construct, then delegates.
        /// </summary>
        public void LogAddEvent(AutomationConstruct theConstruct, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogAddEvent(theConstruct, user, ConnectionID);
        }
        /// <summary>
        /// Logs creation of an automation construct, choosing the event code from
        /// theConstruct.Type. User must be non-null. A null construct produces nothing, while an
        /// unhandled type is still committed and sent without a chosen event code.
        /// </summary>
        public void LogAddEvent(AutomationConstruct theConstruct, UserConstruct User, string ConnectionID)
        {
            
            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.UserID = User.ID;
            generalEvent.SessionID = ConnectionID;
            string userName = User.Name;

            if (theConstruct != null)
            {
                generalEvent.PrimaryConstructID = theConstruct.ID;
                // Nine construct types are handled: folder, workflow, task, trigger, user, user
                // group, agent, agent group and process. Each format receives the construct name,
                // and all but the agent case also receive the acting user's name.
                switch (theConstruct.Type)
                {
                    case ConstructType.Folder:
                        generalEvent.EventType = GeneralEventCode.FolderCreated;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.FolderCreated, theConstruct.Name, userName);
                        break;
                    case ConstructType.WorkFlow:
                        generalEvent.EventType = GeneralEventCode.WorkflowCreated;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.WorkflowCreated, theConstruct.Name, userName);
                        break;
                    case ConstructType.Task:
                        generalEvent.EventType = GeneralEventCode.TaskCreated;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TaskCreated, theConstruct.Name, userName);
                        break;
                    case ConstructType.Trigger:
                        generalEvent.EventType = GeneralEventCode.TriggerCreated;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TriggerCreated, theConstruct.Name, userName);
                        break;
                    case ConstructType.User:
                        generalEvent.EventType = GeneralEventCode.UserCreated;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserCreated, theConstruct.Name, userName);
                        break;
                    case ConstructType.UserGroup:
                        generalEvent.EventType = GeneralEventCode.UserGroupCreated;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserGroupCreated, theConstruct.Name, userName);
                        break;
                    // The agent registration text is formatted with the agent name only, though
                    // UserID is still stored on the event.
                    case ConstructType.Agent:
                        generalEvent.EventType = GeneralEventCode.AgentRegistered;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentRegistered, theConstruct.Name);
                        break;
                    case ConstructType.AgentGroup:
                        generalEvent.EventType = GeneralEventCode.AgentGroupCreated;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentGroupCreated, theConstruct.Name, userName);
                        break;
                    case ConstructType.Process:
                        generalEvent.EventType = GeneralEventCode.ProcessCreated;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.ProcessCreated, theConstruct.Name, userName);
                        break;
                }

                // As in the other inline audit methods, a storage exception skips the AuditEvent
                // broadcast, and both failures are swallowed.
                try
                {
                    this.CommitLoggingRecord(generalEvent);

                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
                }
                catch (Exception e)
                {

                }

            }
        }
        /// <summary>
        /// Resolves the acting user for a removal, then delegates.
        /// </summary>
        public void LogRemoveEvent(AutomationConstruct theConstruct, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogRemoveEvent(theConstruct, user, ConnectionID);
        }
        /// <summary>
        /// Logs removal of an automation construct. For workflows, tasks, triggers and processes
        /// the wording depends on whether the license enables the recycle bin, while the event code
        /// stays the same. Folders, users, user groups, agents and agent groups use a single
        /// wording.
        /// </summary>
        public void LogRemoveEvent(AutomationConstruct theConstruct, UserConstruct User, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.UserID = User.ID;
            generalEvent.SessionID = ConnectionID;
            // License info is fetched again here, in addition to the fetch inside
            // AllowAuditLogging, to read RecycleBinEnabled. A manager created here is kept for
            // later calls.
            if (m_LicenseManager == null)
            {
                m_LicenseManager = new Licensing.LicensingManagerCOMWrapper();
            }

            LicenseKeyInfo license = null;
            m_LicenseManager.GetLicenseKeyInfo(out license);

            bool useRecycleBin = license.RecycleBinEnabled;
            string userName = User.Name;

            if (theConstruct != null)
            {
                generalEvent.PrimaryConstructID = theConstruct.ID;
                switch (theConstruct.Type)
                {
                    case ConstructType.Folder:
                        generalEvent.EventType = GeneralEventCode.FolderRemoved;
                        generalEvent.EventText = string.Format(
                            ResourceStrings.LoggingStrings.FolderRemoved,
                            theConstruct.Name,
                            userName);
                        break;
                    case ConstructType.WorkFlow:
                        generalEvent.EventType = GeneralEventCode.WorkflowRemoved;
                        // Example: with RecycleBinEnabled true, removing workflow "Nightly"
                        // records WorkflowRemoved with the RemovedToRecycleBin wording. With it
                        // false, the same code gets the plain removed wording.
                        if (useRecycleBin)
                        { generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.WorkflowRemovedToRecycleBin, theConstruct.Name, userName); }
                        else
                        { generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.WorkflowRemoved, theConstruct.Name, userName); }
                        break;
                    case ConstructType.Task:
                        generalEvent.EventType = GeneralEventCode.TaskRemoved;
                        if (useRecycleBin)
                        { generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TaskRemovedToRecycleBin, theConstruct.Name, userName); }
                        else
                        { generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TaskRemoved, theConstruct.Name, userName); }
                        break;
                    case ConstructType.Trigger:
                        generalEvent.EventType = GeneralEventCode.TriggerRemoved;
                        if (useRecycleBin)
                        { generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TriggerRemovedToRecycleBin, theConstruct.Name, userName);}
                        else
                        { generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TriggerRemoved, theConstruct.Name, userName); }
                        break;
                    case ConstructType.User:
                        generalEvent.EventType = GeneralEventCode.UserRemoved;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserRemoved, theConstruct.Name, userName);
                        break;
                    case ConstructType.UserGroup:
                        generalEvent.EventType = GeneralEventCode.UserGroupRemoved;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserGroupRemoved, theConstruct.Name, userName);
                        break;
                    case ConstructType.Agent:
                        generalEvent.EventType = GeneralEventCode.AgentRemoved;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentRemoved, theConstruct.Name, userName);
                        break;
                    case ConstructType.AgentGroup:
                        generalEvent.EventType = GeneralEventCode.AgentGroupRemoved;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentGroupRemoved, theConstruct.Name, userName);
                        break;
                    case ConstructType.Process:
                        generalEvent.EventType = GeneralEventCode.ProcessRemoved;
                        if(useRecycleBin)
                        { generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.ProcessRemovedToRecycleBin, theConstruct.Name, userName); }
                        else
                        { generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.ProcessRemoved, theConstruct.Name, userName); }
                        break;
                }

                try
                {
                    this.CommitLoggingRecord(generalEvent);

                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
                }
                catch (Exception e)
                {

                }

            }

        }
        /// <summary>
        /// Resolves the acting user for a rename, then delegates with the previous name.
        /// </summary>
        public void LogRenameEvent(AutomationConstruct theConstruct, string OldName, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogRenameEvent(theConstruct, OldName, user, ConnectionID);
        }
        /// <summary>
        /// Logs a rename. theConstruct must already carry the new name, since OldName is the only
        /// source of the previous one. A null construct logs nothing.
        /// </summary>
        public void LogRenameEvent(AutomationConstruct theConstruct, string OldName, UserConstruct User, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.UserID = User.ID;
            generalEvent.SessionID = ConnectionID;
            string userName = User.Name;

            if (theConstruct != null)
            {
                generalEvent.PrimaryConstructID = theConstruct.ID;
                // Data keeps both names in pipe-separated form. For example, renaming "Reports" to
                // "Archive" stores "Old name:Reports|New name:Archive".
                generalEvent.Data = string.Format("Old name:{0}|New name:{1}", OldName, theConstruct.Name);
                switch (theConstruct.Type)
                {
                    case ConstructType.Folder:
                        generalEvent.EventType = GeneralEventCode.FolderRenamed;
                        // The resource formats receive four arguments: {0} and {1} are both the
                        // new name, {2} the old name and {3} the acting user. A format may
                        // therefore place the new name in either of the first two slots.
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.FolderRenamed, theConstruct.Name, theConstruct.Name, OldName, userName);
                        break;
                    case ConstructType.User:
                        generalEvent.EventType = GeneralEventCode.UserRenamed;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserRenamed, theConstruct.Name, theConstruct.Name, OldName, userName);
                        break;
                    case ConstructType.WorkFlow:
                        generalEvent.EventType = GeneralEventCode.WorkFlowRenamed;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.WorkflowRenamed, theConstruct.Name, theConstruct.Name, OldName, userName);
                        break;
                    case ConstructType.Task:
                        generalEvent.EventType = GeneralEventCode.TaskRenamed;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TaskRenamed, theConstruct.Name, theConstruct.Name, OldName, userName);
                        break;
                    case ConstructType.Trigger:
                        generalEvent.EventType = GeneralEventCode.TriggerRenamed;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TriggerRenamed, theConstruct.Name, theConstruct.Name, OldName, userName);
                        break;
                    case ConstructType.UserGroup:
                        generalEvent.EventType = GeneralEventCode.UserGroupRenamed;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserGroupRenamed, theConstruct.Name, theConstruct.Name, OldName, userName);
                        break;
                    case ConstructType.Agent:
                        generalEvent.EventType = GeneralEventCode.AgentRenamed;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentRenamed, theConstruct.Name, theConstruct.Name, OldName, userName);
                        break;
                    case ConstructType.AgentGroup:
                        generalEvent.EventType = GeneralEventCode.AgentGroupRenamed;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentGroupRenamed, theConstruct.Name, theConstruct.Name, OldName, userName);
                        break;
                    case ConstructType.Process:
                        generalEvent.EventType = GeneralEventCode.ProcessRenamed;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.ProcessRenamed, theConstruct.Name, theConstruct.Name, OldName, userName);
                        break;
                }
                try
                {
                    this.CommitLoggingRecord(generalEvent);

                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
                }
                catch (Exception e)
                {

                }
            }
        }
        /// <summary>
        /// Resolves the acting user for a content edit, then delegates.
        /// </summary>
        public void LogEditEvent(AutomationConstruct theConstruct, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogEditEvent(theConstruct, user, ConnectionID);
        }
        /// <summary>
        /// Logs a content edit of an automation construct. Folder is not among the handled types
        /// here.
        /// </summary>
        public void LogEditEvent(AutomationConstruct theConstruct, UserConstruct User, string ConnectionID)
        {

            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.UserID = User.ID;
            generalEvent.SessionID = ConnectionID;
            string userName = User.Name;

            if (theConstruct != null)
            {
                generalEvent.PrimaryConstructID = theConstruct.ID;
                // Eight types are handled: workflow, task, trigger, user, user group, agent, agent
                // group and process. Each gets the construct name and acting user's name.
                switch (theConstruct.Type)
                {
                    case ConstructType.WorkFlow:
                        generalEvent.EventType = GeneralEventCode.WorkflowEdited;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.WorkflowEdited, theConstruct.Name, userName);
                        break;
                    case ConstructType.Task:
                        generalEvent.EventType = GeneralEventCode.TaskEdited;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TaskEdited, theConstruct.Name, userName);
                        break;
                    case ConstructType.Trigger:
                        generalEvent.EventType = GeneralEventCode.TriggerEdited;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TriggerEdited, theConstruct.Name, userName);
                        break;
                    case ConstructType.User:
                        generalEvent.EventType = GeneralEventCode.UserEdited;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserEdited, theConstruct.Name, userName);
                        break;
                    case ConstructType.UserGroup:
                        generalEvent.EventType = GeneralEventCode.UserGroupEdited;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserGroupEdited, theConstruct.Name, userName);
                        break;
                    case ConstructType.Agent:
                        generalEvent.EventType = GeneralEventCode.AgentEdited;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentEdited, theConstruct.Name, userName);
                        break;
                    case ConstructType.AgentGroup:
                        generalEvent.EventType = GeneralEventCode.AgentGroupEdited;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentGroupEdited, theConstruct.Name, userName);
                        break;
                    case ConstructType.Process:
                        generalEvent.EventType = GeneralEventCode.ProcessEdited;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.ProcessEdited, theConstruct.Name, userName);
                        break;
                }
                try
                {
                    this.CommitLoggingRecord(generalEvent);

                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
                }
                catch (Exception e)
                {

                }

            }

        }
        /// <summary>
        /// Resolves the acting user for a properties change, then delegates to the overload further
        /// below.
        /// </summary>
        public void LogPropertiesEditEvent(AutomationConstruct theConstruct, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogPropertiesEditEvent(theConstruct, user, ConnectionID);
        }

        /// <summary>
        /// Logs a user being added to or removed from a user group. The event code comes from
        /// generalEventCode rather than from the construct's type. The format arguments are
        /// construct.Name, parentConstruct.Name and user.Name, and user also supplies UserID.
        /// parentConstruct must be non-null whenever construct is. There is no string-ID overload.
        /// </summary>
        public void LogUserGroupPropertiesEditEvent(AutomationConstruct construct, UserGroupConstruct parentConstruct, UserConstruct user, string connectionID, GeneralEventCode generalEventCode)
        {
            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct
            {
                EventDateTime = DateTime.UtcNow,
                UserID = user.ID,
                SessionID = connectionID,
            };

            if (construct != null)
            {
                generalEvent.PrimaryConstructID = construct.ID;
                // Only UserGroupEditedUserAdded and UserGroupEditedUserRemoved set the type and
                // text. Any other code leaves them as GeneralEventConstruct initializes them, and
                // the event is still committed and sent.
                switch (generalEventCode)
                {
                    case GeneralEventCode.UserGroupEditedUserAdded:
                        generalEvent.EventType = GeneralEventCode.UserGroupEditedUserAdded;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserGroupEditedUserAdded, construct.Name, parentConstruct.Name, user.Name);
                        break;
                    case GeneralEventCode.UserGroupEditedUserRemoved:
                        generalEvent.EventType = GeneralEventCode.UserGroupEditedUserRemoved;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserGroupEditedUserRemoved, construct.Name, parentConstruct.Name, user.Name);
                        break;
                }
                try
                {
                    this.CommitLoggingRecord(generalEvent);

                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, connectionID);
                }
                catch (Exception e)
                {

                }

            }
        }

        /// <summary>
        /// Logs a properties change. The handled types match LogAddEvent, including Folder, each
        /// with the construct name and the acting user's name.
        /// </summary>
        public void LogPropertiesEditEvent(AutomationConstruct theConstruct, UserConstruct User, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.UserID = User.ID;
            generalEvent.SessionID = ConnectionID;
            string userName = User.Name;

            if (theConstruct != null)
            {
                generalEvent.PrimaryConstructID = theConstruct.ID;
                switch (theConstruct.Type)
                {
                    case ConstructType.Folder:
                        generalEvent.EventType = GeneralEventCode.FolderPropertiesModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.FolderPropertiesModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.WorkFlow:
                        generalEvent.EventType = GeneralEventCode.WorkflowPropertiesModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.WorkflowPropertiesModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.Task:
                        generalEvent.EventType = GeneralEventCode.TaskPropertiesModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TaskPropertiesModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.Trigger:
                        generalEvent.EventType = GeneralEventCode.TriggerPropertiesModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TriggerPropertiesModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.User:
                        generalEvent.EventType = GeneralEventCode.UserPropertiesModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserPropertiesModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.UserGroup:
                        generalEvent.EventType = GeneralEventCode.UserGroupPropertiesModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserGroupPropertiesModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.Agent:
                        generalEvent.EventType = GeneralEventCode.AgentPropertiesModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentPropertiesModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.AgentGroup:
                        generalEvent.EventType = GeneralEventCode.AgentGroupPropertiesModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentGroupPropertiesModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.Process:
                        generalEvent.EventType = GeneralEventCode.ProcessPropertiesModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.ProcessPropertiesModified, theConstruct.Name, userName);
                        break;
                }

                try
                {
                    this.CommitLoggingRecord(generalEvent);

                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
                }
                catch (Exception e)
                {

                }

            }
        }
        /// <summary>
        /// Resolves the acting user for a permissions change, then delegates.
        /// </summary>
        public void LogPermissionsEditEvent(AutomationConstruct theConstruct, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogPermissionsEditEvent(theConstruct, user, ConnectionID);
        }

        /// <summary>
        /// Logs a permissions change on an automation construct. The handled types match the
        /// properties overload, folders included.
        /// </summary>
        public void LogPermissionsEditEvent(AutomationConstruct theConstruct, UserConstruct User, string ConnectionID)
        {

            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.UserID = User.ID;
            generalEvent.SessionID = ConnectionID;
            string userName = User.Name;

            if (theConstruct != null)
            {
                generalEvent.PrimaryConstructID = theConstruct.ID;
                switch (theConstruct.Type)
                {
                    case ConstructType.Folder:
                        generalEvent.EventType = GeneralEventCode.FolderPermissionsModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.FolderPermissionsModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.WorkFlow:
                        generalEvent.EventType = GeneralEventCode.WorkflowPermissionsModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.WorkflowPermissionsModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.Task:
                        generalEvent.EventType = GeneralEventCode.TaskPermissionsModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TaskPermissionsModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.Trigger:
                        generalEvent.EventType = GeneralEventCode.TriggerPermissionsModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TriggerPermissionsModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.User:
                        generalEvent.EventType = GeneralEventCode.UserPermissionsModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserPermissionsModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.UserGroup:
                        generalEvent.EventType = GeneralEventCode.UserGroupPermissionsModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserGroupPermissionsModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.Agent:
                        generalEvent.EventType = GeneralEventCode.AgentPermissionsModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentPermissionsModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.AgentGroup:
                        generalEvent.EventType = GeneralEventCode.AgentGroupPermissionsModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentGroupPermissionsModified, theConstruct.Name, userName);
                        break;
                    case ConstructType.Process:
                        generalEvent.EventType = GeneralEventCode.ProcessPermissionsModified;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.ProcessPermissionsModified, theConstruct.Name, userName);
                        break;
                }

                try
                {
                    this.CommitLoggingRecord(generalEvent);

                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
                }
                catch (Exception e)
                {

                }

            }

        }
        /// <summary>
        /// Resolves the acting user for a server-wide properties change, then delegates.
        /// </summary>
        public void LogSystemPropertiesEditEvent(string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogSystemPropertiesEditEvent(user, ConnectionID);
        }
        /// <summary>
        /// No construct is involved, so the event type is always set and the record always reaches
        /// commit and broadcast. The only format argument is the acting user's name.
        /// </summary>
        public void LogSystemPropertiesEditEvent(UserConstruct User, string ConnectionID)
        {

            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.UserID = User.ID;
            generalEvent.SessionID = ConnectionID;
            string userName = User.Name;

            generalEvent.EventType = GeneralEventCode.ServerPropertiesModified;
            generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.ServerPropertiesModified, userName);

            try
            {
                this.CommitLoggingRecord(generalEvent);

                m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Resolves the acting user for a revision-management settings change, then delegates.
        /// </summary>
        public void LogRevisionManagementPropertiesEditEvent(string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogRevisionManagementPropertiesEditEvent(user, ConnectionID);
        }
        /// <summary>
        /// Same shape as the server properties event, with the RevisionManagementPropertiesModified
        /// code and wording.
        /// </summary>
        public void LogRevisionManagementPropertiesEditEvent(UserConstruct User, string ConnectionID)
        {

            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.UserID = User.ID;
            generalEvent.SessionID = ConnectionID;
            string userName = User.Name;

            generalEvent.EventType = GeneralEventCode.RevisionManagementPropertiesModified;
            generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.RevisionManagementPropertiesModified, userName);

            try
            {
                this.CommitLoggingRecord(generalEvent);

                m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Resolves the acting user for a server permissions change, then delegates.
        /// </summary>
        public void LogSystemPermissionsEditEvent(string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogSystemPermissionsEditEvent(user, ConnectionID);
        }

        /// <summary>
        /// Same shape as the server properties event, with the ServerPermissionsModified code and
        /// wording.
        /// </summary>
        public void LogSystemPermissionsEditEvent(UserConstruct User, string ConnectionID)
        {

            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.UserID = User.ID;
            generalEvent.SessionID = ConnectionID;
            string userName = User.Name;

            generalEvent.EventType = GeneralEventCode.ServerPermissionsModified;
            generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.ServerPermissionsModified, userName);

            try
            {
                this.CommitLoggingRecord(generalEvent);

                m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Resolves the acting user for an API permissions change, then delegates.
        /// </summary>
        public void LogApiPermissionsEditEvent(string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogApiPermissionsEditEvent(user, ConnectionID);
        }

        public void LogApiPermissionsEditEvent(UserConstruct User, string ConnectionID)
        {

            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.UserID = User.ID;
            generalEvent.SessionID = ConnectionID;
            string userName = User.Name;

            generalEvent.EventType = GeneralEventCode.ApiPermissionsModified;
            // The text is built inline rather than from a resource. For example, user "admin"
            // gives "Api permissions modified by user 'admin'".
            generalEvent.EventText = $"Api permissions modified by user '{userName}'";

            try
            {
                this.CommitLoggingRecord(generalEvent);

                m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Resolves the acting user for an enable action, then delegates.
        /// </summary>
        public void LogEnableEvent(AutomationConstruct theConstruct, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogEnableEvent(theConstruct, user, ConnectionID);
        }
        /// <summary>
        /// Logs that a construct was enabled. The handled types are the same eight as LogEditEvent,
        /// with no Folder case.
        /// </summary>
        public void LogEnableEvent(AutomationConstruct theConstruct, UserConstruct User, string ConnectionID)
        {

            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.UserID = User.ID;
            generalEvent.SessionID = ConnectionID;
            string userName = User.Name;

            if (theConstruct != null)
            {
                generalEvent.PrimaryConstructID = theConstruct.ID;
                switch (theConstruct.Type)
                {
                    case ConstructType.WorkFlow:
                        generalEvent.EventType = GeneralEventCode.WorkflowEnabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.WorkflowEnabled, theConstruct.Name, userName);
                        break;
                    case ConstructType.Task:
                        generalEvent.EventType = GeneralEventCode.TaskEnabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TaskEnabled, theConstruct.Name, userName);
                        break;
                    case ConstructType.Trigger:
                        generalEvent.EventType = GeneralEventCode.TriggerEnabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TriggerEnabled, theConstruct.Name, userName);
                        break;
                    case ConstructType.User:
                        generalEvent.EventType = GeneralEventCode.UserEnabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserEnabled, theConstruct.Name, userName);
                        break;
                    case ConstructType.UserGroup:
                        generalEvent.EventType = GeneralEventCode.UserGroupEnabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserGroupEnabled, theConstruct.Name, userName);
                        break;
                    case ConstructType.Agent:
                        generalEvent.EventType = GeneralEventCode.AgentEnabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentEnabled, theConstruct.Name, userName);
                        break;
                    case ConstructType.AgentGroup:
                        generalEvent.EventType = GeneralEventCode.AgentGroupEnabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentGroupEnabled, theConstruct.Name, userName);
                        break;
                    case ConstructType.Process:
                        generalEvent.EventType = GeneralEventCode.ProcessEnabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.ProcessEnabled, theConstruct.Name, userName);
                        break;
                }
                try
                {
                    this.CommitLoggingRecord(generalEvent);

                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
                }
                catch (Exception e)
                {

                }

            }

        }
        /// <summary>
        /// Resolves the acting user for a disable action, then delegates.
        /// </summary>
        public void LogDisableEvent(AutomationConstruct theConstruct, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogDisableEvent(theConstruct, user, ConnectionID);
        }
        /// <summary>
        /// Logs that a construct was disabled, over the same eight types as LogEnableEvent. The
        /// fields are assigned in a different order, but the resulting record has the same shape.
        /// </summary>
        public void LogDisableEvent(AutomationConstruct theConstruct, UserConstruct User, string ConnectionID)
        {

            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.SessionID = ConnectionID;
            generalEvent.UserID = User.ID;
            string userName = User.Name;

            if (theConstruct != null)
            {
                generalEvent.PrimaryConstructID = theConstruct.ID;
                switch (theConstruct.Type)
                {
                    case ConstructType.WorkFlow:
                        generalEvent.EventType = GeneralEventCode.WorkflowDisabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.WorkflowDisabled, theConstruct.Name, userName);
                        break;
                    case ConstructType.Task:
                        generalEvent.EventType = GeneralEventCode.TaskDisabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TaskDisabled, theConstruct.Name, userName);
                        break;
                    case ConstructType.Trigger:
                        generalEvent.EventType = GeneralEventCode.TriggerDisabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TriggerDisabled, theConstruct.Name, userName);
                        break;
                    case ConstructType.User:
                        generalEvent.EventType = GeneralEventCode.UserDisabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserDisabled, theConstruct.Name, userName);
                        break;
                    case ConstructType.UserGroup:
                        generalEvent.EventType = GeneralEventCode.UserGroupDisabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserGroupDisabled, theConstruct.Name, userName);
                        break;
                    case ConstructType.Agent:
                        generalEvent.EventType = GeneralEventCode.AgentDisabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentDisabled, theConstruct.Name, userName);
                        break;
                    case ConstructType.AgentGroup:
                        generalEvent.EventType = GeneralEventCode.AgentGroupDisabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentGroupDisabled, theConstruct.Name, userName);
                        break;
                    case ConstructType.Process:
                        generalEvent.EventType = GeneralEventCode.ProcessDisabled;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.ProcessDisabled, theConstruct.Name, userName);
                        break;
                }

                try
                {
                    this.CommitLoggingRecord(generalEvent);

                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
                }
                catch (Exception e)
                {

                }
            }
        }

        /// <summary>
        /// Resolves the acting user for an import, then delegates.
        /// </summary>
        public void LogImportEvent(AutomationConstruct theConstruct, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogImportEvent(theConstruct, user, ConnectionID);
        }
        /// <summary>
        /// Logs an import of a folder, workflow, task, trigger or process.
        /// </summary>
        public void LogImportEvent(AutomationConstruct theConstruct, UserConstruct User, string ConnectionID)
        {

            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.SessionID = ConnectionID;
            generalEvent.UserID = User.ID;
            string userName = User.Name;

            if (theConstruct != null)
            {
                generalEvent.PrimaryConstructID = theConstruct.ID;
                switch (theConstruct.Type)
                {
                    case ConstructType.Folder:
                        generalEvent.EventType = GeneralEventCode.FolderImported;
                        // The folder wording is an inline interpolated string. The other four
                        // types use resource formats with the same two arguments.
                        generalEvent.EventText = $"Folder '{theConstruct.Name}' imported by user '{userName}'";
                        break;
                    case ConstructType.WorkFlow:
                        generalEvent.EventType = GeneralEventCode.WorkflowImported;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.WorkflowImported, theConstruct.Name, userName);
                        break;
                    case ConstructType.Task:
                        generalEvent.EventType = GeneralEventCode.TaskImported;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TaskImported, theConstruct.Name, userName);
                        break;
                    case ConstructType.Trigger:
                        generalEvent.EventType = GeneralEventCode.TriggerImported;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TriggerImported, theConstruct.Name, userName);
                        break;
                    case ConstructType.Process:
                        generalEvent.EventType = GeneralEventCode.ProcessImported;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.ProcessImported, theConstruct.Name, userName);
                        break;
                }

                try
                {
                    this.CommitLoggingRecord(generalEvent);

                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
                }
                catch (Exception e)
                {

                }
            }
        }
        /// <summary>
        /// Resolves the acting user for an export, then delegates.
        /// </summary>
        public void LogExportEvent(AutomationConstruct theConstruct, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogExportEvent(theConstruct, user, ConnectionID);
        }
        /// <summary>
        /// Logs an export. Only workflows, tasks, triggers and processes have a case here.
        /// </summary>
        public void LogExportEvent(AutomationConstruct theConstruct, UserConstruct User, string ConnectionID)
        {

            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.SessionID = ConnectionID;
            generalEvent.UserID = User.ID;
            string userName = User.Name;

            if (theConstruct != null)
            {
                generalEvent.PrimaryConstructID = theConstruct.ID;
                switch (theConstruct.Type)
                {
                    case ConstructType.WorkFlow:
                        generalEvent.EventType = GeneralEventCode.WorkflowExported;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.WorkflowExported, theConstruct.Name, userName);
                        break;
                    case ConstructType.Task:
                        generalEvent.EventType = GeneralEventCode.TaskExported;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TaskExported, theConstruct.Name, userName);
                        break;
                    case ConstructType.Trigger:
                        generalEvent.EventType = GeneralEventCode.TriggerExported;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TriggerExported, theConstruct.Name, userName);
                        break;
                    case ConstructType.Process:
                        generalEvent.EventType = GeneralEventCode.ProcessExported;
                        generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.ProcessExported, theConstruct.Name, userName);
                        break;
                }

                try
                {
                    this.CommitLoggingRecord(generalEvent);

                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
                }
                catch (Exception e)
                {

                }
            }
        }
        /// <summary>
        /// Resolves the acting user for a move, then delegates with both folders.
        /// </summary>
        public void LogMoveEvent(AutomationConstruct theConstruct, FolderConstruct SourceFolder, FolderConstruct DestinationFolder, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogMoveEvent(theConstruct, SourceFolder, DestinationFolder, user, ConnectionID);
        }
        public void LogMoveEvent(AutomationConstruct theConstruct, FolderConstruct SourceFolder, FolderConstruct DestinationFolder, UserConstruct User, string ConnectionID)
        {

            // Delegates the license check, common fields, commit and broadcast to
            // BaseAuditEventMethod. The lambda sets only the construct-specific parts.
            BaseAuditEventMethod(User, ConnectionID, true,
                (GeneralEvent) =>
                {
                    if (theConstruct != null)
                    {
                        GeneralEvent.PrimaryConstructID = theConstruct.ID;
                        // SourceFolder and DestinationFolder are dereferenced whenever
                        // theConstruct is non-null. IDs f1 and f2, for example, give
                        // "SourceFolderID:f1|DestinationFolderID:f2".
                        GeneralEvent.Data = string.Format("SourceFolderID:{0}|DestinationFolderID:{1}", SourceFolder.ID, DestinationFolder.ID);
                        // The nine handled types match LogAddEvent. Each format gets the construct
                        // name and the acting user's name.
                        switch (theConstruct.Type)
                        {
                            case ConstructType.Folder:
                                GeneralEvent.EventType = GeneralEventCode.FolderMoved;
                                GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.FolderMoved, theConstruct.Name, User.Name);
                                break;
                            case ConstructType.WorkFlow:
                                GeneralEvent.EventType = GeneralEventCode.WorkflowMoved;
                                GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.WorkflowMoved, theConstruct.Name, User.Name);
                                break;
                            case ConstructType.Task:
                                GeneralEvent.EventType = GeneralEventCode.TaskMoved;
                                GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TaskMoved, theConstruct.Name, User.Name);
                                break;
                            case ConstructType.Trigger:
                                GeneralEvent.EventType = GeneralEventCode.TriggerMoved;
                                GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.TriggerMoved, theConstruct.Name, User.Name);
                                break;
                            case ConstructType.User:
                                GeneralEvent.EventType = GeneralEventCode.UserMoved;
                                GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserMoved, theConstruct.Name, User.Name);
                                break;
                            case ConstructType.UserGroup:
                                GeneralEvent.EventType = GeneralEventCode.UserGroupMoved;
                                GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.UserGroupMoved, theConstruct.Name, User.Name);
                                break;
                            case ConstructType.Agent:
                                GeneralEvent.EventType = GeneralEventCode.AgentMoved;
                                GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentMoved, theConstruct.Name, User.Name);
                                break;
                            case ConstructType.AgentGroup:
                                GeneralEvent.EventType = GeneralEventCode.AgentGroupMoved;
                                GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AgentGroupMoved, theConstruct.Name, User.Name);
                                break;
                            case ConstructType.Process:
                                GeneralEvent.EventType = GeneralEventCode.ProcessMoved;
                                GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.ProcessMoved, theConstruct.Name, User.Name);
                                break;
                        }
                    }
                    else
                    {
                        // Assigning null changes only the lambda's own parameter, while
                        // BaseAuditEventMethod still holds the event object. That method skips
                        // storage and broadcast only if EventType still equals
                        // GeneralEventCode.Unknown after this lambda returns.
                        GeneralEvent = null;
                    }
                }
                    );


        }

        #endregion

        #region Session Logging

        /// <summary>
        /// Logs a successful connection. User and Agent may be null; the event then lacks UserID or
        /// PrimaryConstructID, and the text shows an empty name. The record is stored only, and no
        /// client notification is sent.
        /// </summary>
        public void LogClientConnect(ClientType AgentType, AgentConstruct Agent, string SessionID, string ClientIP, UserConstruct User, string MachineName, string OSUser)
        {

            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.SessionID = SessionID;
            string UserName = string.Empty;
            if (User != null)
            {
                generalEvent.UserID = User.ID;
                UserName = User.Name;
            }
            string AgentName = string.Empty;
            if (Agent != null)
            {
                generalEvent.PrimaryConstructID = Agent.ID;
                AgentName = Agent.Name;
            }
            // Agent client types record AgentID in Data, while interactive client types record the
            // user name and OS user instead. Unlisted client types fall to the generic AnyLogin
            // wording with the same user-style Data.
            switch (AgentType)
            {
                case ClientType.TaskAgent:
                    generalEvent.EventType = GeneralEventCode.TaskAgentConnected;
                    generalEvent.EventText = $"Task agent '{AgentName}' connected from machine '{MachineName}' (IP: {ClientIP})";
                    // Agent?.ID is null for a missing agent, which string.Format renders as empty,
                    // giving for example "SessionID:s1|IP:x|AgentID:|MachineName:m1".
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|AgentID:{2}|MachineName:{3}", SessionID, ClientIP, Agent?.ID, MachineName);
                    break;
                case ClientType.ProcessAgent:
                    generalEvent.EventType = GeneralEventCode.ProcessAgentConnected;
                    generalEvent.EventText = $"Process agent '{AgentName}' connected from machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|AgentID:{2}|MachineName:{3}", SessionID, ClientIP, Agent?.ID, MachineName);
                    break;
                case ClientType.ManagementConsole:
                    generalEvent.EventType = GeneralEventCode.ManagementConsoleLogIn;
                    generalEvent.EventText = $"User '{UserName}' logged in from a Management Console on machine '{MachineName}' (IP: {ClientIP})";
                    // Interactive clients use five pipe-separated fields, for example
                    // "SessionID:s1|IP:x|User:admin|MachineName:m1|OSUser:u1".
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
                case ClientType.WebManagementConsole:
                    generalEvent.EventType = GeneralEventCode.WebManagementConsoleLogIn;
                    generalEvent.EventText = $"User '{UserName}' logged in from a Web Management Console on machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
                case ClientType.WorkflowDesigner:
                    generalEvent.EventType = GeneralEventCode.WorkflowDesignerLogIn;
                    generalEvent.EventText = $"User '{UserName}' logged in from a Workflow Designer on machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
                case ClientType.Skybot:
                    generalEvent.EventType = GeneralEventCode.SkybotLogIn;
                    generalEvent.EventText = $"User '{UserName}' logged in from Skybot on machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
                case ClientType.InterMapper:
                    generalEvent.EventType = GeneralEventCode.InterMapperLogIn;
                    generalEvent.EventText = $"User '{UserName}' logged in from InterMapper on machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
                case ClientType.ScheduleEnterprise:
                    generalEvent.EventType = GeneralEventCode.ScheduleEnterpriseLogIn;
                    generalEvent.EventText = $"User '{UserName}' logged in from Schedule Enterprise on machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
                case ClientType.AMExecute:
                    generalEvent.EventType = GeneralEventCode.ProcessHubLogIn;
                    generalEvent.EventText = $"User '{UserName}' logged in from an AMExecute on machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
                default:
                    generalEvent.EventType = GeneralEventCode.AnyLogin;
                    generalEvent.EventText = $"User '{UserName}' logged in from machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
            }

            try
            {
                this.CommitLoggingRecord(generalEvent);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Convenience overload that records a failed connection with an empty reason.
        /// </summary>
        public void LogClientConnectAttempt(ClientType AgentType, AgentConstruct Agent, string SessionID, string ClientIP, UserConstruct User, string MachineName, string OSUser)
        {
            LogClientConnectAttempt(AgentType, Agent, SessionID, ClientIP, User, MachineName, OSUser, string.Empty);
        }

        /// <summary>
        /// Logs a failed connection attempt, which is stored only and not broadcast. Only the
        /// task-agent case uses Reason, and only when it is not null, empty or whitespace.
        /// </summary>
        public void LogClientConnectAttempt(ClientType AgentType, AgentConstruct Agent, string SessionID, string ClientIP, UserConstruct User, string MachineName, string OSUser, string Reason)
        {

            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.SessionID = SessionID;
            string userName = string.Empty;
            if (User != null)
            {
                generalEvent.UserID = User.ID;
                userName = User.Name;
            }

            if (Agent != null)
                generalEvent.PrimaryConstructID = Agent.ID;

            switch (AgentType)
            {
                case ClientType.TaskAgent:
                    generalEvent.EventType = GeneralEventCode.TaskAgentLogInFailure;
                    // With Reason "bad key" the text ends "failed to connect because: bad key".
                    // Otherwise the sentence stops after "failed to connect".
                    if (string.IsNullOrWhiteSpace(Reason))
                        generalEvent.EventText = string.Format("A task agent from machine '{0}' (IP: {1}) failed to connect", MachineName, ClientIP);
                    else
                        generalEvent.EventText = string.Format("A task agent from machine '{0}' (IP: {1}) failed to connect because: {2}", MachineName, ClientIP, Reason);
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|AgentID:{2}:MachineName:{3}", SessionID, ClientIP, Agent?.ID, MachineName);
                    break;
                case ClientType.ProcessAgent:
                    generalEvent.EventType = GeneralEventCode.ProcessAgentLoginFailure;
                    generalEvent.EventText = string.Format("A process agent from machine '{0}' (IP: {1}) failed to connect", MachineName, ClientIP);
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|AgentID:{2}:MachineName:{3}", SessionID, ClientIP, Agent?.ID, MachineName);
                    break;
                case ClientType.ManagementConsole:
                    generalEvent.EventType = GeneralEventCode.ManagementConsoleLogInFailure;
                    // A null User or an empty name selects the anonymous wording. Those formats
                    // start at {1}, so userName is still passed as argument {0} but does not
                    // appear in the text.
                    if (userName != string.Empty)
                        generalEvent.EventText = string.Format("User '{0}' failed to log into the SMC on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    else
                        generalEvent.EventText = string.Format("A user failed to log into the SMC on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, userName, MachineName, OSUser);
                    break;
                case ClientType.WebManagementConsole:
                    generalEvent.EventType = GeneralEventCode.WebManagementConsoleLogInFailure;
                    if (userName != string.Empty)
                        generalEvent.EventText = string.Format("User '{0}' failed to log into the WebSMC on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    else
                        generalEvent.EventText = string.Format("A user failed to log into the WebSMC on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, userName, MachineName, OSUser);
                    break;
                case ClientType.WorkflowDesigner:
                    generalEvent.EventType = GeneralEventCode.WorkflowDesignerLogInFailure;
                    if (userName != string.Empty)
                        generalEvent.EventText = string.Format("User '{0}' failed to log into the WFD on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    else
                        generalEvent.EventText = string.Format("A user failed to log into the WFD on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, userName, MachineName, OSUser);
                    break;
                case ClientType.Skybot:
                    generalEvent.EventType = GeneralEventCode.SkybotLogInFailure;
                    if (userName != string.Empty)
                        generalEvent.EventText = string.Format("User '{0}' failed to log in from Skybot on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    else
                        generalEvent.EventText = string.Format("A user failed to log in from Skybot on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, userName, MachineName, OSUser);
                    break;
                case ClientType.InterMapper:
                    generalEvent.EventType = GeneralEventCode.InterMapperLogInFailure;
                    if (userName != string.Empty)
                        generalEvent.EventText = string.Format("User '{0}' failed to log in from InterMapper on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    else
                        generalEvent.EventText = string.Format("A user failed to log in from InterMapper on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, userName, MachineName, OSUser);
                    break;
                case ClientType.ScheduleEnterprise:
                    generalEvent.EventType = GeneralEventCode.ScheduleEnterpriseLogInFailure;
                    if (userName != string.Empty)
                        generalEvent.EventText = string.Format("User '{0}' failed to log in from Schedule Enterprise on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    else
                        generalEvent.EventText = string.Format("A user failed to log in from Schedule Enterprise on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, userName, MachineName, OSUser);
                    break;
                case ClientType.AMExecute:
                    generalEvent.EventType = GeneralEventCode.ProcessHubLogInFailure;
                    if (userName != string.Empty)
                        generalEvent.EventText = string.Format("User '{0}' failed to log in from AMExecute on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    else
                        generalEvent.EventText = string.Format("A user failed to log in from AMExecute on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, userName, MachineName, OSUser);
                    break;
                default:
                    // Unlisted client types use the AttemptedLogin code with the same
                    // named-or-anonymous choice as the console cases.
                    generalEvent.EventType = GeneralEventCode.AttemptedLogin;
                    if (userName != string.Empty)
                        generalEvent.EventText = string.Format("User '{0}' failed to log in on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    else
                        generalEvent.EventText = string.Format("A user failed to log in on machine '{1}' (IP: {2})", userName, MachineName, ClientIP);
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, userName, MachineName, OSUser);
                    break;
            }

            try
            {
                this.CommitLoggingRecord(generalEvent);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Logs a disconnect or logout, stored only. User and Agent may be null, as in
        /// LogClientConnect.
        /// </summary>
        public void LogClientDisconnect(ClientType AgentType, AgentConstruct Agent, string SessionID, string ClientIP, UserConstruct User, string MachineName, string OSUser)
        {

            if (!AllowAuditLogging()) return;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.SessionID = SessionID;
            string UserName = string.Empty;
            if (User != null)
            {
                generalEvent.UserID = User.ID;
                UserName = User.Name;
            }

            string AgentName = string.Empty;
            if (Agent != null)
            {
                generalEvent.PrimaryConstructID = Agent.ID;
                AgentName = Agent.Name;
            }


            // The cases mirror LogClientConnect with disconnect and log-out codes and wording.
            switch (AgentType)
            {
                case ClientType.TaskAgent:
                    generalEvent.EventType = GeneralEventCode.TaskAgentDisconnected;
                    generalEvent.EventText = $"Task agent '{AgentName}' disconnected from machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|AgentID:{2}|MachineName:{3}", SessionID, ClientIP, Agent?.ID, MachineName);
                    break;
                case ClientType.ProcessAgent:
                    generalEvent.EventType = GeneralEventCode.ProcessAgentDisconnected;
                    generalEvent.EventText = $"Process agent '{AgentName}' disconnected from machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|AgentID:{2}|MachineName:{3}", SessionID, ClientIP, Agent?.ID, MachineName);
                    break;
                case ClientType.ManagementConsole:
                    generalEvent.EventType = GeneralEventCode.ManagementConsoleLogOut;
                    generalEvent.EventText = $"User '{UserName}' logged out from a Management Console on machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
                case ClientType.WebManagementConsole:
                    generalEvent.EventType = GeneralEventCode.WebManagementConsoleLogOut;
                    generalEvent.EventText = $"User '{UserName}' logged out from a Web Management Console on machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
                case ClientType.WorkflowDesigner:
                    generalEvent.EventType = GeneralEventCode.WorkflowDesignerLogOut;
                    generalEvent.EventText = $"User '{UserName}' logged out from a Workflow Designer on machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
                case ClientType.Skybot:
                    generalEvent.EventType = GeneralEventCode.SkybotLogOut;
                    generalEvent.EventText = $"User '{UserName}' logged out from Skybot on machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
                case ClientType.InterMapper:
                    generalEvent.EventType = GeneralEventCode.InterMapperLogOut;
                    generalEvent.EventText = $"User '{UserName}' logged out from InterMapper on machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
                case ClientType.ScheduleEnterprise:
                    generalEvent.EventType = GeneralEventCode.ScheduleEnterpriseLogOut;
                    generalEvent.EventText = $"User '{UserName}' logged out from Schedule Enterprise on machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
                case ClientType.AMExecute:
                    generalEvent.EventType = GeneralEventCode.ProcessHubLogOut;
                    generalEvent.EventText = $"User '{UserName}' logged out from an AMExecute on machine '{MachineName}' (IP: {ClientIP})";
                    generalEvent.Data = string.Format("SessionID:{0}|IP:{1}|User:{2}|MachineName:{3}|OSUser:{4}", SessionID, ClientIP, UserName, MachineName, OSUser);
                    break;
                default:
                    generalEvent.EventType = GeneralEventCode.AnyLogOut;
                    // Unlisted client types use a resource wording that receives only the client
                    // IP, and Data is left unset.
                    generalEvent.EventText = string.Format(ResourceStrings.LoggingStrings.AConnectionFromIPWasClosed, ClientIP);
                    break;
            }

            try
            {
                this.CommitLoggingRecord(generalEvent);
            }
            catch (Exception e)
            {

            }
        }
        /// <summary>
        /// Logs an agent upgrade. Agent and User must be non-null. SessionID is recorded only
        /// inside Data; the event's SessionID, UserID and PrimaryConstructID fields are not set.
        /// </summary>
        public void LogAgentUpgrade(AgentConstruct Agent, string SessionID, UserConstruct User)
        {

            if (!AllowAuditLogging()) return;

            string eventFormat = "Agent '{0}' upgraded to version {1} by user '{2}'";

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.EventType = GeneralEventCode.AgentUpgraded;
            generalEvent.Data = string.Format("AgentID:{0}|SessionID:{1}|UserID:{2}|Version:{3}", Agent.ID, SessionID, User.ID, "22.1.0.64");
            generalEvent.EventText = string.Format(eventFormat, Agent.Name, "22.1.0.64", User.Name);

            try
            {
                this.CommitLoggingRecord(generalEvent);
            }
            catch (Exception e)
            {

            }
        }

        #endregion

        #region Revision Management Events
        /// <summary>
        /// Resolves the acting user for a revision update, then delegates.
        /// </summary>
        public void LogUpdateRevisionEvent(SnapshotInfoConstruct theSnapshotInfo, AutomationConstruct theConstruct, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogUpdateRevisionEvent(theSnapshotInfo, theConstruct, user, ConnectionID);
        }

        /// <summary>
        /// Logs that a stored revision was updated, through BaseAuditEventMethod.
        /// </summary>
        public void LogUpdateRevisionEvent(SnapshotInfoConstruct theSnapshotInfo, AutomationConstruct theConstruct, UserConstruct User, string ConnectionID)
        {

            BaseAuditEventMethod(User, ConnectionID, true,
                (GeneralEvent) =>
                {
                    if (theConstruct != null)
                    {
                        GeneralEvent.PrimaryConstructID = theConstruct.ID;

                        // ArchivedOn is shifted to the server's local time zone and printed with
                        // the current culture's short date and time formats. The same revision can
                        // therefore read differently on differently configured servers.
                        var archivedOn = theSnapshotInfo.ArchivedOn.ToLocalTime();
                        string date = archivedOn.ToShortDateString();
                        string time = archivedOn.ToShortTimeString();

                        // The construct type is turned into display text by
                        // ObjectConstruct.GetTypeString before formatting.
                        string constructType = ObjectConstruct.GetTypeString(theConstruct.Type);

                        GeneralEvent.EventType = GeneralEventCode.RevisionUpdated;
                        // Six format arguments, in order: revision version, construct type string,
                        // construct name, local date, local time and acting user name.
                        GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.RevisionUpdated,
                            new object[] { theSnapshotInfo.Version, constructType, theConstruct.Name, date, time, User.Name });
                    }
                    else
                    {
                        GeneralEvent = null;
                    }
                }
            );
        }

        /// <summary>
        /// Resolves the acting user for a revision deletion, then delegates.
        /// </summary>
        public void LogDeleteRevisionEvent(SnapshotInfoConstruct theSnapshotInfo, AutomationConstruct theConstruct, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogDeleteRevisionEvent(theSnapshotInfo, theConstruct, user, ConnectionID);
        }

        /// <summary>
        /// Same construction as the update event, with the RevisionDeleted code and wording.
        /// theSnapshotInfo must be non-null whenever theConstruct is.
        /// </summary>
        public void LogDeleteRevisionEvent(SnapshotInfoConstruct theSnapshotInfo, AutomationConstruct theConstruct, UserConstruct User, string ConnectionID)
        {

            BaseAuditEventMethod(User, ConnectionID, true,
                (GeneralEvent) =>
                {
                    if (theConstruct != null)
                    {
                        GeneralEvent.PrimaryConstructID = theConstruct.ID;

                        var archivedOn = theSnapshotInfo.ArchivedOn.ToLocalTime();
                        string date = archivedOn.ToShortDateString();
                        string time = archivedOn.ToShortTimeString();

                        string constructType = ObjectConstruct.GetTypeString(theConstruct.Type);

                        GeneralEvent.EventType = GeneralEventCode.RevisionDeleted;
                        GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.RevisionDeleted,
                            new object[] { theSnapshotInfo.Version, constructType, theConstruct.Name, date, time, User.Name });
                    }
                    else
                    {
                        GeneralEvent = null;
                    }
                }
            );
        }

        /// <summary>
        /// Resolves the acting user for a revision restore, then delegates.
        /// </summary>
        public void LogRestoreRevisionEvent(SnapshotInfoConstruct theSnapshotInfo, AutomationConstruct theConstruct, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogRestoreRevisionEvent(theSnapshotInfo, theConstruct, user, ConnectionID);
        }

        /// <summary>
        /// Same construction as the update event, with the RevisionRestored code and wording.
        /// </summary>
        public void LogRestoreRevisionEvent(SnapshotInfoConstruct theSnapshotInfo, AutomationConstruct theConstruct, UserConstruct User, string ConnectionID)
        {

            BaseAuditEventMethod(User, ConnectionID, true,
                (GeneralEvent) =>
                {
                    if (theConstruct != null)
                    {
                        GeneralEvent.PrimaryConstructID = theConstruct.ID;

                        var archivedOn = theSnapshotInfo.ArchivedOn.ToLocalTime();
                        string date = archivedOn.ToShortDateString();
                        string time = archivedOn.ToShortTimeString();

                        string constructType = ObjectConstruct.GetTypeString(theConstruct.Type);

                        GeneralEvent.EventType = GeneralEventCode.RevisionRestored;
                        GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.RevisionRestored,
                            new object[] { theSnapshotInfo.Version, constructType, theConstruct.Name, date, time, User.Name });
                    }
                    else
                    {
                        GeneralEvent = null;
                    }
                }
            );
        }

        /// <summary>
        /// Resolves the acting user for a restore out of the recycle bin, then delegates.
        /// </summary>
        public void LogRestoreRevisionFromRecycleBinEvent(SnapshotInfoConstruct theSnapshotInfo, AutomationConstruct theConstruct, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogRestoreRevisionFromRecycleBinEvent(theSnapshotInfo, theConstruct, user, ConnectionID);
        }

        /// <summary>
        /// Logs a restore from the recycle bin. The text takes only the construct type string,
        /// construct name and acting user name; no date or version appears.
        /// </summary>
        public void LogRestoreRevisionFromRecycleBinEvent(SnapshotInfoConstruct theSnapshotInfo, AutomationConstruct theConstruct, UserConstruct User, string ConnectionID)
        {
            BaseAuditEventMethod(User, ConnectionID, true,
                (GeneralEvent) =>
                {
                    if (theConstruct != null)
                    {
                        GeneralEvent.PrimaryConstructID = theConstruct.ID;

                        string constructType = ObjectConstruct.GetTypeString(theConstruct.Type);

                        GeneralEvent.EventType = GeneralEventCode.RevisionRestoredFromRecycleBin;
                        GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.RevisionRestoredFromRecycleBin,
                            new object[] { constructType, theConstruct.Name, User.Name });
                    }
                    else
                    {
                        GeneralEvent = null;
                    }
                }
            );
        }

        /// <summary>
        /// The only revision method that returns a value: the EventText produced by
        /// BaseAuditEventMethod, or an empty string when audit logging is not licensed. There is no
        /// string-ID overload, so the caller must supply User.
        /// </summary>
        public string LogRestoreRevisionFromRecycleBinWithRenameEvent(SnapshotInfoConstruct theSnapshotInfo, AutomationConstruct theConstruct, string OldName, UserConstruct User, string ConnectionID)
        {
            return BaseAuditEventMethod(User, ConnectionID, true,
                (GeneralEvent) =>
                {
                    if (theConstruct != null)
                    {
                        GeneralEvent.PrimaryConstructID = theConstruct.ID;

                        string constructType = ObjectConstruct.GetTypeString(theConstruct.Type);

                        GeneralEvent.EventType = GeneralEventCode.RevisionRestoredFromRecycleBin;
                        // The arguments are the type string, OldName, acting user and current
                        // name. The event code is the same as the plain restore, so only the text
                        // records the rename.
                        GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.RevisionRestoredFromRecycleBinWithRename,
                            new object[] { constructType, OldName, User.Name, theConstruct.Name });
                    }
                    else
                    {
                        GeneralEvent = null;
                    }
                }
            );
        }

        /// <summary>
        /// Resolves the acting user for a permanent deletion from the recycle bin, then delegates.
        /// </summary>
        public void LogDeleteRevisionFromRecycleBinEvent(SnapshotInfoConstruct theSnapshotInfo, AutomationConstruct theConstruct, string UserID, string ConnectionID)
        {
            if (!AllowAuditLogging()) return;

            UserConstruct user = GetUser(UserID);
            this.LogDeleteRevisionFromRecycleBinEvent(theSnapshotInfo, theConstruct, user, ConnectionID);
        }

        /// <summary>
        /// Same three-argument text as the recycle-bin restore, with the
        /// RevisionDeletedFromRecycleBin code.
        /// </summary>
        public void LogDeleteRevisionFromRecycleBinEvent(SnapshotInfoConstruct theSnapshotInfo, AutomationConstruct theConstruct, UserConstruct User, string ConnectionID)
        {

            BaseAuditEventMethod(User, ConnectionID, true,
                (GeneralEvent) =>
                {
                    if (theConstruct != null)
                    {
                        GeneralEvent.PrimaryConstructID = theConstruct.ID;

                        string constructType = ObjectConstruct.GetTypeString(theConstruct.Type);

                        GeneralEvent.EventType = GeneralEventCode.RevisionDeletedFromRecycleBin;
                        GeneralEvent.EventText = string.Format(ResourceStrings.LoggingStrings.RevisionDeletedFromRecycleBin,
                            new object[] { constructType, theConstruct.Name, User.Name });
                    }
                    else
                    {
                        GeneralEvent = null;
                    }
                }
            );
        }

        /// <summary>
        /// Shared pipeline for the lambda-based audit events. It checks the license, fills the
        /// common fields (UTC time, session, and UserID from User, which must be non-null) and runs
        /// SpecificLogging. It then stores and broadcasts unless the event type is still Unknown.
        /// Storage happens only when Tx is true, and every caller here passes true. Storage and
        /// broadcast sit in separate try blocks, so a storage failure still lets the notification
        /// go out, unlike the inline audit methods.
        /// </summary>
        private string BaseAuditEventMethod(UserConstruct User, string ConnectionID, bool Tx, Action<GeneralEventConstruct> SpecificLogging)
        {
            if (!AllowAuditLogging()) return string.Empty;

            GeneralEventConstruct generalEvent = new GeneralEventConstruct();
            generalEvent.EventDateTime = DateTime.UtcNow;
            generalEvent.SessionID = ConnectionID;
            generalEvent.UserID = User.ID;

            // The lambda mutates the same event object in place. Anything it leaves unset keeps
            // the values from GeneralEventConstruct's initializer.
            SpecificLogging(generalEvent);

            // An event still marked Unknown is neither stored nor broadcast, yet the method still
            // returns its EventText.
            if (generalEvent.EventType != GeneralEventCode.Unknown)
            {
                if (Tx)
                {
                    try
                    {
                        this.CommitLoggingRecord(generalEvent);
                    }
                    catch (Exception e)
                    {
                    }
                }

                try
                {
                    // Always sent as an AuditEvent to the originating connection, independently of
                    // whether the commit above succeeded.
                    m_CommBridge.SendGeneralEventLoggedMessageRequested(generalEvent, BelveNex.Messages.WCF.EventTypes.AuditEvent, ConnectionID);
                }
                catch (Exception e)
                {
                }
            }

            // The final EventText is returned. Only
            // LogRestoreRevisionFromRecycleBinWithRenameEvent passes it on to its own caller.
            return generalEvent.EventText;
        }

        #endregion

        #region License Logging

        public void LogLicenseAddedEvent(string LicenseCode, string UserID, string ConnectionID)
        {
        }

        public void LogLicenseRemovedEvent(string LicenseCode, string UserID, string ConnectionID)
        {
        }

        #endregion

        #region Execution Logging

        /// <summary>
        /// Records one execution step. The instance record is fetched on a background task while
        /// the execution event is built, stored and added to any monitored transaction. The
        /// instance's LastChanged and Status are then updated. No license check applies: Enabled
        /// gates only the stored event, not the instance update.
        /// </summary>
        public void LogExecutionEvent(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID)
        {

            DateTime startTimeUtc = DateTime.UtcNow;

            string InstanceID = GetInstanceID(ItemInstanceInfo);

            InstanceConstruct Instance = null;
            // Instance is assigned inside the lambda, so it must not be read until task.Wait()
            // below has returned.
            var task = System.Threading.Tasks.Task.Factory.StartNew(() => { Instance = GetInstance(ItemInstanceInfo, InstanceID); });

            ExecutionEventConstruct exec = new ExecutionEventConstruct();
            exec.StartDateTime = startTimeUtc;
            exec.EndDateTime = startTimeUtc;
            // NewID gives each execution event its own ID, so repeated status reports for one item
            // produce separate records.
            exec.NewID();
            // InstanceID is always the item instance, even for workflow-level items where
            // GetInstanceID chose WorkflowInstanceID for the instance lookup.
            exec.InstanceID = ItemInstanceInfo.WorkflowItemInstanceID;
            exec.WorkflowInstanceID = ItemInstanceInfo.WorkflowInstanceID;
            exec.ConstructID = ItemInstanceInfo.ConstructID;
            exec.TransactionID = ItemInstanceInfo.TransactionID;
            exec.AgentID = ItemInstanceInfo.AgentID;
            // Items running under the meta workflow name are stored with an empty
            // WorkflowInstanceID.
            if (ItemInstanceInfo.WorkflowName == BelvenexConstants.META_WORKFLOW_NAME)
                exec.WorkflowInstanceID = string.Empty;
            exec.UserID = ItemInstanceInfo.UserID;
            // The item status is mapped to a numeric result code by
            // BelvenexConstants.TranslateEnums. The same code is later copied to Instance.Status.
            exec.ResultCode = (int)BelvenexConstants.TranslateEnums(ItemInstanceInfo.Status);
            exec.ResultText = ItemInstanceInfo.Notes;

            // Not wrapped in try, so a storage exception propagates to the caller before the
            // notification and instance update run.
            CommitLoggingRecord(exec);
            this.AddTransactionEvent(exec);

            try
            {
                m_CommBridge.SendExecutionEventLoggedMessageRequested(ItemInstanceInfo, ConnectionID);
            }
            catch (Exception e)
            {
            }

            // Wait blocks until the lookup finishes. An exception from GetInstance surfaces here
            // wrapped in an AggregateException.
            task.Wait();
            if (Instance != null)
            {
                // The instance takes the event's start time as LastChanged and the translated code
                // as Status. End time and duration are left to LogInstanceEndEvent.
                Instance.LastChanged = startTimeUtc;
                Instance.Status = exec.ResultCode;
                try
                {
                    m_DataManager.UpdateRecord(Instance, "{D861132E-8459-4201-A487-7349CA0AAA80}");
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// Records that an item was queued, with result code Automation.Queued, and notifies the
        /// bridge. Like the other execution events, it needs no audit license.
        /// </summary>
        public void LogConstructQueuedEvent(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID)
        {

            DateTime startTimeUtc = DateTime.UtcNow;

            ExecutionEventConstruct exec = new ExecutionEventConstruct();
            exec.StartDateTime = startTimeUtc;
            exec.EndDateTime = startTimeUtc;
            // Workflow-level items use the workflow instance ID as the event ID and the WorkflowID
            // as ConstructID, with no InstanceID. Other items use their item instance ID as the
            // event ID and link to the workflow instance through InstanceID. Two queued events for
            // the same instance therefore carry the same ID.
            if (ItemInstanceInfo.ConstructType == ConstructType.WorkFlow &&
                string.IsNullOrEmpty(ItemInstanceInfo.ConstructID))
            {
                exec.ID = ItemInstanceInfo.WorkflowInstanceID;
                exec.ConstructID = ItemInstanceInfo.WorkflowID;
            }
            else
            {
                exec.ID = ItemInstanceInfo.WorkflowItemInstanceID;
                exec.InstanceID = ItemInstanceInfo.WorkflowInstanceID;
                exec.ConstructID = ItemInstanceInfo.ConstructID;
            }
            exec.TransactionID = ItemInstanceInfo.TransactionID;
            exec.AgentID = ItemInstanceInfo.AgentID;
            exec.ResultCode = (int)Automation.Queued;
            exec.ResultText = ItemInstanceInfo.Notes;

            // As in LogExecutionEvent, storage runs outside any try. The transaction append and
            // notification only happen if it succeeds.
            CommitLoggingRecord(exec);
            this.AddTransactionEvent(exec);

            try
            {
                m_CommBridge.SendExecutionEventLoggedMessageRequested(ItemInstanceInfo, ConnectionID);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Creates the instance record for a run at most once. If GetInstance already finds a
        /// record under the computed ID, nothing is written or changed.
        /// </summary>
        public void LogInstanceStartEvent(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID)
        {

            InstanceConstruct Instance = null;
            DateTime StartTimeUtc = DateTime.UtcNow;
            string instanceId = GetInstanceID(ItemInstanceInfo);

            Instance = GetInstance(ItemInstanceInfo, instanceId);

            if (Instance != null)
                return;

            Instance = new InstanceConstruct();
            Instance.InstanceID = instanceId;
            Instance.WorkflowInstanceID = ItemInstanceInfo.WorkflowInstanceID;
            Instance.TransactionID = ItemInstanceInfo.TransactionID;
            Instance.StartDateTime = StartTimeUtc;
            // Placeholder end state until LogInstanceEndEvent fills in the real values: the
            // minimum end date from InfoManager, zero duration, InUnknownStatus and empty text.
            Instance.EndDateTime = InfoManager.GetMinDateTime();
            Instance.LastChanged = StartTimeUtc;
            Instance.DurationInSeconds = 0;
            Instance.ResultCode = (int)Automation.InUnknownStatus;
            Instance.ResultText = string.Empty;

            Instance.ConstructID = ItemInstanceInfo.ConstructID;
            Instance.ConstructName = ItemInstanceInfo.ConstructName;
            Instance.ConstructType = ItemInstanceInfo.ConstructType;
            // The construct lookup supplies the folder path and, for workflows, the trigger list.
            // When it returns null, ConstructPath stays unset and Scheduled and Reactive are not
            // computed.
            AutomationConstruct construct = m_DataManager.GetRecord(Instance.ConstructID, Instance.ConstructType);
            if (construct != null)
                Instance.ConstructPath = m_DataManager.BuildFolderPathV2(new AutomationObjectInfoConstruct(construct));

            Instance.AgentID = ItemInstanceInfo.AgentID;
            Instance.AgentName = ItemInstanceInfo.AgentName;
            // The agent path is resolved only for non-workflow items, from the agent record named
            // by AgentID.
            if (Instance.ConstructType != ConstructType.WorkFlow)
            {
                AutomationConstruct Agent = m_DataManager.GetRecord(Instance.AgentID, ConstructType.Agent);
                if (Agent != null)
                    Instance.AgentPath = m_DataManager.BuildFolderPathV2(new AutomationObjectInfoConstruct(Agent));
            }
            Instance.UserID = ItemInstanceInfo.UserID;
            Instance.UserName = ItemInstanceInfo.UserName;
            // A non-empty UserID marks a manual run. Otherwise the run counts as triggered, so
            // exactly one of the two flags is true.
            Instance.ManuallyRun = !string.IsNullOrEmpty(ItemInstanceInfo.UserID);
            Instance.Triggered = !Instance.ManuallyRun;
            if (Instance.ConstructType == ConstructType.WorkFlow && construct != null)
            {
                // The cast relies on GetRecord returning a WorkFlowConstruct when asked for
                // ConstructType.WorkFlow.
                WorkFlowConstruct workflow = (WorkFlowConstruct)construct;
                Instance.Scheduled = false;
                Instance.Reactive = false;
                // Each time-and-date trigger sets Scheduled, and any other trigger sets Reactive.
                // One schedule trigger plus one other trigger sets both; a workflow with no
                // triggers leaves both false.
                foreach (WorkFlowTriggerConstruct trigger in workflow.Triggers)
                {
                    if (trigger.TriggerType == TriggerType.Time_and_Date)
                        Instance.Scheduled = true;
                    else
                        Instance.Reactive = true;
                }
            }

            // Written through CommitLoggingRecord. With Enabled off no instance is created, so
            // later end and execution updates find nothing to update.
            CommitLoggingRecord(Instance);
        }

        /// <summary>
        /// Completes an instance with end time, duration, status, result code and text. If no
        /// record exists for the computed ID, nothing happens. Any update failure is swallowed.
        /// </summary>
        public void LogInstanceEndEvent(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ResultText, int ResultCode, string ConnectionID)
        {

            InstanceConstruct Instance = null;
            DateTime StopTimeUtc = DateTime.UtcNow;
            string InstanceID = GetInstanceID(ItemInstanceInfo);

            if (Instance == null)
            {
                Instance = GetInstance(ItemInstanceInfo, InstanceID);
                if (Instance != null)
                {
                    Instance.LastChanged = StopTimeUtc;
                    Instance.Status = ResultCode;
                    Instance.EndDateTime = StopTimeUtc;
                    // The duration is truncated toward zero; for example, a start at 10:00:00.0
                    // and a stop at 10:01:30.9 give 90 seconds.
                    Instance.DurationInSeconds = (int)(Instance.EndDateTime - Instance.StartDateTime).TotalSeconds;
                    Instance.ResultCode = ResultCode;
                    Instance.ResultText = ResultText;

                    try
                    {
                        // The update goes straight to UpdateRecord and bypasses the Enabled check.
                        m_DataManager.UpdateRecord(Instance, "{D861132E-8459-4201-A487-7349CA0AAA80}");
                    }
                    catch (Exception e)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Records that a trigger's condition was met, keyed by TriggerID and linked to the
        /// workflow instance. Storage errors are swallowed, and the transaction append afterwards
        /// runs either way.
        /// </summary>
        public void LogTriggeringCondition(string TriggerID, string AgentID, string WorkflowInstanceID, string TransactionID)
        {
            DateTime startTimeUtc = DateTime.UtcNow;

            ExecutionEventConstruct exec = new ExecutionEventConstruct();
            exec.StartDateTime = startTimeUtc;
            exec.EndDateTime = startTimeUtc;
            exec.TransactionID = TransactionID;
            exec.ConstructID = TriggerID;
            exec.AgentID = AgentID;
            exec.InstanceID = WorkflowInstanceID;
            exec.ResultCode = (int)Automation.TriggerConditionMet;

            try
            {
                this.CommitLoggingRecord(exec);
            }
            catch (Exception e)
            {
            }

            this.AddTransactionEvent(exec);
        }

        /// <summary>
        /// Records that an item was blocked, using the caller's code and text. Workflows record
        /// WorkflowID and no InstanceID; other items record ConstructID and their workflow
        /// instance. Storage and notification share one try, so a storage failure skips the
        /// notification but not the transaction append.
        /// </summary>
        public void LogConstructBlockedEvent(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ResultText, int ResultCode, string ConnectionID)
        {
            DateTime startTimeUtc = DateTime.UtcNow;

            ExecutionEventConstruct exec = new ExecutionEventConstruct();
            exec.StartDateTime = startTimeUtc;
            exec.EndDateTime = startTimeUtc;
            if (ItemInstanceInfo.ConstructType == ConstructType.WorkFlow)
            {
                exec.ConstructID = ItemInstanceInfo.WorkflowID;
            }
            else
            {
                exec.InstanceID = ItemInstanceInfo.WorkflowInstanceID;
                exec.ConstructID = ItemInstanceInfo.ConstructID;
            }
            exec.TransactionID = ItemInstanceInfo.TransactionID;
            exec.AgentID = ItemInstanceInfo.AgentID;
            exec.ResultCode = ResultCode;
            exec.ResultText = ResultText;

            try
            {
                this.CommitLoggingRecord(exec);
                m_CommBridge.SendExecutionEventLoggedMessageRequested(ItemInstanceInfo, ConnectionID);
            }
            catch (Exception e)
            {
            }

            this.AddTransactionEvent(exec);
        }

        #region Transaction Monitoring

        /// <summary>
        /// Begins collecting execution events for TransactionID. Calling it again for a monitored
        /// transaction keeps the existing list and its events, while a key mapped to null gets a
        /// fresh empty list.
        /// </summary>
        public void StartMonitoringTransaction(string TransactionID)
        {
            lock (m_ListOfTransactionEvents)
            {
                if (!m_ListOfTransactionEvents.ContainsKey(TransactionID))
                {
                    m_ListOfTransactionEvents.Add(TransactionID, new List<ExecutionEventConstruct>());
                }
                else
                {
                    List<ExecutionEventConstruct> execEvents = m_ListOfTransactionEvents[TransactionID];
                    if (execEvents == null)
                    {
                        m_ListOfTransactionEvents.Remove(TransactionID);
                        m_ListOfTransactionEvents.Add(TransactionID, new List<ExecutionEventConstruct>());
                    }
                }
            }
        }
        /// <summary>
        /// Ends monitoring by emptying the list under its own lock, then removing the key. Any
        /// caller still holding the list from GetTransactionEvents sees it become empty. Unknown
        /// IDs are ignored.
        /// </summary>
        public void StopMonitoringTransaction(string TransactionID)
        {
            lock (m_ListOfTransactionEvents)
            {
                if (m_ListOfTransactionEvents.ContainsKey(TransactionID))
                {
                    List<ExecutionEventConstruct> execEvents = m_ListOfTransactionEvents[TransactionID];
                    if (execEvents != null)
                    {
                        lock (execEvents)
                        {
                            execEvents.Clear();
                        }
                    }
                    m_ListOfTransactionEvents.Remove(TransactionID);
                }
            }
        }
        /// <summary>
        /// Returns the live list held in the dictionary, or null when the transaction is not
        /// monitored. The caller reads the same list that AddTransactionEvent appends to.
        /// </summary>
        public List<ExecutionEventConstruct> GetTransactionEvents(string TransactionID)
        {
            List<ExecutionEventConstruct> transactionEvents = null;
            lock (m_ListOfTransactionEvents)
            {
                if (m_ListOfTransactionEvents.ContainsKey(TransactionID))
                    transactionEvents = m_ListOfTransactionEvents[TransactionID];
            }
            return transactionEvents;
        }
        /// <summary>
        /// Appends only when the event's transaction is being monitored; events for any other
        /// transaction are dropped. A null TransactionID makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        private void AddTransactionEvent(ExecutionEventConstruct TransactionEvent)
        {
            string transactionID = TransactionEvent.TransactionID;
            lock (m_ListOfTransactionEvents)
            {
                if (m_ListOfTransactionEvents.ContainsKey(transactionID))
                {
                    List<ExecutionEventConstruct> execEvents = m_ListOfTransactionEvents[transactionID];
                    execEvents.Add(TransactionEvent);
                }
            }
        }

        #endregion

        #endregion //End Execution Logging

        #region Subscription Logging

        /// <summary>
        /// Registers a connection with defaults: general events for its own connection only, and no
        /// audit or execution events. An existing subscription for the ID is left unchanged.
        /// </summary>
        public void AddDefaultSubscription(string ConnectionID)
        {
            lock (m_Subscriptions)
            {
                if (!m_Subscriptions.ContainsKey(ConnectionID))
                {
                    Subscription sub = new Subscription();
                    sub.ConnectionID = ConnectionID;
                    sub.GeneralEventSubscriptionType = EventSubscriptionTypes.Mine;
                    sub.AuditEventSubscriptionType = EventSubscriptionTypes.None;
                    sub.ExecutionEventSubscriptionType = EventSubscriptionTypes.None;
                    m_Subscriptions.Add(ConnectionID, sub);
                }
            }
        }

        /// <summary>
        /// Removing a connection that was never registered is a no-op.
        /// </summary>
        public void RemoveSubscription(string ConnectionID)
        {
            lock (m_Subscriptions)
            {
                if (m_Subscriptions.ContainsKey(ConnectionID))
                    m_Subscriptions.Remove(ConnectionID);
            }
        }

        /// <summary>
        /// Changes one event category of an existing subscription. Unknown connections and event
        /// types outside the three handled categories are ignored, so AddDefaultSubscription must
        /// run first.
        /// </summary>
        public void ModifySubscription(string ConnectionID, BelveNex.Messages.WCF.EventTypes theEventType, EventSubscriptionTypes theSubscriptionType)
        {
            lock (m_Subscriptions)
            {
                if (m_Subscriptions.ContainsKey(ConnectionID))
                {
                    Subscription sub = m_Subscriptions[ConnectionID];
                    switch (theEventType)
                    {
                        case BelveNex.Messages.WCF.EventTypes.GeneralEvent:
                            sub.GeneralEventSubscriptionType = theSubscriptionType;
                            break;
                        case BelveNex.Messages.WCF.EventTypes.AuditEvent:
                            sub.AuditEventSubscriptionType = theSubscriptionType;
                            break;
                        case BelveNex.Messages.WCF.EventTypes.ExecutionEvent:
                            sub.ExecutionEventSubscriptionType = theSubscriptionType;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Sends a general or audit event to subscribers according to each subscriber's setting for
        /// that category. None skips, Mine delivers only to the connection that produced the event,
        /// and All delivers to every such subscriber. With A on Mine and B on All, an event from A
        /// reaches both A and B, while one from C reaches only B. Any other event type sends
        /// nothing.
        /// </summary>
        public void SendGeneralEventLoggedMessage(GeneralEventConstruct GeneralEvent, BelveNex.Messages.WCF.EventTypes theEventType, string ConnectionID)
        {
            lock (m_Subscriptions)
            {
                // The sends happen while m_Subscriptions is locked, so subscription changes wait
                // until every subscriber has been handled. An exception from the bridge ends the
                // loop for the remaining subscribers.
                foreach (Subscription sub in m_Subscriptions.Values)
                {
                    switch (theEventType)
                    {
                        case BelveNex.Messages.WCF.EventTypes.GeneralEvent:
                            switch (sub.GeneralEventSubscriptionType)
                            {
                                case EventSubscriptionTypes.None:
                                    break;
                                case EventSubscriptionTypes.Mine:
                                    if (sub.ConnectionID == ConnectionID)
                                    {
                                        BelveNex.Messages.WCF.NotifyOfGeneralEventLoggedRequestMessage request = new BelveNex.Messages.WCF.NotifyOfGeneralEventLoggedRequestMessage();
                                        request.GeneralEvent = GeneralEvent;
                                        m_CommBridge.SendMessageToSpecificClientRequested(request, sub.ConnectionID);
                                    }
                                    break;
                                case EventSubscriptionTypes.All:
                                    BelveNex.Messages.WCF.NotifyOfGeneralEventLoggedRequestMessage request1 = new BelveNex.Messages.WCF.NotifyOfGeneralEventLoggedRequestMessage();
                                    request1.GeneralEvent = GeneralEvent;
                                    m_CommBridge.SendMessageToSpecificClientRequested(request1, sub.ConnectionID);
                                    break;
                            }
                            break;
                        case BelveNex.Messages.WCF.EventTypes.AuditEvent:
                            switch (sub.AuditEventSubscriptionType)
                            {
                                case EventSubscriptionTypes.None:
                                    break;
                                case EventSubscriptionTypes.Mine:
                                    if (sub.ConnectionID == ConnectionID)
                                    {
                                        BelveNex.Messages.WCF.NotifyOfGeneralEventLoggedRequestMessage request = new BelveNex.Messages.WCF.NotifyOfGeneralEventLoggedRequestMessage();
                                        request.GeneralEvent = GeneralEvent;
                                        m_CommBridge.SendMessageToSpecificClientRequested(request, sub.ConnectionID);
                                    }
                                    break;
                                case EventSubscriptionTypes.All:
                                    BelveNex.Messages.WCF.NotifyOfGeneralEventLoggedRequestMessage request1 = new BelveNex.Messages.WCF.NotifyOfGeneralEventLoggedRequestMessage();
                                    request1.GeneralEvent = GeneralEvent;
                                    m_CommBridge.SendMessageToSpecificClientRequested(request1, sub.ConnectionID);
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Routes an execution notification with the same None, Mine and All rules, using each
        /// subscriber's ExecutionEventSubscriptionType. The message carries the
        /// RunningWorkflowItemInstanceInfo itself rather than a stored record.
        /// </summary>
        public void SendExecutionEventLoggedMessage(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID)
        {
            lock (m_Subscriptions)
            {
                foreach (Subscription sub in m_Subscriptions.Values)
                {
                    switch (sub.ExecutionEventSubscriptionType)
                    {
                        case EventSubscriptionTypes.None:
                            break;
                        case EventSubscriptionTypes.Mine:
                            if (sub.ConnectionID == ConnectionID)
                            {
                                BelveNex.Messages.WCF.NotifyOfExecutionEventLoggedRequestMessage request = new BelveNex.Messages.WCF.NotifyOfExecutionEventLoggedRequestMessage();
                                request.Info = ItemInstanceInfo;
                                m_CommBridge.SendMessageToSpecificClientRequested(request, sub.ConnectionID);
                            }
                            break;
                        case EventSubscriptionTypes.All:
                            BelveNex.Messages.WCF.NotifyOfExecutionEventLoggedRequestMessage request1 = new BelveNex.Messages.WCF.NotifyOfExecutionEventLoggedRequestMessage();
                            request1.Info = ItemInstanceInfo;
                            m_CommBridge.SendMessageToSpecificClientRequested(request1, sub.ConnectionID);
                            break;
                    }
                }
            }
        }

        #endregion //End Subscription Logging


    }
}
