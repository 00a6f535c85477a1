/*
 * Runs the core of the server. Start waits until the configured data store answers a
 * schema-version query, creating tables when the store reports them missing. It then loads the
 * data manager's adapter, reads server properties, credential broker settings and the client
 * timeout, and starts logging. Stop raises the flag that the wait and load loops poll. The static
 * data manager is the gateway every later helper uses. Permission checks gather a user and their
 * enabled groups and let any denial win. Deletion cascades through dependent records and folders.
 * The composite-property builders fetch each level in parallel and overlay the more specific level
 * on the broader one.
 */
using BelveNex.Communications.Server;
using BelveNex.Constructs.v11;
using BelveNex.Constructs.v11.Licensing;
using BelveNex.Licensing;
using BelveNex.Messages.WCF;
using BelveNex.BPAServer.DataManager.v11;
using BelveNex.Triggers.Stock.UI;
using BelveNex.Utilities.v11;
using BelveNex.Utilities.Database;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Threading;
using System.IO;
using BelveNex.BPAServer.ResourceStrings;
using Tasks = System.Threading.Tasks;
using System.Collections;
using Devart.Data.MySql;
using Oracle.ManagedDataAccess.Client;
using System.Diagnostics;
using System.IO.Abstractions;

namespace BelveNex.BPAServer
{
    /// <summary>
    /// Holds the state and helpers shared by the server. Callers set ServerProperties, and usually
    /// CommBridge and ServerName, before Start. Start reads the data store type and connection
    /// string from m_ServerProperties without a null check. Most helpers below go through the
    /// static data manager and the license manager, so they assume Start has run first.
    /// </summary>
    public class ServerBase
    {
        // DB EXEC Debug constants
        private const string DATABASE_EXECEPTION_LOGGING_INPUTFILENAME = "BPASEXEC_Debug_DatabaseExceptionLogging.xml";
                
        protected const bool BETA = false;

        /// <summary>
        /// Static, so one data manager is shared by every ServerBase in the process. Start creates
        /// a BPAServerDataManager only when the field is still null, which lets a subclass or test
        /// install its own before Start runs.
        /// </summary>
        protected static IBPAServerDataManager m_DataManager;
        /// <summary>
        /// Created near the end of Start, after the data store is reachable. DeleteConstruct calls
        /// LogRemoveEvent on it without a null check, so a deletion that reaches its final step
        /// requires Start to have completed.
        /// </summary>
        protected LoggingManager m_LoggingManager;
        /// <summary>
        /// Supplied through the CommBridge setter; Start hands it to the LoggingManager and Stop
        /// disconnects it.
        /// </summary>
        protected CommunicationBridgeBase m_CommBridge;

        /// <summary>
        /// Source of DataStore and ConnectionString for Start. CorrectMySqlConnectionString may
        /// rewrite ConnectionString in place, and chkAPIEnabled reads EnableAPI from it. The record
        /// loaded in LoadServerProperties is separate and does not replace this one.
        /// </summary>
        protected ServerPropertiesConstruct m_ServerProperties;

        /// <summary>
        /// Event log source for every warning and error written here; the ServerName setter
        /// overwrites the default.
        /// </summary>
        protected string m_EventLogSourceName = BelvenexConstants.BPAServerName;

        /// <summary>
        /// Created by Start, and lazily by DeleteConstruct. The Validate methods and
        /// IsTriggerTypeLicensed call GetLicenseKeyInfo on it without a null check, so one of those
        /// two must have run first.
        /// </summary>
        protected LicensingManagerCOMWrapper m_LicenseManager = null;
        protected LicenseState m_LastLicenseState = LicenseState.Undefined;
        protected DateTime m_LastTimeLicenseWasChecked = DateTime.Now;

        /// <summary>
        /// Assigned by LoadCredentialBrokerInfo before its Load call, so after Start it is non-null
        /// even when loading failed. GetCompositeAgentProperties copies its host and port into
        /// every non-null result and needs it set.
        /// </summary>
        protected CredentialBrokerPropertiesConstruct m_CredentialBrokerPropertiesConstruct = null;
        /// <summary>
        /// Milliseconds; the default 30000 is 30 seconds. LoadCredentialBrokerClientTimeout may
        /// replace it with a value from 1000 to 300000, and GetCompositeAgentProperties copies it
        /// into each result.
        /// </summary>
        protected int m_CredentialBrokerClientTimeout = 30000;

        /// <summary>
        /// Raised by Stop or the ShuttingDown setter. The wait and load loops test it before each
        /// attempt and between one-second sleeps, so a stop ends the waiting within about a second
        /// and makes Start return before loading properties.
        /// </summary>
        protected bool SHUTTING_DOWN = false;
        /// <summary>
        /// Seconds between database attempts. The loops sleep 1000 ms this many times, so the
        /// default 5 gives up to five seconds between tries, cut short as soon as SHUTTING_DOWN is
        /// set.
        /// </summary>
        protected int DATABASE_RETRY_PERIOD = 5;
        protected bool ENABLE_MESSAGEPROCESSING_PROFILING = false;
        protected Profiler m_Profiler;

        /// <summary>
        /// Set by the public constructor when the marker file exists. When true, each first-time
        /// warning in the wait loops is followed by an Error entry holding the masked connection
        /// string and the full exception text.
        /// </summary>
        protected bool ENABLE_DATABASE_EXCEPTION_LOGGING = false;

        /// <summary>
        /// Injected writer used by Start and LoadCredentialBrokerClientTimeout; the database loops
        /// and other helpers write through the static StringManager instead.
        /// </summary>
        protected readonly IStringManager _stringManager;
        /// <summary>
        /// File access for LoadCredentialBrokerClientTimeout only, so its existence check and read
        /// can be replaced; the constructor's marker-file check uses System.IO.File directly.
        /// </summary>
        protected readonly IFileSystem _fileSystem;

        /// <summary>
        /// Write-only. Stop tolerates it being unset, and Start passes whatever value is here to
        /// the LoggingManager.
        /// </summary>
        public CommunicationBridgeBase CommBridge
        {
            set { m_CommBridge = value; }
        }

        /// <summary>
        /// Write-only; it must be assigned before Start, which dereferences it at once.
        /// </summary>
        public ServerPropertiesConstruct ServerProperties
        {
            set { m_ServerProperties = value; }
        }
      
        /// <summary>
        /// Replaces the event log source name used for every log entry written from here.
        /// </summary>
        public string ServerName
        {
            set
            {
                m_EventLogSourceName = value;
            }
        }
               
        /// <summary>
        /// Static setter that writes a process-wide value in InfoManagerConstants, so it affects
        /// every instance and any other code that reads that setting.
        /// </summary>
        public static string ServerConfigPath
        {
            set
            {
                InfoManagerConstants.SERVER_CONFIG_PATH = value;                                
            }
        }

        /// <summary>
        /// Exposes the shutdown flag. Setting it true stops the waiting loops just as Stop does,
        /// but it does not stop logging or disconnect the bridge.
        /// </summary>
        public bool ShuttingDown
        {
            get { return SHUTTING_DOWN; }
            set { SHUTTING_DOWN = value; }
        }

        /// <summary>
        /// Heading written by LoadCredentialBrokerInfo when loading the broker configuration
        /// throws.
        /// </summary>
        protected string CredentialBrokerErrorMessage
        {
            get => LoggingStrings.CredentialBrokerErrorMessage;
        }

        protected string CredentialBrokerClientErrorMessage
        {
            get => LoggingStrings.CredentialBrokerClientErrorMessage;
        }

        protected enum LicenseState
        {
            Undefined = 0,
            Valid = 1,
            Invalid = 2,
            Beta = 3
        };
        /// <summary>
        /// Used when no dependencies are injected. Chaining with nulls makes the internal
        /// constructor fall back to StringService and the real file system. Only this constructor
        /// looks for the marker file that turns on detailed database exception logging.
        /// </summary>
        public ServerBase()
            : this(null, null)
        {
            // Generate a file named BPASEXEC_Debug_DatabaseExceptionLogging.xml in the Server folder to turn on additional logging for Database related exceptions
            // thrown in the repository connection polling.
            String path = InfoManager.GetExePath();
            String filename = DATABASE_EXECEPTION_LOGGING_INPUTFILENAME;
            if (File.Exists(path + filename))
            {
                ENABLE_DATABASE_EXCEPTION_LOGGING = true;
            }
        }

        /// <summary>
        /// Accepts substitutes for the string and file services; a null argument gets the default
        /// implementation. It does not check for the marker file, so detailed database exception
        /// logging stays off when only this constructor runs.
        /// </summary>
        internal ServerBase(IStringManager stringManager, IFileSystem fileSystem)
        {
            _stringManager = stringManager ?? new StringService();
            _fileSystem = fileSystem ?? new FileSystem();
        }

        /// <summary>
        /// Order matters. The connection string is corrected first, then the matching wait method
        /// blocks until the store answers and creates tables if needed, then the data manager loads
        /// its adapter. Only after that are server properties and credential broker settings read
        /// and logging started. For DataStore None or Unknown no case matches, so nothing waits or
        /// loads before LoadServerProperties runs.
        /// </summary>
        public virtual void Start()
        {
            // Keeps an existing shared data manager, while a new license manager is created on
            // every call.
            if (m_DataManager == null) m_DataManager = new BPAServerDataManager();
            m_LicenseManager = new LicensingManagerCOMWrapper();

            // Must run before ConnectionString is read on the next line, because for MySql it
            // rewrites the string in place.
            CorrectMySqlConnectionString(m_ServerProperties);
            string ConnectionString = m_ServerProperties.ConnectionString;
            // The report names only the server and database. For OleDb, None and Unknown stores
            // GenerateDatastoreConnectionReport returns an empty string, which is logged as is.
            _stringManager.GuardedWriteToEventLog(m_EventLogSourceName, GenerateDatastoreConnectionReport(m_ServerProperties.DataStore, ConnectionString), EventLogEntryType.Information);
            // Each wait call passes true, so missing tables are created once. The load call then
            // retries until the data manager can load its adapter and run its test lookup.
            switch (m_ServerProperties.DataStore)
            {
                case DataStoreType.SQLServer:
                    WaitForSQLDatabaseAvailability(ConnectionString, true);
                    SafelyLoadSQLDatabaseData(ConnectionString);
                    break;
                case DataStoreType.MySql:
                    WaitForMySqlDatabaseAvailability(ConnectionString, true);
                    SafelyLoadMySqlDatabaseData(ConnectionString);
                    break;
                case DataStoreType.Oracle:
                    WaitForOracleDatabaseAvailability(ConnectionString, true);
                    SafelyLoadOracleDatabaseData(ConnectionString);
                    break;
                case DataStoreType.OleDb:
                    WaitForOleDbDatabaseAvailability(ConnectionString, true);
                    SafelyLoadOleDbDatabaseData(ConnectionString);
                    break;
            }
            // A Stop during the waits leaves the loops with nothing loaded, so startup ends here
            // and no LoggingManager is created.
            if (SHUTTING_DOWN) return;

            // Needs the loaded data manager; LoadServerProperties creates the server properties
            // record when it is missing.
            LoadServerProperties();
            // Broker settings must exist before GetCompositeAgentProperties is used, since that
            // method copies the broker host and port without a null check.
            LoadCredentialBrokerInfo();
            LoadCredentialBrokerClientTimeout();

            // All three dependencies are assigned before Start, so the logging manager starts with
            // the data, license and communication objects it shares with this class.
            m_LoggingManager = new LoggingManager();
            m_LoggingManager.DataManager = m_DataManager;
            m_LoggingManager.LicenseManager = m_LicenseManager;
            m_LoggingManager.CommBridge = m_CommBridge;
            m_LoggingManager.Start();
        }

        /// <summary>
        /// The flag goes first so any loop still waiting on another thread stops at its next check.
        /// The null checks cover a Stop that arrives before Start created the logging manager.
        /// </summary>
        public virtual void Stop()
        {
            SHUTTING_DOWN = true;
            if (m_LoggingManager != null) m_LoggingManager.Stop();
            if (m_CommBridge != null) m_CommBridge.Disconnect();
        }

        public void EnterSuspendState()
        { 
        }

        public void ExitSuspendState()
        { 
        }

        /// <summary>
        /// Acts only for MySql stores. Example: "Server=db1;Database=repo" becomes
        /// "Host=db1;Database=repo;Found Rows=true;" and is then passed to SaveServerProperties.
        /// That save runs for every MySql store, even when the string was already correct.
        /// </summary>
        protected void CorrectMySqlConnectionString(ServerPropertiesBaseConstruct theServerProperties)
        {
            // Devart does not use the same keyword as the MySql driver
            if (theServerProperties.DataStore == DataStoreType.MySql)
            {
                // replace SERVER with HOST
                if (theServerProperties.ConnectionString.ToLower().Contains("server="))
                {
                    // Finds the key in its actual casing so the case-sensitive Replace below
                    // matches it. Replace changes every occurrence of that exact text; for
                    // example, "SERVER=" is swapped for "Host=".
                    int index = theServerProperties.ConnectionString.IndexOf("Server=", StringComparison.InvariantCultureIgnoreCase);
                    String serverString = theServerProperties.ConnectionString.Substring(index, "Server=".Length);
                    theServerProperties.ConnectionString = theServerProperties.ConnectionString.Replace(serverString, "Host=");
                }

                // append found rows if it doesn't exist
                if (!theServerProperties.ConnectionString.ToLower().Contains("found rows=true;"))
                {
                    // Adds a separator first so the appended option does not merge into the last
                    // value: "Database=repo" becomes "Database=repo;" before "Found Rows=true;" is
                    // added.
                    if (!theServerProperties.ConnectionString.EndsWith(";")) theServerProperties.ConnectionString += ";";    
                    theServerProperties.ConnectionString += "Found Rows=true;";
                }

                // Hook for derived classes to persist the rewritten string; the base
                // implementation has no effect.
                SaveServerProperties();
            }
        }

        /// <summary>
        /// Retries a schema-version query until it succeeds or the server shuts down. Each failure
        /// is sorted by OleDb message prefix into server unreachable, login failed, missing table
        /// or other. Each category is logged at most once per call, so a long outage yields one
        /// warning rather than one per retry. With CreateTables set, the first missing-table or
        /// unrecognised OleDb error triggers a single CreateTablesViaOleDb attempt.
        /// </summary>
        protected void WaitForOleDbDatabaseAvailability(String ConnectionString, bool CreateTables)
        {
            // Stays true until one query succeeds; after the loop it tells success apart from a
            // shutdown exit.
            bool bWaitingForDB = true;

            // One flag per category keeps each warning to a single entry for this call. The
            // success message at the end is written only if at least one of them was set.
            bool bServerReportLogged = false;
            bool bDatabaseReportLogged = false;
            bool bDatabaseTablesReportLogged = false;
            bool bUnknownReportLogged = false;
            // Limits table creation to one attempt per call; later missing-table errors only log
            // MISSING_TABLES.
            bool bDatabaseTablesCreated = false;
            
            // One query probes the server, the database and the bpasystem table at once; the
            // returned version itself is not used here.
            String strCommandText = "SELECT SchemaVersion FROM bpasystem";

            // The same connection and command are reused for every attempt. Each attempt closes
            // the connection in the finally block, and both objects are disposed once after the
            // loop.
            OleDbConnection theConnection = new OleDbConnection(ConnectionString);
            OleDbCommand theCommand = new OleDbCommand();

            while (bWaitingForDB
                && !SHUTTING_DOWN)
            {
                bool bThrewException = false;
                try
                {
                    //We'll try a query first to check the connection to the server
                    string schemaVersion = LookupSchemaVersion(theConnection, theCommand, strCommandText);
                    // Reached only when the query returned without throwing, and that alone ends
                    // the wait.
                    bWaitingForDB = false;
                }
                catch (OleDbException oleDBException)
                {
                    // Categorised by message text, so these branches depend on the exact wording
                    // the OleDb provider produces.
                    if (oleDBException.Message.StartsWith("Login timeout expired"))
                    {
                        if (!bServerReportLogged)
                        {
                            //SQL Server isn't available, probably still starting up on its own.
                            string message = ServerStrings.DatabaseServerNotAvailable;
                            // Logged once per call; later attempts that fail the same way skip
                            // this block silently.
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bServerReportLogged = true;
                            bThrewException = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                // MaskConnectionString replaces any password or pwd value before
                                // the connection string goes into the log. If the string cannot be
                                // parsed, it contributes nothing.
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" +
                                    oleDBException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                            }
                        }
                    }
                    else if (oleDBException.Message.StartsWith("Login failed for user"))
                    {
                        // OleDb login failures are reported as a missing database, the category
                        // the SQL Server loop uses for "Cannot open database".
                        if (!bDatabaseReportLogged)
                        {
                            //SQL Server is available but the database doesn't exist
                            string message = ServerStrings.DatabaseDoesNotExist;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bDatabaseReportLogged = true;
                            bThrewException = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" +
                                    oleDBException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);   
                            }
                        }
                    }
                    else if (oleDBException.Message.StartsWith("Invalid object name"))
                    {
                        // With CreateTables set, the first missing-table error creates the tables
                        // instead of logging. The attempt after the sleep checks whether creation
                        // worked, and a repeat of the error is logged as MISSING_TABLES.
                        if (!bDatabaseTablesCreated && CreateTables)
                        {
                            DatabaseManager.CreateTablesViaOleDb(ConnectionString);
                            bDatabaseTablesCreated = true;
                        }
                        else if (!bDatabaseTablesReportLogged)
                        {
                            //SQL Server exists but the tables are missing
                            string message = ServerStrings.MISSING_TABLES;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bDatabaseTablesReportLogged = true;
                            bThrewException = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" + 
                                    oleDBException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);   
                            }
                        }
                    }
                    else
                    {
                        // Unrecognised OleDb errors also trigger the one-time table creation.
                        // Unlike the missing-table branch, they are also logged in the same
                        // attempt.
                        if (!bDatabaseTablesCreated && CreateTables)
                        {
                            DatabaseManager.CreateTablesViaOleDb(ConnectionString);
                            bDatabaseTablesCreated = true;
                        }
                        if (!bUnknownReportLogged && !bThrewException)
                        {
                            //Maybe something else.
                            String message = ServerStrings.DatabaseConnectionError;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bUnknownReportLogged = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" +
                                    oleDBException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);   
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any non-OleDb failure, such as a cast failure in LookupSchemaVersion, shares
                    // the single generic warning with unrecognised OleDb errors.
                    if (!bUnknownReportLogged && !bThrewException)
                    {                        
                        //Maybe something else.
                        String message = ServerStrings.DatabaseConnectionError;
                        StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                        bUnknownReportLogged = true;                        

                        //Test log the actual exception to see the details
                        if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                        {
                            message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" +
                                ex.ToString();
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                        }
                    }
                }
                finally
                {
                    // Closes only an open connection; when Open itself failed, the state is still
                    // Closed and nothing needs closing.
                    if (theConnection != null)
                    {
                        if (theConnection.State == ConnectionState.Open)
                            theConnection.Close();
                    }
                }

                // Sleeps in one-second steps so a shutdown cuts the delay short. With
                // DATABASE_RETRY_PERIOD 5, the next attempt comes about five seconds later unless
                // Stop is called.
                if (bWaitingForDB)
                {
                    for (int s = 0; s < DATABASE_RETRY_PERIOD && !SHUTTING_DOWN; s++)
                        Thread.Sleep(1000);
                }
            }

            // Disposed after the loop, whether it ended by success or by shutdown.
            theConnection.Dispose();
            theCommand.Dispose();

            // Success is reported only after an earlier failure was logged. A store that answers
            // on the first try adds no entry, and a shutdown exit reports nothing.
            if (bWaitingForDB == false
                && (bServerReportLogged == true
                    || bDatabaseReportLogged == true
                    || bDatabaseTablesReportLogged == true
                    || bUnknownReportLogged == true))
            {
                String message = ServerStrings.SUCCESSFUL_DATABASE_CONNECTION;
                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Information);
            }
        }

        /// <summary>
        /// Same retry loop as the OleDb version, using SqlClient and CreateTablesViaSQL; only the
        /// message prefixes that pick each category differ.
        /// </summary>
        protected void WaitForSQLDatabaseAvailability(String ConnectionString, bool CreateTables)
        {
            bool bWaitingForDB = true;

            bool bServerReportLogged = false;
            bool bDatabaseReportLogged = false;
            bool bDatabaseTablesReportLogged = false;
            bool bUnknownReportLogged = false;
            bool bDatabaseTablesCreated = false;

            // The same probe query as the OleDb version, run through SqlConnection.
            String strCommandText = "SELECT SchemaVersion FROM bpasystem";

            SqlConnection theConnection = new SqlConnection(ConnectionString);
            SqlCommand theCommand = new SqlCommand();

            while (bWaitingForDB
                && !SHUTTING_DOWN)
            {
                bool bThrewException = false;
                try
                {
                    //We'll try a query first to see if the tables exist                    
                    string schemaVersion = LookupSchemaVersion(theConnection, theCommand, strCommandText);
                    bWaitingForDB = false;
                }
                catch (SqlException sqlException)
                {
                    // SqlClient messages beginning "A network-related" are treated as the server
                    // being unreachable.
                    if (sqlException.Message.StartsWith("A network-related"))
                    {
                        if (!bServerReportLogged)
                        {
                            //SQL Server isn't available, probably still starting up on its own.
                            String message = ServerStrings.DatabaseServerNotAvailable;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bServerReportLogged = true;
                            bThrewException = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" +
                                    sqlException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                            }
                        }
                    }
                    else if (sqlException.Message.StartsWith("Cannot open database"))
                    {
                        // Reached for messages beginning "Cannot open database", which this code
                        // reports as a missing database.
                        if (!bDatabaseReportLogged)
                        {
                            //SQL Server is available but the database doesn't exist
                            String message = ServerStrings.DatabaseDoesNotExist;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bDatabaseReportLogged = true;
                            bThrewException = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" + 
                                    sqlException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                            }
                        }
                    }
                    else if (sqlException.Message.StartsWith("Invalid object name"))
                    {
                        // A SqlClient "Invalid object name" message means the probed table is
                        // missing; the first such error creates the tables through
                        // CreateTablesViaSQL.
                        if (!bDatabaseTablesCreated && CreateTables)
                        {
                            DatabaseManager.CreateTablesViaSQL(ConnectionString);
                            bDatabaseTablesCreated = true;
                        }
                        else if (!bDatabaseTablesReportLogged)
                        {
                            //SQL Server exists but the tables are missing
                            String message = ServerStrings.MISSING_TABLES;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bDatabaseTablesReportLogged = true;
                            bThrewException = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" + 
                                    sqlException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                            }
                        }
                    }
                    else
                    {
                        // Unrecognised SqlClient errors also get the one-time table creation
                        // before the generic warning.
                        if (!bDatabaseTablesCreated && CreateTables)
                        {
                            DatabaseManager.CreateTablesViaSQL(ConnectionString);
                            bDatabaseTablesCreated = true;
                        }
                        if (!bUnknownReportLogged && !bThrewException)
                        {
                            //Maybe something else.
                            String message = ServerStrings.DatabaseConnectionError;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bUnknownReportLogged = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" +
                                    sqlException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Non-SqlClient failures share the generic warning flag with unrecognised
                    // SqlClient errors, so only one of them is logged per call.
                    if (!bUnknownReportLogged && !bThrewException)
                    {
                        //Maybe something else.
                        String message = ServerStrings.DatabaseConnectionError;
                        StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                        bUnknownReportLogged = true;

                        //Test log the actual exception to see the details
                        if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                        {
                            message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" + ex.ToString();
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                        }
                    }
                }
                finally
                {
                    if (theConnection != null)
                    {
                        if (theConnection.State == ConnectionState.Open)
                            theConnection.Close();
                    }
                }

                // Same one-second sleep steps as in the other wait loops, ended early by a
                // shutdown.
                if (bWaitingForDB)
                {
                    for (int s = 0; s < DATABASE_RETRY_PERIOD && !SHUTTING_DOWN; s++)
                        Thread.Sleep(1000);
                }
            }

            theConnection.Dispose();
            theCommand.Dispose();

            // Reports recovery only if some failure was logged earlier in this call.
            if (bWaitingForDB == false
                && (bServerReportLogged == true
                    || bDatabaseReportLogged == true
                    || bDatabaseTablesReportLogged == true
                    || bUnknownReportLogged == true))
            {
                String message = ServerStrings.SUCCESSFUL_DATABASE_CONNECTION;
                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Information);
            }
        }

        /// <summary>
        /// MySQL variant of the retry loop, using the Devart provider and CreateTablesViaMySql; the
        /// categories are chosen by MySQL message prefixes.
        /// </summary>
        protected void WaitForMySqlDatabaseAvailability(String ConnectionString, bool CreateTables)
        {
            bool bWaitingForDB = true;

            bool bServerReportLogged = false;
            bool bDatabaseReportLogged = false;
            bool bDatabaseTablesReportLogged = false;
            bool bUnknownReportLogged = false;
            bool bDatabaseTablesCreated = false;

            // Probe query, run against the connection string that CorrectMySqlConnectionString has
            // already rewritten.
            String strCommandText = "SELECT SchemaVersion FROM bpasystem";

            MySqlConnection theConnection = new MySqlConnection(ConnectionString);
            MySqlCommand theCommand = new MySqlCommand();

            while (bWaitingForDB
                && !SHUTTING_DOWN)
            {
                bool bThrewException = false;
                try
                {
                    //We'll try a query first to see if the tables exist                    
                    string schemaVersion = LookupSchemaVersion(theConnection, theCommand, strCommandText);
                    bWaitingForDB = false;
                }
                catch (MySqlException mysqlException)
                {
                    // Either of two connection-failure prefixes counts as the server being
                    // unreachable.
                    if (mysqlException.Message.StartsWith("Can't connect to") || mysqlException.Message.StartsWith("Unable to connect"))
                    {
                        if (!bServerReportLogged)
                        {
                            //SQL Server isn't available, probably still starting up on its own.
                            String message = ServerStrings.DatabaseServerNotAvailable;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bServerReportLogged = true;
                            bThrewException = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" +
                                    mysqlException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                            }
                        }
                    }
                    else if (mysqlException.Message.StartsWith("Unknown database"))
                    {
                        // Reached for messages beginning "Unknown database", which are reported as
                        // a missing database.
                        if (!bDatabaseReportLogged)
                        {
                            //SQL Server is available but the database doesn't exist
                            String message = ServerStrings.DatabaseDoesNotExist;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bDatabaseReportLogged = true;
                            bThrewException = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" +
                                    mysqlException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                            }
                        }
                    }
                    else if (mysqlException.Message.StartsWith("Table") && mysqlException.Message.EndsWith("doesn't exist"))
                    {
                        // Missing tables are recognised by a message that starts with "Table" and
                        // ends with "doesn't exist", such as "Table 'repo.bpasystem' doesn't
                        // exist". The first one triggers CreateTablesViaMySql.
                        if (!bDatabaseTablesCreated && CreateTables)
                        {
                            DatabaseManager.CreateTablesViaMySql(ConnectionString);
                            bDatabaseTablesCreated = true;
                        }
                        else if (!bDatabaseTablesReportLogged)
                        {
                            //SQL Server exists but the tables are missing
                            String message = ServerStrings.MISSING_TABLES;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bDatabaseTablesReportLogged = true;
                            bThrewException = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" +
                                    mysqlException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                            }
                        }
                    }
                    else
                    {
                        // Unrecognised MySQL errors also get the one-time table creation.
                        if (!bDatabaseTablesCreated && CreateTables)
                        {
                            DatabaseManager.CreateTablesViaMySql(ConnectionString);
                            bDatabaseTablesCreated = true;
                        }
                        if (!bUnknownReportLogged && !bThrewException)
                        {
                            //Maybe something else.
                            String message = ServerStrings.DatabaseConnectionError;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bUnknownReportLogged = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" +
                                    mysqlException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Shares the generic warning flag with unrecognised MySQL errors, so only one
                    // of them is logged per call.
                    if (!bUnknownReportLogged && !bThrewException)
                    {
                        //Maybe something else.
                        String message = ServerStrings.DatabaseConnectionError;
                        StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                        bUnknownReportLogged = true;

                        //Test log the actual exception to see the details
                        if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                        {
                            message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" + ex.ToString();
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                        }
                    }
                }
                finally
                {
                    if (theConnection != null)
                    {
                        if (theConnection.State == ConnectionState.Open)
                            theConnection.Close();
                    }
                }

                if (bWaitingForDB)
                {
                    for (int s = 0; s < DATABASE_RETRY_PERIOD && !SHUTTING_DOWN; s++)
                        Thread.Sleep(1000);
                }
            }

            theConnection.Dispose();
            theCommand.Dispose();

            if (bWaitingForDB == false
                && (bServerReportLogged == true
                    || bDatabaseReportLogged == true
                    || bDatabaseTablesReportLogged == true
                    || bUnknownReportLogged == true))
            {
                String message = ServerStrings.SUCCESSFUL_DATABASE_CONNECTION;
                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Information);
            }
        }

        /// <summary>
        /// Oracle variant of the retry loop, using the managed ODP provider and CreateTablesViaODP.
        /// Categories are chosen by ORA- code prefixes, and the login category logs an
        /// invalid-credentials message instead of a missing-database one.
        /// </summary>
        protected void WaitForOracleDatabaseAvailability(String ConnectionString, bool CreateTables)
        {
            bool bWaitingForDB = true;

            bool bServerReportLogged = false;
            bool bDatabaseReportLogged = false;
            bool bDatabaseTablesReportLogged = false;
            bool bUnknownReportLogged = false;
            bool bDatabaseTablesCreated = false;

            // The identifiers are double-quoted, which makes Oracle match the table and column
            // names case-sensitively as written.
            String strCommandText = "SELECT \"SchemaVersion\" FROM \"bpasystem\"";

            OracleConnection theConnection = new OracleConnection(ConnectionString);
            OracleCommand theCommand = new OracleCommand();

            while (bWaitingForDB
                && !SHUTTING_DOWN)
            {
                bool bThrewException = false;
                try
                {
                    //We'll try a query first to see if the tables exist                    
                    string schemaVersion = LookupSchemaVersion(theConnection, theCommand, strCommandText);
                    bWaitingForDB = false;
                }
                catch (OracleException oracleException)
                {
                    // The code maps messages starting with ORA-12514 to the server-unavailable
                    // warning.
                    if (oracleException.Message.StartsWith("ORA-12514:"))
                    {
                        if (!bServerReportLogged)
                        {
                            //Oracle isn't available, probably still starting up on its own.
                            string message = ServerStrings.DatabaseServerNotAvailable;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bServerReportLogged = true;
                            bThrewException = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" +
                                    oracleException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                            }
                        }
                    }
                    else if (oracleException.Message.StartsWith("ORA-01017:"))
                    {
                        // Messages starting with ORA-01017 log DatabaseUsernamePasswordInvalid,
                        // not the missing-database text used by the other stores.
                        if (!bDatabaseReportLogged)
                        {
                            //Oracle is available but something is wrong with the username/password
                            string message = ServerStrings.DatabaseUsernamePasswordInvalid;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bDatabaseReportLogged = true;
                            bThrewException = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" +
                                    oracleException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                            }
                        }
                    }
                    else if (oracleException.Message.StartsWith("Invalid object name") || oracleException.Message.StartsWith("ORA-00942:"))
                    {
                        // Either the "Invalid object name" text or an ORA-00942 prefix counts as
                        // missing tables; the first one triggers CreateTablesViaODP.
                        if (!bDatabaseTablesCreated && CreateTables)
                        {
                            DatabaseManager.CreateTablesViaODP(ConnectionString);
                            bDatabaseTablesCreated = true;
                        }
                        else if (!bDatabaseTablesReportLogged)
                        {
                            //Oracle exists but the tables are missing
                            string message = ServerStrings.MISSING_TABLES;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bDatabaseTablesReportLogged = true;
                            bThrewException = true;
                            
                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" + 
                                    oracleException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);   
                            }
                        }
                    }
                    else
                    {
                        // Unrecognised Oracle errors also get the one-time table creation.
                        if (!bDatabaseTablesCreated && CreateTables)
                        {
                            DatabaseManager.CreateTablesViaODP(ConnectionString);
                            bDatabaseTablesCreated = true;
                        }                        
                        if (!bUnknownReportLogged && !bThrewException)
                        {
                            //Maybe something else.
                            String message = ServerStrings.DatabaseConnectionError;
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            bUnknownReportLogged = true;

                            //Test log the actual exception to see the details
                            if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                            {
                                message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" + 
                                    oracleException.ToString();
                                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (!bUnknownReportLogged && !bThrewException)
                    {
                        //Maybe something else.
                        string message = ServerStrings.DatabaseConnectionError;
                        StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                        bUnknownReportLogged = true;

                        //Test log the actual exception to see the details
                        if (ENABLE_DATABASE_EXCEPTION_LOGGING)
                        {
                            message = "Connection String: " + MaskConnectionString(ConnectionString) + "\n\n" + ex.ToString();
                            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                        }
                    }
                }
                finally
                {
                    if (theConnection != null)
                    {
                        if (theConnection.State == ConnectionState.Open)
                            theConnection.Close();
                    }
                }

                if (bWaitingForDB)
                {
                    for (int s = 0; s < DATABASE_RETRY_PERIOD && !SHUTTING_DOWN; s++)
                        Thread.Sleep(1000);
                }
            }

            theConnection.Dispose();
            theCommand.Dispose();

            if (bWaitingForDB == false
                && (bServerReportLogged == true
                    || bDatabaseReportLogged == true
                    || bDatabaseTablesReportLogged == true
                    || bUnknownReportLogged == true))
            {
                string message = ServerStrings.SUCCESSFUL_DATABASE_CONNECTION;
                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Information);
            }
        }

        /// <summary>
        /// Retries until the data manager loads its OleDb adapter and a test user lookup returns
        /// without throwing. Three recognised OleDb messages are each logged once per call, and an
        /// unrecognised OleDb error is not logged at all. Any other exception logs a warning and
        /// goes to ExceptionManager on every attempt, about every DATABASE_RETRY_PERIOD seconds.
        /// </summary>
        protected void SafelyLoadOleDbDatabaseData(String ConnectionString)
        {
            // Set only when both calls complete. The loop can also end on shutdown with this still
            // false, and the caller checks SHUTTING_DOWN to tell the two apart.
            bool bDataLoaded = false;
            bool bServerReportLogged = false;
            bool bDatabaseReportLogged = false;
            bool bDatabaseTablesReportLogged = false;

            while (bDataLoaded == false
                  && !SHUTTING_DOWN)
            {
                try
                {
                    //We'll try a query first to see if the tables exist
                    m_DataManager.LoadOleDbDataAdapter(ConnectionString);

                    // Do a test query to test credentials
                    // providing nonsense username/password doesn't throw an exception
                    m_DataManager.GetUserByUsernameAndPassword("administrator", "password");

                    // The lookup result is discarded; reaching this line is the success signal.
                    bDataLoaded = true;
                }
                catch (OleDbException sqlException)
                {
                    // Unlike the wait loops, this loop creates no tables; the prefixes only choose
                    // which one-time warning to write.
                    if (bServerReportLogged == false
                        && sqlException.Message.StartsWith("Login timeout expired") == true)
                    {
                        //SQL Server isn't available, probably still starting up on its own.
                        String message = ServerStrings.DatabaseServerNotAvailable;
                        StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                        bServerReportLogged = true;
                    }

                    if (bDatabaseReportLogged == false
                        && sqlException.Message.StartsWith("Login failed for user") == true)
                    {
                        //SQL Server is available but the database doesn't exist                        
                        String message = ServerStrings.DatabaseDoesNotExist;
                        StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                        bDatabaseReportLogged = true;
                    }

                    // The missing-table check needs the full message naming the constructs table,
                    // including its trailing period, not just the "Invalid object name" prefix.
                    if (bDatabaseTablesReportLogged == false
                        && sqlException.Message.StartsWith("Invalid object name 'belvenexconstructs'.") == true)
                    {
                        //SQL Server exists but the tables are missing
                        String message = ServerStrings.MISSING_TABLES;
                        StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                        bDatabaseTablesReportLogged = true;
                    }
                }
                catch (Exception ex)
                {
                    //Maybe something else.
                    String message = ServerStrings.DatabaseConnectionError;
                    StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                    // Hands the exception on for server-level handling as well as the warning;
                    // this happens on every failed attempt, not once.
                    ExceptionManager.HandleServerException(m_EventLogSourceName, ex);
                }

                // Same one-second sleep steps as the wait loops, ended early by a shutdown.
                if (bDataLoaded == false)
                {
                    for (int s = 0; s < DATABASE_RETRY_PERIOD && !SHUTTING_DOWN; s++)
                        Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// SqlClient version of the OleDb load loop, with the same three one-time warnings and no
        /// entry for unrecognised SqlClient errors. Other exceptions only log the generic warning,
        /// on every attempt, and do not go to ExceptionManager.
        /// </summary>
        protected void SafelyLoadSQLDatabaseData(String ConnectionString)
        {
            bool bDataLoaded = false;
            bool bServerReportLogged = false;
            bool bDatabaseReportLogged = false;
            bool bDatabaseTablesReportLogged = false;

             while (bDataLoaded == false
                  && !SHUTTING_DOWN)
            {
                try
                {
                    //We'll try a query first to see if the tables exist
                    m_DataManager.LoadSQLDataAdapter(ConnectionString);

                    // Do a test query to test credentials
                    // providing nonsense username/password doesn't throw an exception
                    m_DataManager.GetUserByUsernameAndPassword("administrator", "password");
                    
                    // Reached only when the adapter loaded and the test lookup returned.
                    bDataLoaded = true;
                }
                catch (SqlException sqlException)
                {
                    // Here too the prefixes only choose a one-time warning; this loop creates no
                    // tables.
                    if (bServerReportLogged == false
                        && sqlException.Message.StartsWith("Login timeout expired") == true)
                    {
                        //SQL Server isn't available, probably still starting up on its own.
                        String message = ServerStrings.DatabaseServerNotAvailable;
                        StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                        bServerReportLogged = true;
                    }

                    if (bDatabaseReportLogged == false
                        && sqlException.Message.StartsWith("Login failed for user") == true)
                    {
                        //SQL Server is available but the database doesn't exist                        
                        String message = ServerStrings.DatabaseDoesNotExist;
                        StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                        bDatabaseReportLogged = true;
                    }

                    if (bDatabaseTablesReportLogged == false
                        && sqlException.Message.StartsWith("Invalid object name 'belvenexconstructs'.") == true)
                    {
                        //SQL Server exists but the tables are missing
                        String message = ServerStrings.MISSING_TABLES;
                        StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                        bDatabaseTablesReportLogged = true;
                    }
                }
                catch(Exception)
                {
                    //Maybe something else.
                    String message = ServerStrings.DatabaseConnectionError;
                    StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);                    
                }

                if (bDataLoaded == false)
                {
                    for (int s = 0; s < DATABASE_RETRY_PERIOD && !SHUTTING_DOWN; s++)
                        Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// MySQL load loop. Every failure, whatever its type, logs the generic warning on each
        /// attempt, so a persistent problem writes one entry about every DATABASE_RETRY_PERIOD
        /// seconds.
        /// </summary>
        protected void SafelyLoadMySqlDatabaseData(String ConnectionString)
        {
            bool bDataLoaded = false;
            bool bServerReportLogged = false;
            bool bDatabaseReportLogged = false;
            bool bDatabaseTablesReportLogged = false;

            while (bDataLoaded == false
                  && !SHUTTING_DOWN)
            {
                try
                {
                    //We'll try a query first to see if the tables exist
                    m_DataManager.LoadMySQLDataAdapter(ConnectionString);
                    
                    // Do a test query to test credentials
                    // providing nonsense username/password doesn't throw an exception
                    m_DataManager.GetUserByUsernameAndPassword("administrator", "password");

                    // Reached only when the adapter loaded and the test lookup returned.
                    bDataLoaded = true;
                }
                catch (Exception)
                {
                    //Maybe something else.
                    String message = ServerStrings.DatabaseConnectionError;
                    StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                }

                if (bDataLoaded == false)
                {
                    for (int s = 0; s < DATABASE_RETRY_PERIOD && !SHUTTING_DOWN; s++)
                        Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Oracle load loop, behaving like the MySQL one: it loads the ODP adapter, runs the test
        /// lookup, and logs the generic warning on every failed attempt.
        /// </summary>
        protected void SafelyLoadOracleDatabaseData(String ConnectionString)
        {
            bool bDataLoaded = false;
            bool bServerReportLogged = false;
            bool bDatabaseReportLogged = false;
            bool bDatabaseTablesReportLogged = false;

            while (bDataLoaded == false
                  && !SHUTTING_DOWN)
            {
                try
                {
                    //We'll try a query first to see if the tables exist
                    m_DataManager.LoadODPDataAdapter(ConnectionString);

                    // Do a test query to test credentials
                    // providing nonsense username/password doesn't throw an exception
                    m_DataManager.GetUserByUsernameAndPassword("administrator", "password");

                    // Reached only when the adapter loaded and the test lookup returned.
                    bDataLoaded = true;
                }
                catch (Exception)
                {
                    //Maybe something else.
                    string message = ServerStrings.DatabaseConnectionError;
                    StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                }

                if (bDataLoaded == false)
                {
                    for (int s = 0; s < DATABASE_RETRY_PERIOD && !SHUTTING_DOWN; s++)
                        Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Builds a one-line description of the target from selected connection-string keys only,
        /// so other elements such as credentials never reach the report. For SQL Server, "Data
        /// Source=srv1; Initial Catalog=repo;User ID=u" gives database "repo" on server "srv1".
        /// Keys are matched by prefix, and a repeated key keeps its last value. OleDb and unlisted
        /// types give an empty string.
        /// </summary>
        protected string GenerateDatastoreConnectionReport(DataStoreType theDataStoreType, string ConnectionString)
        { 
            string strReport = string.Empty;
            // Splitting on ';' means a value that itself contains a semicolon is cut at that
            // point.
            string[] Elements = ConnectionString.Split(new Char[] { ';' });
            switch (theDataStoreType)
            { 
                case DataStoreType.Unknown:
                    // do nothing
                    break;
                case DataStoreType.None:
                    // do nothing
                    break;
                case DataStoreType.SQLServer:
                    string SQLDataSource = string.Empty;
                    string SQLDatabase = string.Empty;
                    for (int countElements = 0; countElements < Elements.Length; countElements++)
                    {
                        // Upper-cased only for matching. The value is cut from the untrimmed
                        // original after the first '=' and then trimmed, so " Data Source = srv1"
                        // yields "srv1".
                        string Element = Elements[countElements].Trim().ToUpper();
                        // IndexOf returns -1 when there is no '=', making this 0. Such an element
                        // is used only if its text starts with a key, and then the whole element
                        // becomes the value.
                        int iIndex = Elements[countElements].IndexOf('=') + 1;
                        if (Element.StartsWith("DATA SOURCE"))
                            SQLDataSource = Elements[countElements].Substring(iIndex).Trim();
                        if (Element.StartsWith("INITIAL CATALOG"))
                            SQLDatabase = Elements[countElements].Substring(iIndex).Trim();
                    }
                    strReport = string.Format("Attempting to connect to the SQL Server database \"{0}\" on server \"{1}\"", SQLDatabase, SQLDataSource);
                    break;
                case DataStoreType.MySql:
                    string MySqlServer = string.Empty;
                    string MySqlDatabase = string.Empty;
                    for (int countElements = 0; countElements < Elements.Length; countElements++)
                    {
                        string Element = Elements[countElements].Trim().ToUpper();
                        int iIndex = Elements[countElements].IndexOf('=') + 1;
                        // Both SERVER and HOST are accepted because CorrectMySqlConnectionString
                        // renames Server= to Host= before this runs; whichever appears later in
                        // the string wins.
                        if (Element.StartsWith("SERVER"))
                            MySqlServer = Elements[countElements].Substring(iIndex).Trim();
                        if (Element.StartsWith("HOST"))
                            MySqlServer = Elements[countElements].Substring(iIndex).Trim();
                        // Prefix matching also accepts any key that merely begins with DATABASE.
                        if (Element.StartsWith("DATABASE"))
                            MySqlDatabase = Elements[countElements].Substring(iIndex).Trim();
                    }
                    strReport = string.Format("Attempting to connect to the MySql database \"{0}\" on server \"{1}\"", MySqlDatabase, MySqlServer);
                    break;
                case DataStoreType.Oracle:
                    string ODPdataSource = string.Empty;                    
                    for (int countElements = 0; countElements < Elements.Length; countElements++)
                    {
                        string Element = Elements[countElements].Trim().ToUpper();
                        int iIndex = Elements[countElements].IndexOf('=') + 1;
                        // Only the data source is reported for Oracle.
                        if (Element.StartsWith("DATA SOURCE"))
                            ODPdataSource = Elements[countElements].Substring(iIndex).Trim();                        
                    }
                    strReport = string.Format("Attempting to connect to the Oracle database at data source \"{0}\"", ODPdataSource);
                    break;
                default:
                    break;
            }
            return strReport;
        }

        /// <summary>
        /// Opens the given connection, binds the command to it and returns the single scalar result
        /// as a string. The caller owns both objects and closes the connection afterwards. An empty
        /// table yields null, which the cast accepts, while a non-string value makes the cast
        /// throw; the wait loops treat that as a general failure.
        /// </summary>
        protected string LookupSchemaVersion(DbConnection theConnection, DbCommand theCommand, string theQuery)
        {
            // Throws when the server, database or login is unavailable, and the wait loops
            // classify exactly these failures. Opening a connection that is already open would
            // also throw, which is why their finally blocks close it after each attempt.
            theConnection.Open();
            theCommand.Connection = theConnection;
            theCommand.CommandText = theQuery;

            // get the schema version
            return (string)theCommand.ExecuteScalar();
        }

        /// <summary>
        /// Hides password values before a connection string is logged. Both "password" and "pwd"
        /// keys are replaced with "*****", and the builder looks keys up without regard to case, so
        /// "Password=x" is masked too. The builder rebuilds the result, so its formatting can
        /// differ from the input. A string the builder cannot parse yields an empty string.
        /// </summary>
        private static string MaskConnectionString(string connectionString)
        {
            try
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = connectionString;
                foreach (string key in new string[] { "password", "pwd" })
                {
                    if (builder.ContainsKey(key))
                        builder[key] = "*****";
                }
                return builder.ConnectionString;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /***************************************
         *  Methods to access server constructs.
         * *************************************/

        protected virtual void LoadServerProperties()
        {
            // Reads the single server properties record by its fixed ID. On a fresh repository no
            // record exists, so a default one is created and stored before use.
            ServerPropertiesConstruct theServerProperties = m_DataManager.GetServerProperties(InfoManagerConstants.SERVER_PROPERTIES_ID);
            if (theServerProperties == null)
            {
                theServerProperties = new ServerPropertiesConstruct();                
                theServerProperties.ID = InfoManagerConstants.SERVER_PROPERTIES_ID;
                // Created with default values and the fixed ID before its version settings are
                // read below.
                m_DataManager.CreateRecord(theServerProperties);
            }

            // cache the version behavior
            m_DataManager.VersionBehavior = theServerProperties.VersionBehavior;
            // Only these two settings are copied onto the data manager. The record itself is not
            // kept, and m_ServerProperties is not touched.
            m_DataManager.VersionTrimValue = theServerProperties.VersionTrimValue;
        }

        /// <summary>
        /// Virtual hook that CorrectMySqlConnectionString calls after rewriting the MySql
        /// connection string. The base version has no effect, so the rewrite lasts only in memory
        /// unless a derived class overrides this.
        /// </summary>
        protected virtual void SaveServerProperties()
        {
        }

        /// <summary>
        /// Ordinary deletion: the construct is treated as not in the recycle bin, so it is removed
        /// and the removal is logged.
        /// </summary>
        protected bool DeleteConstruct(AutomationConstruct Construct, UserConstruct User, String ConnectionID)
        {
            return DeleteConstruct(Construct, User, ConnectionID, false);
        }

        /// <summary>
        /// Removes a construct and its dependent records, returning false if anything throws;
        /// records removed before the failure stay removed. With the recycle bin licensed and
        /// InRecycleBin false, permissions and exclusions of workflows, tasks, processes and
        /// triggers are kept, and so are archived snapshot infos of every type. The construct's own
        /// record is removed and logged only when InRecycleBin is false; otherwise only dependents
        /// are cleaned.
        /// </summary>
        protected bool DeleteConstruct(AutomationConstruct Construct, UserConstruct User, String ConnectionID, bool InRecycleBin)
        {
            try
            {
                #region Security Permissions
                // Created here if Start has not run, because the license decides what is kept.
                if (m_LicenseManager == null) m_LicenseManager = new LicensingManagerCOMWrapper();
                LicenseKeyInfo licenseInfo = null;
                // The license info decides the recycle-bin and version-control handling below. A
                // failure here reaches the catch and makes the method return false.
                m_LicenseManager.GetLicenseKeyInfo(out licenseInfo);

                //this logic determines when we leave old security information to the backup constructs and when we delete it.
                bool recycleBinEnabled = licenseInfo.RecycleBinEnabled;

                //only delete permissions when we will never need them again
                if (!recycleBinEnabled
                        || InRecycleBin
                        || (Construct.Type != ConstructType.Workflow
                            && Construct.Type != ConstructType.Task
                            && Construct.Type != ConstructType.Process
                            && Construct.Type != ConstructType.Trigger))
                {
                    // Delete Item Permissions for this Construct whos ParentID is this construct's ID
                    List<ItemPermissionsConstruct> subPermissions = m_DataManager.GetAllItemPermissionsForItem(Construct.ID);

                    // Each permission record attached to the construct is removed one by one.
                    foreach (ItemPermissionsConstruct p in subPermissions)
                        m_DataManager.DeleteRecord(p.ID, p.Type, User.ID, true);
                }

                //only delete exclusions when we will never need them again
                if (!recycleBinEnabled
                        || InRecycleBin
                        || (Construct.Type != ConstructType.Workflow
                            && Construct.Type != ConstructType.Task
                            && Construct.Type != ConstructType.Process
                            && Construct.Type != ConstructType.Trigger))
                {
                    //Delete Item Exclusions for this item as well
                    List<ExclusionPeriod> subExclusions = m_DataManager.GetAllItemExclusionsForItem(Construct.ID, Construct.Type);
                    // Exclusion periods attached to the construct follow the same keep-or-delete
                    // rule as permissions.
                    foreach (ExclusionPeriod ep in subExclusions)
                        m_DataManager.DeleteRecord(ep.ID, ep.Type, User.ID, true);
                }

                //only delete snapshot infos when we will never need them again
                if (!recycleBinEnabled
                        || InRecycleBin)
                {
                    //revision/snapshot info objects must be deleted too
                    List<SnapshotInfoConstruct> snapshotInfoConstructs = m_DataManager.GetConstructSnapshotInfos(Construct.ID, User.ID, false);

                    //only deletes archived revisions
                    foreach (SnapshotInfoConstruct sic in snapshotInfoConstructs)
                    {
                        // Only snapshot infos with ArchivedBy set are deleted. The last argument
                        // here is false, unlike the true passed by every other DeleteRecord call
                        // in this method.
                        if (sic.ArchivedBy != null)
                            m_DataManager.DeleteRecord(sic.ID, ConstructType.Unknown, User.ID, false);
                    }
                }
                #endregion

                // Type-specific dependents. Types with empty cases, and any type not listed, need
                // nothing beyond the common steps above and the final delete.
                switch (Construct.Type)
                {
                    #region folder
                    // Recursive: DeleteFolderContents calls back into DeleteConstruct for each
                    // child and throws on the first failure, which the catch below turns into
                    // false.
                    case ConstructType.Folder:

                        // call recursively delete folders' contents
                        DeleteFolderContents(Construct, User, ConnectionID);

                        break;
                    #endregion
                    #region task
                    // Task properties are removed only when version control is off or the item is
                    // leaving the recycle bin. Only the first record parented to the task is
                    // removed.
                    case ConstructType.Task:
                        //only delete TaskProperties when we will never need them again
                        if (!licenseInfo.VersionControlEnabled
                                || InRecycleBin)
                        {
                            // Delete Task Properties (for Task only)
                            ConstructCollection taskPropertiesCollectionForTask = m_DataManager.GetConstructsByParentID(ConstructType.TaskProperties, Construct.ID);
                            if (taskPropertiesCollectionForTask != null && taskPropertiesCollectionForTask.Count > 0)
                            {
                                TaskPropertiesConstruct tpcForTask = (TaskPropertiesConstruct)taskPropertiesCollectionForTask[0];
                                m_DataManager.DeleteRecord(tpcForTask.ID, tpcForTask.Type, User.ID, true);
                            }
                        }
                        break;
                    #endregion

                    #region workflow
                    // Same version-control rule as tasks. It removes the first workflow, task and
                    // workflow-item properties records parented to the workflow, then the
                    // item-level properties for each of the workflow's items and triggers.
                    case ConstructType.Workflow:
                        //only delete when we will never need them again
                        if (!licenseInfo.VersionControlEnabled
                                || InRecycleBin)
                        {
                            // Delete WorkflowProperties
                            ConstructCollection workflowPropertiesCollectionForWorkflow = m_DataManager.GetConstructsByParentID(ConstructType.WorkflowProperties, Construct.ID);
                            if (workflowPropertiesCollectionForWorkflow != null && workflowPropertiesCollectionForWorkflow.Count > 0)
                            {
                                WorkflowPropertiesConstruct wpcForWorkflow = (WorkflowPropertiesConstruct)workflowPropertiesCollectionForWorkflow[0];
                                m_DataManager.DeleteRecord(wpcForWorkflow.ID, wpcForWorkflow.Type, User.ID, true);
                            }

                            // Delete TaskProperties
                            ConstructCollection taskPropertiesCollectionForWorkflow = m_DataManager.GetConstructsByParentID(ConstructType.TaskProperties, Construct.ID);
                            if (taskPropertiesCollectionForWorkflow != null && taskPropertiesCollectionForWorkflow.Count > 0)
                            {
                                TaskPropertiesConstruct tpcForWorkflow = (TaskPropertiesConstruct)taskPropertiesCollectionForWorkflow[0];
                                m_DataManager.DeleteRecord(tpcForWorkflow.ID, tpcForWorkflow.Type, User.ID, true);
                            }

                            // Delete WorkflowItemProperties
                            ConstructCollection workflowItemPropertiesCollectionForWorkflow = m_DataManager.GetConstructsByParentID(ConstructType.WorkflowItemProperties, Construct.ID);
                            if (workflowItemPropertiesCollectionForWorkflow != null && workflowItemPropertiesCollectionForWorkflow.Count > 0)
                            {
                                WorkflowItemPropertiesConstruct wipcForWorkflow = (WorkflowItemPropertiesConstruct)workflowItemPropertiesCollectionForWorkflow[0];
                                m_DataManager.DeleteRecord(wipcForWorkflow.ID, wipcForWorkflow.Type, User.ID, true);
                            }

                            // Read by ID as a workflow so that its Items and Triggers lists can be
                            // walked.
                            WorkFlowConstruct wfc = (WorkFlowConstruct)m_DataManager.GetRecord(Construct.ID, ConstructType.Workflow);
                            if (wfc != null && (wfc.Items.Count > 0 || wfc.Triggers.Count > 0))
                            {
                                // Loads every workflow item properties record in the repository
                                // and matches them by ParentID, so the cost grows with items times
                                // records.
                                ConstructCollection workflowItemPropertiesCollection = m_DataManager.GetAllConstructs(ConstructType.WorkflowItemProperties);
                                if (workflowItemPropertiesCollection != null && workflowItemPropertiesCollection.Count > 0)
                                {
                                    ArrayList workflowItems = new ArrayList();
                                    // Items and triggers are walked together; both lists must hold
                                    // WorkFlowItemConstruct entries for the cast in the loop.
                                    workflowItems.AddRange(wfc.Items);
                                    workflowItems.AddRange(wfc.Triggers);

                                    foreach (WorkFlowItemConstruct wici in workflowItems)
                                    {
                                        for (int j = 0; j < workflowItemPropertiesCollection.Count; j++)
                                        {
                                            WorkflowItemPropertiesConstruct wipc = (WorkflowItemPropertiesConstruct)workflowItemPropertiesCollection[j];
                                            if (wipc.ParentID == wici.ID)
                                            {
                                                m_DataManager.DeleteRecord(wipc.ID, wipc.Type, User.ID, true);
                                                // Dropping the matched record from the local list
                                                // keeps later items from scanning it again. The
                                                // break right after avoids stepping past the shifted
                                                // index and means at most one record is removed per
                                                // item.
                                                workflowItemPropertiesCollection.RemoveAt(j);
                                                break;
                                            }
                                        }
                                    }
                                   
                                }
                            }
                        }
                        break;
                    #endregion

                    #region process

                    case ConstructType.Process:
                        break;

                    #endregion

                    #region agent
                    // Agent deletion also fixes references held elsewhere: the agent's own
                    // properties record, the server-wide default agent, and every agent group that
                    // lists it.
                    case ConstructType.Agent:
                        // Delete Agent Properties
                        ConstructCollection agentPropertiesCollection = m_DataManager.GetConstructsByParentID(ConstructType.AgentProperties, Construct.ID);
                        if (agentPropertiesCollection != null && agentPropertiesCollection.Count > 0)
                        {
                            AgentPropertiesConstruct apc = (AgentPropertiesConstruct)agentPropertiesCollection[0];
                            m_DataManager.DeleteRecord(apc.ID, apc.Type, User.ID, true);
                        }

                        // Delete Any default Agent settings
                        ConstructCollection defaultAgentCollection = m_DataManager.GetConstructsByParentID(ConstructType.WorkflowProperties, InfoManagerConstants.SERVER_PROPERTIES_ID);
                        // Server-level workflow properties are stored under the server properties
                        // ID, and the first such record holds the default agent.
                        if (defaultAgentCollection != null && defaultAgentCollection.Count > 0)
                        {
                            WorkflowPropertiesConstruct defaultAgentWPC = (WorkflowPropertiesConstruct)defaultAgentCollection[0];
                            if (defaultAgentWPC.DefaultAgentID == Construct.ID)
                            {
                                //pick new default construct if available, otherwise empty string
                                ConstructCollection agentCollectionForDefault = m_DataManager.GetAllConstructs(ConstructType.Agent);
                                if (agentCollectionForDefault != null && agentCollectionForDefault.Count > 0)
                                {
                                    // The first agent returned by GetAllConstructs becomes the new
                                    // default; with no agents, the default is set to an empty
                                    // string.
                                    AgentConstruct defaultAgentAC = (AgentConstruct)agentCollectionForDefault[0];
                                    defaultAgentWPC.DefaultAgentID = defaultAgentAC.ID;
                                }
                                else
                                {
                                    defaultAgentWPC.DefaultAgentID = string.Empty;
                                }
                                // Saved only when the default pointed at this agent.
                                m_DataManager.UpdateRecord(defaultAgentWPC, User.ID);
                            }
                        }

                        // Remove any AgentGroupConstruct that may reference this construct
                        ConstructCollection agentGroupCollection = m_DataManager.GetAllConstructs(ConstructType.AgentGroup);
                        // Each group that holds the agent ID is updated individually.
                        if (agentGroupCollection != null && agentGroupCollection.Count > 0)
                        {
                            for (int i = 0; i < agentGroupCollection.Count; i++)
                            {
                                AgentGroupConstruct agc = (AgentGroupConstruct)agentGroupCollection[i];
                                if (agc.AgentIDs.Contains(Construct.ID))
                                {
                                    agc.AgentIDs.Remove(Construct.ID);
                                    m_DataManager.UpdateRecord(agc, User.ID);
                                }
                            }
                        }
                        break;
                    #endregion

                    #region agentGroup
                    case ConstructType.AgentGroup:
                        break;
                    #endregion

                    #region user
                    // User deletion removes the user from every group. It then deletes the item,
                    // system and API permissions whose GroupID is the user's own ID, since
                    // permission records can target a user directly, as the Validate methods also
                    // show.
                    case ConstructType.User:
                        ConstructCollection userGroupCollection = m_DataManager.GetAllConstructs(ConstructType.UserGroup);
                        if (userGroupCollection != null
                                && userGroupCollection.Count > 0)
                        {
                            for (int i = 0; i < userGroupCollection.Count; i++)
                            {
                                UserGroupConstruct ugc = (UserGroupConstruct)userGroupCollection[i];
                                if (ugc.UserIDs.Contains(Construct.ID))
                                {
                                    ugc.UserIDs.Remove(Construct.ID);
                                    m_DataManager.UpdateRecord(ugc, User.ID);
                                }
                            }

                        }

                        List<ItemPermissionsConstruct> itemPermissionsByGroup1 = m_DataManager.GetAllItemPermissionsByGroup(Construct.ID);

                        foreach (ItemPermissionsConstruct ip in itemPermissionsByGroup1)
                            m_DataManager.DeleteRecord(ip.ID, ip.Type, User.ID, true);

                        //Delete all System and API Permissions where this construct is the GroupID
                        SystemPermissionsConstruct sysPermission1 = m_DataManager.GetSystemPermissionsForGroup(Construct.ID);

                        if (sysPermission1 != null)
                            m_DataManager.DeleteRecord(sysPermission1.ID, sysPermission1.Type, User.ID, true);

                        ApiPermissionsConstruct apiPermission1 = m_DataManager.GetApiPermissionsForGroup(Construct.ID);

                        if (apiPermission1 != null)
                            m_DataManager.DeleteRecord(apiPermission1.ID, apiPermission1.Type, User.ID, true);

                        break;
                    #endregion

                    #region usergroup
                    // Group deletion removes the permissions granted to the group; the user
                    // records listed in the group are left in place.
                    case ConstructType.UserGroup:
                        //We must delete all Item Security entries for this UserGroup.
                        List<ItemPermissionsConstruct> itemPermissionsByGroup2 = m_DataManager.GetAllItemPermissionsByGroup(Construct.ID);

                        foreach (ItemPermissionsConstruct ip in itemPermissionsByGroup2)
                            m_DataManager.DeleteRecord(ip.ID, ip.Type, User.ID, true);

                        //Delete all system and api permissions where this construct is the GroupID
                        SystemPermissionsConstruct sysPermission2 = m_DataManager.GetSystemPermissionsForGroup(Construct.ID);

                        if (sysPermission2 != null)
                            m_DataManager.DeleteRecord(sysPermission2.ID, sysPermission2.Type, User.ID, true);

                        ApiPermissionsConstruct apiPermission2 = m_DataManager.GetApiPermissionsForGroup(Construct.ID);

                        if (apiPermission2 != null)
                            m_DataManager.DeleteRecord(apiPermission2.ID, apiPermission2.Type, User.ID, true);

                        break;
                    #endregion

                    #region trigger

                    case ConstructType.Trigger:
                        break;

                    #endregion

                    case ConstructType.SystemPermission:
                        break;

                    case ConstructType.ApiPermission:
                        break;

                    case ConstructType.ItemPermission:
                        break;
                    case ConstructType.Credential:
                        break;
                }
                // finally delete this construct
                //only delete if not in the recycle bin 
                //the delete from recycle bin has a separate call to deleterecord
                if (!InRecycleBin)
                {
                    // The construct's own record goes last, after its dependents, and the removal
                    // event is written through the logging manager created in Start.
                    m_DataManager.DeleteRecord(Construct.ID, Construct.Type, User.ID, true);
                    // log this event
                    m_LoggingManager.LogRemoveEvent(Construct, User, ConnectionID);

                }
            }
            catch (Exception)
            {
                //Problem deleting construct
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes everything parented to the folder in nine passes: subfolders first, recursively,
        /// then tasks, workflows, triggers, users, user groups, agents, agent groups and processes.
        /// Each child goes through DeleteConstruct with InRecycleBin false. The first child that
        /// returns false stops the whole operation with an InvalidOperationException naming it.
        /// Children already deleted stay deleted.
        /// </summary>
        protected void DeleteFolderContents(AutomationConstruct Folder, UserConstruct User, String ConnectionID)
        {
            // get folder contents

            // Phase I - Delete Folders            

            ConstructCollection foldersCC = m_DataManager.GetConstructsByParentID(ConstructType.Folder, Folder.ID);
            // Each collection is fetched once and indexed, so deleting records does not shift the
            // loop over it.
            for (int count = 0; count < foldersCC.Count; count++)
            {
                FolderConstruct fc = (FolderConstruct)foldersCC[count];
                // A false result means DeleteConstruct caught an exception. It is rethrown as
                // InvalidOperationException, so the calling DeleteConstruct returns false as well.
                if (!DeleteConstruct(fc, User, ConnectionID))
                    throw new InvalidOperationException("Could not delete " + fc.Name);
            }

            // Phase II - Delete tasks

            ConstructCollection tasksCC = m_DataManager.GetConstructsByParentID(ConstructType.Task, Folder.ID);
            for (int count = 0; count < tasksCC.Count; count++)
            {
                TaskConstruct tc = (TaskConstruct)tasksCC[count];
                if (!DeleteConstruct(tc, User, ConnectionID))
                    throw new InvalidOperationException("Could not delete " + tc.Name);
            }

            // Phase III - Delete Workflows

            ConstructCollection workflowsCC = m_DataManager.GetConstructsByParentID(ConstructType.Workflow, Folder.ID);
            for (int count = 0; count < workflowsCC.Count; count++)
            {
                WorkFlowConstruct wfc = (WorkFlowConstruct)workflowsCC[count];
                if (!DeleteConstruct(wfc, User, ConnectionID))
                    throw new InvalidOperationException("Could not delete " + wfc.Name);
            }

            // Phase IV - Delete triggers

            ConstructCollection triggersCC = m_DataManager.GetConstructsByParentID(ConstructType.Trigger, Folder.ID);
            for (int count = 0; count < triggersCC.Count; count++)
            {
                TriggerConstruct tc = (TriggerConstruct)triggersCC[count];
                if (!DeleteConstruct(tc, User, ConnectionID))
                    throw new InvalidOperationException("Could not delete " + tc.Name);
            }

            //Phase V - Delete Users
            
            ConstructCollection usersCC = m_DataManager.GetConstructsByParentID(ConstructType.User, Folder.ID);
            for (int count = 0; count < usersCC.Count; count++)
            {
                UserConstruct uc = (UserConstruct)usersCC[count];
                if (!DeleteConstruct(uc, User, ConnectionID))
                    throw new InvalidOperationException("Could not delete " + uc.Name);
            }

            //Phase VI - Delete User Groups
            
            ConstructCollection userGroupsCC = m_DataManager.GetConstructsByParentID(ConstructType.UserGroup, Folder.ID);
            for (int count = 0; count < userGroupsCC.Count; count++)
            {
                UserGroupConstruct ugc = (UserGroupConstruct)userGroupsCC[count];
                if (!DeleteConstruct(ugc, User, ConnectionID))
                    throw new InvalidOperationException("Could not delete " + ugc.Name);
            }

            // Phase VII - Delete Agents

            ConstructCollection agentsCC = m_DataManager.GetConstructsByParentID(ConstructType.Agent, Folder.ID);
            for (int count = 0; count < agentsCC.Count; count++)
            {
                AgentConstruct ac = (AgentConstruct)agentsCC[count];
                if (!DeleteConstruct(ac, User, ConnectionID))
                    throw new InvalidOperationException("Could not delete " + ac.Name);
            }

            //Phase VIII - Delete Agent Groups
            
            ConstructCollection agentGroupsCC = m_DataManager.GetConstructsByParentID(ConstructType.AgentGroup, Folder.ID);
            for (int count = 0; count < agentGroupsCC.Count; count++)
            {
                AgentGroupConstruct agc = (AgentGroupConstruct)agentGroupsCC[count];
                if (!DeleteConstruct(agc, User, ConnectionID))
                    throw new InvalidOperationException("Could not delete " + agc.Name);
            }

            // Phase IX - Delete Processes

            ConstructCollection processesCC = m_DataManager.GetConstructsByParentID(ConstructType.Process, Folder.ID);
            for (int count = 0; count < processesCC.Count; count++)
            {
                ProcessConstruct pc = (ProcessConstruct)processesCC[count];
                if (!DeleteConstruct(pc, User, ConnectionID))
                    throw new InvalidOperationException("Could not delete " + pc.Name);
            }
        }
 
        /// <summary>
        /// Decides whether a user may perform an item operation. Hard-coded IDs are checked first,
        /// then security licensing and the user's enabled flag. The method then walks up from the
        /// construct through its parent folders and stops at the first level where any record
        /// matches the user or an enabled group; there, one denial beats any allowances. Example:
        /// an item with no records, in a folder where group A allows Edit and group B denies it,
        /// gives false for a member of both.
        /// </summary>
        public bool ValidateOperation(ObjectConstruct Construct, String UserID, ItemPermissionType Operation)
        {
            #region Hard-Coded Validation for Security Permissions

            //the administrator group itself cannot be read, edited or moved
            if (Construct != null && Construct.ID == "{6AD627E8-373B-4104-81B7-9670A9D2F430}")
                switch (Operation)
                {
                    // For this fixed construct ID, Read, Edit and Move are refused before the user
                    // is considered, so even the bypass IDs below cannot do them; other operations
                    // continue.
                    case ItemPermissionType.Read:
                    case ItemPermissionType.Edit:
                    case ItemPermissionType.Move:
                        return false;
                }

            // administrator has all access
            if (UserID == "{6AD627E8-373B-4104-81B7-9670A9D2F430}" ||
                UserID == "{F910794D-0969-409d-9096-BB9A5BF3D5FE}" ||
                UserID == "{D861132E-8459-4201-A487-7349CA0AAA80}")
            {
                // Any of these three fixed user IDs passes without consulting the license or the
                // permission records.
                return true;
            }

            LicenseKeyInfo licenseInfo;

            // When security is not licensed, every remaining user is allowed.
            m_LicenseManager.GetLicenseKeyInfo(out licenseInfo);

            if (!licenseInfo.SecurityEnabled)
                return true;

            #endregion

            //ensure user not disabled
            AutomationConstruct uc = m_DataManager.GetRecord(UserID, ConstructType.User);
            // UserID must name an existing user record, because the result is used without a null
            // check; a disabled user is refused outright.
            if (!uc.Enabled)
                return false;

            #region look for users groups and security access

            // The user's own ID comes first, followed by each enabled group whose member list
            // contains the user, with member IDs compared case-insensitively.
            List<String> UserAndGroupIDs = new List<string>();
            UserAndGroupIDs.Add(UserID);

            // collect all the groups this user is in
            ConstructCollection userGroupCollection = m_DataManager.GetAllConstructs(ConstructType.UserGroup);

            for (int i = 0; i < userGroupCollection.Count; i++)
            {
                UserGroupConstruct ugc = (UserGroupConstruct)userGroupCollection[i];

                // check this groups user list for our user ID
                if (ugc.Enabled)
                {
                    foreach (string userInGroup in ugc.UserIDs)
                    {
                        if (userInGroup.ToLower() == UserID.ToLower())
                        {
                            // found it so add it to the users and groups id list
                            UserAndGroupIDs.Add(ugc.ID);
                            // Stops scanning this group once the user is found, so each group is
                            // added at most once.
                            break;
                        }
                    }
                }
            }

            // A null construct skips the walk entirely and ends in the default denial.
            ObjectConstruct RuleToCheck = Construct;
            int CountAllowances = 0;
            int CountDenials = 0;
            // The counts are only ever compared with zero. The walk moves upward while no record
            // at the current level has matched, and stops at the first level with any match or
            // when the parent lookup returns null.
            while (CountDenials + CountAllowances == 0 && RuleToCheck != null)
            {
                //get all item permissions for this item..
                List<ItemPermissionsConstruct> ipcs = m_DataManager.GetAllItemPermissionsForItem(RuleToCheck.ID);

                foreach (ItemPermissionsConstruct ipc in ipcs)
                {
                    //evaluate any security for given UserID and its groups                    
                    foreach (string uid in UserAndGroupIDs)
                    {
                        //check to see if the permission is for the user or a specific group
                        if (ipc.GroupID.ToLower() == uid.ToLower() || ipc.GroupID.ToLower() == UserID.ToLower())
                        {
                            //once we examine the permissions for a user at a particular level
                            //and find an answer, we can stop..
                            switch (Operation)
                            {
                                // Each case reads the matching flag from the record. Because the
                                // second test accepts a user-level record on every pass, such a
                                // record is counted once for each entry in UserAndGroupIDs; this
                                // only raises a count that is compared with zero.
                                case ItemPermissionType.Create:
                                    if (ipc.CreatePermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Read:
                                    if (ipc.ReadPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Edit:
                                    if (ipc.EditPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Delete:
                                    if (ipc.DeletePermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Move:
                                    if (ipc.MovePermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Enable:
                                    if (ipc.EnablePermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Run:
                                    if (ipc.RunPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Stop:
                                    if (ipc.StopPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Import:
                                    if (ipc.ImportPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Export:
                                    if (ipc.ExportPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Staging:
                                    if (ipc.StagingPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Assign:
                                    if (ipc.AssignPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Security:
                                    if (ipc.SecurityPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Resume:
                                    if (ipc.ResumePermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Resurrect:
                                    if (ipc.ResurrectPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.RunFromHere:
                                    if (ipc.RunFromHerePermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Upgrade:
                                    if (ipc.UpgradePermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.Lock:
                                    if (ipc.LockPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                // Revision / RecycleBin stuff
                                case ItemPermissionType.DeleteRevision:
                                    if (ipc.DeleteRevisionPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.UpdateRevision:
                                    if (ipc.UpdateRevisionPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.RestoreRevision:
                                    if (ipc.RestoreRevisionPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.DeleteRevisionFromRecycleBin:
                                    if (ipc.DeleteRevisionFromRecycleBinPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                                case ItemPermissionType.RestoreRevisionFromRecycleBin:
                                    if (ipc.RestoreRevisionFromRecycleBinPermission) CountAllowances++;
                                    else CountDenials++;
                                    break;

                            }
                        }
                    }
                }
                // Before assuming this is the root construct, check to see if it's a security object
                // security objects have a parent id pointing to their type, not an 'individual id'
                if (RuleToCheck.ParentID == "{589D12C2-1282-4466-B7E3-FE547509AF31}"
                    || RuleToCheck.ParentID == "{E893A7FD-2758-4315-9181-93F8728332E5}"
                    || RuleToCheck.ParentID == "{5B00CA35-3EFB-41ea-95C0-D8B50B9BFA9F}"
                    || RuleToCheck.ParentID == "{8E19BEB0-9625-4810-AF6E-5EAD7069E83C}"
                    || RuleToCheck.ParentID == "{CF0A8EFD-08A7-47b1-9A2A-335B743D284A}"
                    || RuleToCheck.ParentID == "{E6B6C664-3B87-43a1-AD19-4B60191B8F3C}"
                    || RuleToCheck.ParentID == "{A5B6AF52-5DAC-45a0-8B26-602E3E3BBC59}"
                    || RuleToCheck.ParentID == "{84334DCF-3643-4988-83CA-79019097AA7D}"
                    || RuleToCheck.ParentID == "{65B26C46-C286-45d8-88AE-2E16774F0DAB}"
                    )
                {
                    //this indicates a security object check in root - seed permissions in main window
                    AutomationObjectInfoConstruct aoi = new AutomationObjectInfoConstruct();
                    // The new construct carries only the root ID, so the next pass reads the
                    // permissions stored against that root. The following parent lookup uses
                    // whatever ParentID the new construct starts with.
                    aoi.ID = RuleToCheck.ParentID;
                    RuleToCheck = aoi;
                }
                else
                    //not a security object check so get the actual parent for this item
                    RuleToCheck = m_DataManager.GetRecord(RuleToCheck.ParentID, ConstructType.Folder);
            }

            // Reached when a level matched or the walk ran out of parents. Operations with no case
            // above never match, so they end in the default denial.
            if (CountDenials > 0) return false; //denials trump
            else if (CountAllowances > 0) return true;
            else return false; //deny by default

            #endregion
        }

        /// <summary>
        /// Same group gathering and denial-wins rule as ValidateOperation, applied to the
        /// server-wide system permission records with no folder walk, so every matching record
        /// counts. Only one fixed user ID bypasses the check here, against three in
        /// ValidateOperation.
        /// </summary>
        protected bool ValidateSystemOperation(String UserID, SystemPermissionType Operation)
        {

            // administrator has all access
            if (UserID == "{6AD627E8-373B-4104-81B7-9670A9D2F430}")
                return true;

            LicenseKeyInfo licenseInfo;

            m_LicenseManager.GetLicenseKeyInfo(out licenseInfo);

            if (!licenseInfo.SecurityEnabled)
                return true;

            List<String> UserAndGroupIDs = new List<string>();

            // As in ValidateOperation, UserID must name an existing user, and a disabled user is
            // refused before groups are gathered.
            AutomationConstruct uc = m_DataManager.GetRecord(UserID, ConstructType.User);
            if (!uc.Enabled)
                return false;

            UserAndGroupIDs.Add(UserID);

            // collect all the groups this user is in
            ConstructCollection userGroupCollection = m_DataManager.GetAllConstructs(ConstructType.UserGroup);

            for (int i = 0; i < userGroupCollection.Count; i++)
            {
                UserGroupConstruct ugc = (UserGroupConstruct)userGroupCollection[i];

                if (ugc.Enabled)
                {
                    // check this groups user list for our user ID
                    foreach (string userInGroup in ugc.UserIDs)
                    {
                        if (userInGroup.ToLower() == UserID.ToLower())
                        {
                            // found it so add it to the users and groups id list
                            UserAndGroupIDs.Add(ugc.ID);
                            break;
                        }
                    }
                }
            }

            int CountAllowances = 0;
            int CountDenials = 0;

            //get all the system permissions for the server..
            List<SystemPermissionsConstruct> sysPermissions = m_DataManager.GetAllSystemPermissions();

            // Every matching record counts at once, so a single denying group blocks the operation
            // even if the user's own record allows it.
            foreach (SystemPermissionsConstruct sysPermission in sysPermissions)
            {
                //evaluate any security for given UserID and its groups                    
                foreach (string uid in UserAndGroupIDs)
                {
                    //check to see if the permission is for the user or a specific group
                    if (sysPermission.GroupID.ToLower() == uid.ToLower() || sysPermission.GroupID.ToLower() == UserID.ToLower())
                    {
                        //once we examine the permissions for a user at a particular level
                        //and find an answer, we can stop..
                        switch (Operation)
                        {
                            case SystemPermissionType.Deploy:
                                if (sysPermission.DeployPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.ViewReports:
                                if (sysPermission.ViewReportsPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.ViewPreferences:
                                if (sysPermission.ViewPreferencesPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.EditPreferences:
                                if (sysPermission.EditPreferencesPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.ViewServerSettings:
                                if (sysPermission.ViewServerSettingsPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.EditServerSettings:
                                if (sysPermission.EditServerSettingsPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.ViewDefaultProperties:
                                if (sysPermission.ViewDefaultPropertiesPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.EditDefaultProperties:
                                if (sysPermission.EditDefaultPropertiesPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.ViewLicensing:
                                if (sysPermission.ViewLicensingPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.EditLicensing:
                                if (sysPermission.EditLicensingPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.ToggleTriggering:
                                if (sysPermission.ToggleTriggeringPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.ViewCalendar:
                                if (sysPermission.ViewCalendarPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.EditDashboard:
                                if (sysPermission.EditDashboardPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.ViewDashboard:
                                if (sysPermission.ViewDashboardPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.EditRevisionManagement:
                                if (sysPermission.EditRevisionManagementPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.ViewRevisionManagement:
                                if (sysPermission.ViewRevisionManagementPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.ViewRecycleBin:
                                if (sysPermission.ViewRecycleBinPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.ViewCredentials:
                                if (sysPermission.ViewCredentialsPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.EditCredentials:
                                if (sysPermission.EditCredentialsPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.ViewVaultConnections:
                                if (sysPermission.ViewVaultConnectionsPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case SystemPermissionType.EditVaultConnections:
                                if (sysPermission.EditVaultConnectionsPermission) CountAllowances++;
                                else CountDenials++;
                                break;
                        }
                    }
                }
            }

            // No matching record, or an operation with no case above, gives false.
            if (CountDenials > 0) return false; //denials trump
            else if (CountAllowances > 0) return true;
            else return false; //deny by default

        }

        /// <summary>
        /// API counterpart of ValidateSystemOperation. It uses the same bypass ID, license check,
        /// enabled check and group gathering, scores all API permission records with denials
        /// winning, and returns false when nothing matches.
        /// </summary>
        protected bool ValidateAPIOperation(String UserID, ApiPermissionType Operation)
        {

            // administrator has all access
            if (UserID == "{6AD627E8-373B-4104-81B7-9670A9D2F430}")
                return true;

            LicenseKeyInfo licenseInfo;

            m_LicenseManager.GetLicenseKeyInfo(out licenseInfo);

            if (!licenseInfo.SecurityEnabled)
                return true;

            List<String> UserAndGroupIDs = new List<string>();

            AutomationConstruct uc = m_DataManager.GetRecord(UserID, ConstructType.User);
            if (!uc.Enabled)
                return false;

            UserAndGroupIDs.Add(UserID);

            // collect all the groups this user is in
            ConstructCollection userGroupCollection = m_DataManager.GetAllConstructs(ConstructType.UserGroup);

            for (int i = 0; i < userGroupCollection.Count; i++)
            {
                UserGroupConstruct ugc = (UserGroupConstruct)userGroupCollection[i];

                if (ugc.Enabled)
                {
                    // check this groups user list for our user ID
                    foreach (string userInGroup in ugc.UserIDs)
                    {
                        if (userInGroup.ToLower() == UserID.ToLower())
                        {
                            // found it so add it to the users and groups id list
                            UserAndGroupIDs.Add(ugc.ID);
                            break;
                        }
                    }
                }
            }

            int CountAllowances = 0;
            int CountDenials = 0;

            //get all the api permissions for the server..
            List<ApiPermissionsConstruct> apiPermissions = m_DataManager.GetAllApiPermissions();

            // Example: a user record allows TasksList and a group record denies it. The user
            // record is counted on both passes, giving two allowances and one denial, so the
            // result is false.
            foreach (ApiPermissionsConstruct apiPermission in apiPermissions)
            {
                //evaluate any security for given UserID and its groups                    
                foreach (string uid in UserAndGroupIDs)
                {
                    //check to see if the permission is for the user or a specific group
                    if (apiPermission.GroupID.ToLower() == uid.ToLower() || apiPermission.GroupID.ToLower() == UserID.ToLower())
                    {
                        //once we examine the permissions for a user at a particular level
                        //and find an answer, we can stop..
                        switch (Operation)
                        {
                            case ApiPermissionType.AgentGroupsList:
                                if (apiPermission.AgentGroupsListPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case ApiPermissionType.AgentsList:
                                if (apiPermission.AgentsListPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case ApiPermissionType.FoldersList:
                                if (apiPermission.FoldersListPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case ApiPermissionType.ProcessesList:
                                if (apiPermission.ProcessesListPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case ApiPermissionType.TasksList:
                                if (apiPermission.TasksListPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case ApiPermissionType.TriggersList:
                                if (apiPermission.TriggersListPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case ApiPermissionType.UserGroupsList:
                                if (apiPermission.UserGroupsListPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case ApiPermissionType.UsersList:
                                if (apiPermission.UsersListPermission) CountAllowances++;
                                else CountDenials++;
                                break;

                            case ApiPermissionType.WorkflowsList:
                                if (apiPermission.WorkflowsListPermission) CountAllowances++;
                                else CountDenials++;
                                break;
                        }
                    }
                }
            }

            if (CountDenials > 0) return false; //denials trump
            else if (CountAllowances > 0) return true;
            else return false; //deny by default

        }                

        /// <summary>
        /// Reads EnableAPI from the properties assigned before Start, not from the record that
        /// LoadServerProperties reads.
        /// </summary>
        protected bool chkAPIEnabled()
        {
            if (m_ServerProperties.EnableAPI)
                return true;
            else
                return false;
        }

        /// <summary>
        /// True when nobody holds the lock, when the caller is the fixed ID checked here, or when
        /// the caller is the locking user. The last comparison is exact and case-sensitive, unlike
        /// the group matching in the Validate methods.
        /// </summary>
        private bool ValidateLockedForModificationForUser(AutomationConstruct CurrentConstruct, String UserID)
        {
            // administrator always has rights to edit
            if (UserID == "{6AD627E8-373B-4104-81B7-9670A9D2F430}"
                || string.IsNullOrEmpty(CurrentConstruct.LockedBy))
                return true;

            // user that has it locked always has rights to edit
            if (UserID == CurrentConstruct.LockedBy)
                return true;

            return false;
        }

        /// <summary>
        /// Recursively checks whether the user could modify everything under a folder. Workflow,
        /// task, process and trigger types are queried directly. Otherwise the first of task,
        /// workflow, trigger and process with children here becomes the type, passed down so
        /// subfolders are checked for it alone. Example: Unknown on a folder holding only workflows
        /// becomes Workflow, so subfolders list only workflows. Any locked item returns false at
        /// once.
        /// </summary>
        private bool ValidateFolderContentsLockedForModificationForUser(String FolderID, ConstructType FolderContentType, String UserID)
        {

            // administrator always has rights to edit
            if (UserID == "{6AD627E8-373B-4104-81B7-9670A9D2F430}")
            {
                return true;
            }

            ConstructCollection folderContentsCC = new ConstructCollection();

            // The DataManagers need a subholder to return the objects to.
            // However, the server code itself refers to it by the parent.
            // So for example, when we recurse down the folder contents,
            // we need to know that the subcontents for a FolderContents holder
            // are actually folders.  
            if (FolderContentType == ConstructType.Workflow
                || FolderContentType == ConstructType.Task
                || FolderContentType == ConstructType.Process
                || FolderContentType == ConstructType.Trigger)
            {
                // it's one of the 'flat' container folder contents
                folderContentsCC = m_DataManager.GetConstructsByParentID(FolderContentType, FolderID);
            }
            else
            {
                // it's (presumably) some type of 'nested'  container folder contents
                // we need to look for tasks first.. then workflows.. then triggers.. and
                // then adjust the FolderContentType accordingly.
                folderContentsCC = m_DataManager.GetConstructsByParentID(ConstructType.Task, FolderID);
                // Tasks are tried first, and the first kind that has any children decides the type
                // for this folder and its subfolders.
                if (folderContentsCC.Count > 0)
                {
                    FolderContentType = ConstructType.Task;
                }
                else
                {
                    folderContentsCC = m_DataManager.GetConstructsByParentID(ConstructType.Workflow, FolderID);
                    if (folderContentsCC.Count > 0)
                    {
                        FolderContentType = ConstructType.Workflow;
                    }
                    else
                    {
                        folderContentsCC = m_DataManager.GetConstructsByParentID(ConstructType.Trigger, FolderID);
                        if (folderContentsCC.Count > 0)
                        {
                            FolderContentType = ConstructType.Trigger;
                        }
                        else
                        {
                            // Process is tried last. When it is empty too, the type stays as
                            // passed in and each subfolder repeats this probing.
                            folderContentsCC = m_DataManager.GetConstructsByParentID(ConstructType.Process, FolderID);
                            if (folderContentsCC.Count > 0)
                            {
                                FolderContentType = ConstructType.Process;
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < folderContentsCC.Count; i++)
            {
                // need to make sure its the right type
                // since the interface doesn't seem to allow 
                // us to type-cast from ObjectConstruct to
                // AutomationConstruct
                AutomationConstruct cc = (AutomationConstruct)folderContentsCC[i];

                // see if the rep item is locked for modification
                if (ValidateLockedForModificationForUser(cc, UserID) == false)
                {
                    return false;
                }
            }


            // gather the folder items in the folder and
            // check if they are locked as well.
            ConstructCollection folderFolderCC = m_DataManager.GetConstructsByParentID(ConstructType.Folder, FolderID);

            // Subfolders are checked after this folder's own items, using the type settled above;
            // recursion depth follows the folder nesting.
            for (int i = 0; i < folderFolderCC.Count; i++)
            {
                FolderConstruct cc = (FolderConstruct)folderFolderCC[i];
                if (ValidateFolderContentsLockedForModificationForUser(cc.ID, FolderContentType, UserID) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when the user may modify the construct; otherwise it sets ErrorText for the
        /// caller and returns false. False comes from a null construct, a folder with locked
        /// contents, a locked workflow, task, trigger or process, or properties whose parent item
        /// is locked. Other types pass.
        /// </summary>
        protected bool ValidateAutomationConstructForLockedBy(AutomationConstruct Construct, String CurrentUserID, ref String ErrorText)
        {
            if (Construct == null)
            {
                ErrorText = ServerStrings.ItemNotFound;
                return false;
            }

            // First, ensure the folder is not locked
            if (Construct.Type == ConstructType.Folder
                && ValidateFolderContentsLockedForModificationForUser(Construct.ID, ConstructType.Unknown, CurrentUserID) == false)
            {
                // Reached when any item below the folder is locked by someone else. The folder
                // check starts from Unknown, so the content type is probed.
                ErrorText = ServerStrings.RepositoryFolderContentLocked;
                return false;
            }

            // Next, see if that item is locked
            if ((Construct.Type == ConstructType.Workflow
               || Construct.Type == ConstructType.Task
               || Construct.Type == ConstructType.Trigger
               || Construct.Type == ConstructType.Process)
                && ValidateLockedForModificationForUser(Construct, CurrentUserID) == false)
            {
                // Falls back to the raw LockedBy ID when it does not resolve to a user record, so
                // the message still names the lock holder.
                String lockedBy = Construct.LockedBy;
                UserConstruct lockedByUser = m_DataManager.GetRecord(Construct.LockedBy, ConstructType.User) as UserConstruct;

                if (lockedByUser != null)
                {
                    lockedBy = lockedByUser.Name;
                }

                // Triggers use the condition-locked message format.
                switch (Construct.Type)
                {
                    case ConstructType.Process:
                        ErrorText = string.Format(ServerStrings.RepositoryProcessLockedStringFormat, Construct.Name, lockedBy);
                        break;
                    case ConstructType.Task:
                        ErrorText = string.Format(ServerStrings.RepositoryTaskLockedStringFormat, Construct.Name, lockedBy);
                        break;
                    case ConstructType.Trigger:
                        ErrorText = string.Format(ServerStrings.RepositoryConditionLockedStringFormat, Construct.Name, lockedBy);
                        break;
                    case ConstructType.Workflow:
                        ErrorText = string.Format(ServerStrings.RepositoryWorkflowLockedStringFormat, Construct.Name, lockedBy);
                        break;
                    default:
                        ErrorText = string.Empty;
                        break;
                }
                return false;
            }

            // Next, if they're trying to edit properites, 
            // ensure the parent item is not locked.
            if (Construct.Type == ConstructType.TaskProperties
                || Construct.Type == ConstructType.WorkflowProperties)
            {
                // The parent is read by ParentID, and its lock decides whether the properties may
                // be edited.
                AutomationConstruct parentItem = m_DataManager.GetRecord(Construct.ParentID, Construct.Type);

                if (ValidateLockedForModificationForUser(parentItem, CurrentUserID) == false)
                {
                    String lockedBy = parentItem.LockedBy;
                    UserConstruct lockedByUser = m_DataManager.GetRecord(parentItem.LockedBy, ConstructType.User) as UserConstruct;

                    if (lockedByUser != null)
                    {
                        lockedBy = lockedByUser.Name;
                    }

                    // Only task and workflow parents get a formatted message; any other parent
                    // type gives an empty ErrorText with a false result.
                    switch (parentItem.Type)
                    {
                        case ConstructType.Task:
                            ErrorText = string.Format(ServerStrings.RepositoryTaskLockedStringFormat, parentItem.Name, lockedBy);
                            break;
                        case ConstructType.Workflow:
                            ErrorText = string.Format(ServerStrings.RepositoryWorkflowLockedStringFormat, parentItem.Name, lockedBy);
                            break;
                        default:
                            ErrorText = string.Empty;
                            break;
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Combines exclusion periods from server, workflow and construct, in that order. The three
        /// reads run as parallel tasks, and each is awaited in turn before its list is merged. With
        /// Trim, a workflow or construct entry carrying a RemoveID is not added; it removes the
        /// first merged entry with that ID. Example: server E1 with ID "a", plus workflow W1
        /// (RemoveID "a") and W2, gives [W2].
        /// </summary>
        protected List<ExclusionPeriod> GetCompositeExclusions(String ConstructID, String WorkflowID, String ServerID, bool Trim, ConstructType SourceType)
        {
            List<ExclusionPeriod> aggregateExclusions = new List<ExclusionPeriod>();

            //server exclusions
            object SyncServer = new object();
            // Each fetch has its own lock object, taken by the worker while assigning and by this
            // thread while reading, so the list written on the pool thread is visible here. The
            // parallel calls require the data manager to handle concurrent reads.
            Tasks.Task ExclusionsForServerTask = null;
            List<ExclusionPeriod> ExclusionsForServer = null;
            if (!string.IsNullOrEmpty(ServerID))
            {
                ExclusionsForServerTask = Tasks.Task.Factory.StartNew(() =>
                {
                    lock (SyncServer)
                    {
                        // SourceType is passed unchanged to all three reads.
                        ExclusionsForServer = m_DataManager.GetAllItemExclusionsForItem(ServerID, SourceType);
                    }
                },Tasks.TaskCreationOptions.PreferFairness);
            }

            //workflow exclusions
            object SyncWorkflow = new object();
            Tasks.Task ExclusionsForWorkflowTask = null;
            List<ExclusionPeriod> ExclusionsForWorkflow = null;
            if (!string.IsNullOrEmpty(WorkflowID))
            {
                ExclusionsForWorkflowTask = Tasks.Task.Factory.StartNew(() =>
                {
                    lock (SyncWorkflow)
                    {
                        ExclusionsForWorkflow = m_DataManager.GetAllItemExclusionsForItem(WorkflowID, SourceType);
                    }
                }, Tasks.TaskCreationOptions.PreferFairness);
            }

            //construct exclusions
            object SyncConstruct = new object();
            Tasks.Task ExclusionsForConstructTask = null;
            List<ExclusionPeriod> ExclusionsForConstruct = null;
            // A construct ID equal to the workflow ID is skipped so the same exclusions are not
            // merged twice.
            if (!string.IsNullOrEmpty(ConstructID) && ConstructID != WorkflowID)
            {
                ExclusionsForConstructTask = Tasks.Task.Factory.StartNew(() =>
                {
                    lock (SyncConstruct)
                    {
                        ExclusionsForConstruct = m_DataManager.GetAllItemExclusionsForItem(ConstructID, SourceType);
                    }
                }, Tasks.TaskCreationOptions.PreferFairness);
            }

            //whether they return a list or null, we want to move on
            //to evaluate workflow and construct exclusions
            if (!string.IsNullOrEmpty(ServerID))
            {
                if (ExclusionsForServerTask != null)
                {
                    // Wait rethrows a failure from the task wrapped in an AggregateException, so
                    // one failed read ends the whole call.
                    ExclusionsForServerTask.Wait();
                    lock (SyncServer)
                    {
                        // A null list is simply skipped. Server entries are never trimmed, because
                        // nothing has been merged before them.
                        if (ExclusionsForServer != null)
                            aggregateExclusions.AddRange(ExclusionsForServer);
                    }

                }
            }

            if (!string.IsNullOrEmpty(WorkflowID))
            {
                if (ExclusionsForWorkflowTask != null)
                {
                    ExclusionsForWorkflowTask.Wait();
                    lock (SyncWorkflow)
                    {
                        if (ExclusionsForWorkflow != null)
                        {
                            // Without Trim, entries that carry a RemoveID are merged like any
                            // other and remove nothing.
                            if (Trim)
                            {
                                //go in reverse order as we will need to remove items while iterating
                                for (int i = ExclusionsForWorkflow.Count - 1; i > -1; i--)
                                {
                                    //we will remove excluion period objects from the workflow that
                                    //remove exclusions from elsewhere for this execution
                                    ExclusionPeriod ep = ExclusionsForWorkflow[i];
                                    if (!string.IsNullOrEmpty(ep.RemoveID))
                                    {
                                        //remove from current set
                                        ExclusionsForWorkflow.RemoveAt(i);

                                        //remove from composite
                                        for (int j = 0; j < aggregateExclusions.Count; j++)
                                        {
                                            ExclusionPeriod compositeEP = aggregateExclusions[j];
                                            // Only the first merged entry with that ID is removed,
                                            // and a RemoveID that matches nothing is dropped
                                            // without effect. Workflow entries can remove only
                                            // server entries, since the workflow's own entries are
                                            // merged after this loop.
                                            if (ep.RemoveID == compositeEP.ID)
                                            {
                                                aggregateExclusions.RemoveAt(j);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            //add the exclusions from the workflow to the composite

                            aggregateExclusions.AddRange(ExclusionsForWorkflow);
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(ConstructID) && ConstructID != WorkflowID)
            {
                if (ExclusionsForConstructTask != null)
                {
                    ExclusionsForConstructTask.Wait();
                    lock (SyncConstruct)
                    {
                        if (ExclusionsForConstruct != null)
                        {
                            if (Trim)
                            {
                                //go in reverse order as we will need to remove items while iterating
                                for (int i = ExclusionsForConstruct.Count - 1; i > -1; i--)
                                {
                                    //we will remove excluion period objects from the construct that
                                    //remove exclusions from elsewhere for this execution
                                    ExclusionPeriod ep = ExclusionsForConstruct[i];
                                    if (!string.IsNullOrEmpty(ep.RemoveID))
                                    {
                                        //remove from current set
                                        ExclusionsForConstruct.RemoveAt(i);

                                        //remove from composite
                                        for (int j = 0; j < aggregateExclusions.Count; j++)
                                        {
                                            ExclusionPeriod compositeEP = aggregateExclusions[j];
                                            // Construct entries can remove server or workflow
                                            // entries already merged, but not other construct
                                            // entries, which are added after this loop.
                                            if (ep.RemoveID == compositeEP.ID)
                                            {
                                                aggregateExclusions.RemoveAt(j);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            //add the exclusions from the construct to the composite

                            aggregateExclusions.AddRange(ExclusionsForConstruct);
                        }
                    }
                }
            }
            return aggregateExclusions;
        }

        /// <summary>
        /// Returns ConstructName when no construct of that type has the same name, ignoring case.
        /// Otherwise it appends " (n)", with n counting up from 1 across whole passes until a pass
        /// finds no clash. Example, with "Report (1)" listed before "Report": pass one clashes on
        /// "Report" and tries "Report (1)". Pass two clashes on that and tries "Report (2)", and
        /// pass three is clean.
        /// </summary>
        protected string FindGloballyUniqueName(string ConstructName, ConstructType ConstructType)
        {
            // Names are compared across every construct of the type, not within a single folder.
            ConstructCollection allConstructs = m_DataManager.GetAllConstructInfos(ConstructType);
            int numUnderscores = 0;

            String tempName = ConstructName;
            bool theSame;
            // A clash updates the candidate mid-pass, so later entries in the same pass are
            // compared with the new name, and another full pass follows.
            do
            {
                theSame = false;
                for (int i = 0; i < allConstructs.Count; i++)
                {
                    AutomationConstruct ac = (AutomationConstruct)allConstructs[i];
                    if (ac.Name.ToLower() == tempName.ToLower())
                    {
                        numUnderscores++;
                        tempName = string.Format("{0} ({1})", ConstructName, numUnderscores.ToString());
                        theSame = true;
                    }
                }
            } while (theSame);

            return tempName;
        }

        /// <summary>
        /// Reads the server properties record afresh from the data manager instead of using
        /// m_ServerProperties.
        /// </summary>
        protected bool DoesConstructMeetServerStaging(AutomationConstruct ConstructToTest)
        {
            ServerPropertiesConstruct theServerProperties = m_DataManager.GetServerProperties(InfoManagerConstants.SERVER_PROPERTIES_ID);
            return DoesConstructMeetServerStaging(ConstructToTest, theServerProperties);
        }

        /// <summary>
        /// Applies only when UseLowestCompletionState is set. A construct passes when its
        /// CompletionState is not below LowestCompletionState, so a state equal to the minimum is
        /// accepted.
        /// </summary>
        protected bool DoesConstructMeetServerStaging(AutomationConstruct ConstructToTest, ServerPropertiesConstruct ServerProperties)
        {
            if (ServerProperties.UseLowestCompletionState)
            {
                if (ConstructToTest.CompletionState < ServerProperties.LowestCompletionState)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Walks without a folder cache, so every step reads from the data manager.
        /// </summary>
        public string FindRootFolderID(string FolderParentID)
        {
            return FindRootFolderID(FolderParentID, null);
        }

        /// <summary>
        /// Follows ParentID links upward until it reaches one of nine fixed root IDs, which it
        /// returns. The optional dictionary is consulted before the data manager at each step. If a
        /// folder record cannot be found, the walk stops and returns the ID that failed to resolve.
        /// Example: F2, parented to F1, parented to the workflow root, returns the workflow root
        /// ID. The parent chain must end at a root or a missing record.
        /// </summary>
        public string FindRootFolderID(string FolderParentID, Dictionary<string, AutomationConstruct> FolderIDtoFolder)
        {
            string currentFolderID = FolderParentID;
            while (currentFolderID != "{589D12C2-1282-4466-B7E3-FE547509AF31}"
                && currentFolderID != "{E893A7FD-2758-4315-9181-93F8728332E5}"
                && currentFolderID != "{5B00CA35-3EFB-41ea-95C0-D8B50B9BFA9F}"
                && currentFolderID != "{8E19BEB0-9625-4810-AF6E-5EAD7069E83C}"
                && currentFolderID != "{CF0A8EFD-08A7-47b1-9A2A-335B743D284A}"
                && currentFolderID != "{E6B6C664-3B87-43a1-AD19-4B60191B8F3C}"
                && currentFolderID != "{A5B6AF52-5DAC-45a0-8B26-602E3E3BBC59}"
                && currentFolderID != "{84334DCF-3643-4988-83CA-79019097AA7D}"
                && currentFolderID != "{65B26C46-C286-45d8-88AE-2E16774F0DAB}")
            {
                AutomationConstruct fc = null;

                if (FolderIDtoFolder != null
                    && FolderIDtoFolder.ContainsKey(currentFolderID))
                    fc = FolderIDtoFolder[currentFolderID];

                // Records not in the cache are read and cast as folders.
                if(fc == null)
                    fc = (FolderConstruct)m_DataManager.GetRecord(currentFolderID, ConstructType.Folder);

                if (fc == null)
                {
                    break;
                }
                currentFolderID = fc.ParentID;
            }

            return currentFolderID;
        }

        protected bool ValidateRootFolder(string FolderID, ConstructType theType)
        {
            return ValidateRootFolder(FolderID, theType, null);
        }

        /// <summary>
        /// Checks that a folder lies under the root this method pairs with the given type. Agents
        /// accept either of two roots, while permission, credential and any unlisted types always
        /// pass. Example: a task whose folder chain ends at the workflow root gives false. A chain
        /// broken by a missing record returns that record's ID, which matches no root, so the
        /// listed types fail.
        /// </summary>
        protected bool ValidateRootFolder(string FolderID, ConstructType theType, Dictionary<string, AutomationConstruct> FolderIDtoFolder)
        {
            bool returnedValue = true;

            string rootFolderID = FindRootFolderID(FolderID, FolderIDtoFolder);

            switch (theType)
            {
                case ConstructType.Workflow:
                    if (rootFolderID != "{589D12C2-1282-4466-B7E3-FE547509AF31}")
                        returnedValue = false;
                    break;
                case ConstructType.Task:
                    if (rootFolderID != "{E893A7FD-2758-4315-9181-93F8728332E5}")
                        returnedValue = false;
                    break;
                case ConstructType.Trigger:
                    if (rootFolderID != "{5B00CA35-3EFB-41ea-95C0-D8B50B9BFA9F}")
                        returnedValue = false;
                    break;
                case ConstructType.Process:
                    if (rootFolderID != "{8E19BEB0-9625-4810-AF6E-5EAD7069E83C}")
                        returnedValue = false;
                    break;
                case ConstructType.User:
                    if (rootFolderID != "{CF0A8EFD-08A7-47b1-9A2A-335B743D284A}")
                        returnedValue = false;
                    break;
                case ConstructType.UserGroup:
                    if (rootFolderID != "{E6B6C664-3B87-43a1-AD19-4B60191B8F3C}")
                        returnedValue = false;
                    break;
                case ConstructType.AgentGroup:
                    if (rootFolderID != "{65B26C46-C286-45d8-88AE-2E16774F0DAB}")
                        returnedValue = false;
                    break;
                case ConstructType.Agent:
                    if (rootFolderID != "{A5B6AF52-5DAC-45a0-8B26-602E3E3BBC59}"
                        && rootFolderID != "{84334DCF-3643-4988-83CA-79019097AA7D}")
                        returnedValue = false;
                    break;
                case ConstructType.SystemPermission:
                case ConstructType.ApiPermission:
                case ConstructType.ItemPermission:
                case ConstructType.Credential:
                    break;
            }

            return returnedValue;
        }

        /// <summary>
        /// Maps each folder ID in a user's condition, process, task or workflow folder field to
        /// that user. Empty fields are skipped. When two users name the same folder, the first user
        /// read keeps it: U1 with TaskFolderID F read before U2 with WorkflowFolderID F maps F to
        /// U1.
        /// </summary>
        protected Dictionary<string, UserConstruct> GetFolderIDToUser()
        {
            Dictionary<string, UserConstruct> folderIDtoUser = new Dictionary<string, UserConstruct>();

            ConstructCollection USERS = m_DataManager.GetAllConstructs(ConstructType.User);

            for (int i = 0; i < USERS.Count; i++)
            {
                UserConstruct uc = (UserConstruct)USERS[i];

                if (!string.IsNullOrEmpty(uc.ConditionFolderID))
                    if (!folderIDtoUser.ContainsKey(uc.ConditionFolderID))
                        folderIDtoUser.Add(uc.ConditionFolderID, uc);

                if (!string.IsNullOrEmpty(uc.ProcessFolderID))
                    if (!folderIDtoUser.ContainsKey(uc.ProcessFolderID))
                        folderIDtoUser.Add(uc.ProcessFolderID, uc);

                if (!string.IsNullOrEmpty(uc.TaskFolderID))
                    if (!folderIDtoUser.ContainsKey(uc.TaskFolderID))
                        folderIDtoUser.Add(uc.TaskFolderID, uc);

                if (!string.IsNullOrEmpty(uc.WorkflowFolderID))
                    if (!folderIDtoUser.ContainsKey(uc.WorkflowFolderID))
                        folderIDtoUser.Add(uc.WorkflowFolderID, uc);
            }
            
            return folderIDtoUser;
        }

        /// <summary>
        /// True when an agent record with this ID exists, whatever its state.
        /// </summary>
        protected Boolean DoesAgentExist(String VirtualAgentID)
        {
            Boolean returnValue = false;

            AutomationConstruct retrievedObject = m_DataManager.GetRecord(VirtualAgentID, ConstructType.Agent);
            if (retrievedObject != null)
                returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Picks the CALCount oldest agents by CreatedOn. Equal timestamps are made distinct by
        /// adding one second at a time until the key is free, which changes CreatedOn on the
        /// returned objects without saving them. Example: agents at 09:00, 10:00 and 10:00 become
        /// 09:00, 10:00 and 10:00:01, and CALCount 2 returns the first two. CALCount must not
        /// exceed the number of agents; zero or less returns an empty list.
        /// </summary>
        protected List<string> GetLicensedAgentIDs(int CALCount)
        {
            List<string> returnedIDs = new List<string>();

            ConstructCollection AGENTS = AgentServerSuite_OnGetAllAgents();

            SortedList<DateTime, AgentConstruct> OldestAgents = new SortedList<DateTime, AgentConstruct>();

            for (int i = 0; i < AGENTS.Count; i++)
            {
                AgentConstruct ac = (AgentConstruct)AGENTS[i];

                // create the sortedlist key
                while (OldestAgents.ContainsKey(ac.CreatedOn))
                    ac.CreatedOn = ac.CreatedOn.AddSeconds(1);
                OldestAgents.Add(ac.CreatedOn, ac);
            }

            for (int i = 0; i < CALCount; i++)
            {
                AgentConstruct ac = OldestAgents.Values[i];
                returnedIDs.Add(ac.ID);
            }

            return returnedIDs;
        }

        /// <summary>
        /// Links the response to its request by message ID and carries over the connection ID.
        /// </summary>
        protected void SetDefaultResponseMessage(MessageBase Request, ResponseMessageBase Response)
        {
            Response.ResponseToMessageID = Request.MessageID;
            Response.ConnectionID = Request.ConnectionID;
        }
                
        /// <summary>
        /// Maps a refusal reason to its message text. Reasons without a case, such as NotRefused,
        /// UserLockedOut or UserAlreadyLoggedIn, get the generic format filled with the enum name.
        /// </summary>
        protected string GetConnectionRefusedReasonText(ConnectionRefusedReason Reason)
        {
            String responseErrorText = String.Empty;

            switch (Reason)
            {
                case ConnectionRefusedReason.IPIsFiltered:
                    responseErrorText += ServerStrings.TheIPAddressIsFiltered;
                    break;
                case ConnectionRefusedReason.BadUsername:
                    responseErrorText += ServerStrings.TheUsernameIsInvalid;
                    break;
                case ConnectionRefusedReason.BadPassword:
                    responseErrorText += ServerStrings.ThePasswordIsIncorrect;
                    break;
                case ConnectionRefusedReason.BadUsernameOrPassword:
                    responseErrorText += ServerStrings.TheUsernameOrPasswordIsIncorrect;
                    break;
                case ConnectionRefusedReason.BadCertificate:
                    responseErrorText += ServerStrings.TheCertificateSentByTheClientIsInvalid;
                    break;
                case ConnectionRefusedReason.TimeoutWaitingForAuthentication:
                    responseErrorText += ServerStrings.ServerTimedOutWaitingForTheAuthenticationToTakePlace;
                    break;
                case ConnectionRefusedReason.UnhandledAuthenticationError:
                    responseErrorText += ServerStrings.AnUnhandledAuthenticationErrorOccured;
                    break;
                case ConnectionRefusedReason.DuplicateConnection:
                    responseErrorText += ServerStrings.ThereIsAlreadyAnAgentConnectedByThatName;
                    break;
                case ConnectionRefusedReason.AgentRegistrationLicenseRestriction:
                    responseErrorText += ServerStrings.TheLimitOnAgentsForThisLicenseHasBeenReached;
                    break;
                case ConnectionRefusedReason.ProcessAgentLicenseRestriction:
                    responseErrorText += ServerStrings.TheLicenseTypeDoesNotAllowProcessAgentToConnect;
                    break;
                case ConnectionRefusedReason.UserIsNotActive:
                    responseErrorText += ServerStrings.TheUserAccountIsNotActive;
                    break;
                case ConnectionRefusedReason.UserLicenseRestriction:
                    responseErrorText += ServerStrings.YourLicenseDoesNotAllowAccessToThisAccount;
                    break;
                case ConnectionRefusedReason.AgentDoesNotExist:
                    responseErrorText += ServerStrings.TheAgentIsNotRegistered;
                    break;
                case ConnectionRefusedReason.AgentRegistrationNameAlreadyExists:
                    responseErrorText += ServerStrings.AnAgentWithThisNameIsAlreadyRegistered;
                    break;
                case ConnectionRefusedReason.CALCountExceeded:
                    responseErrorText += ServerStrings.YourCALCountHasBeenExceeded;
                    break;
                case ConnectionRefusedReason.BadAuthenticationMessage:
                    responseErrorText += ServerStrings.TheAuthenticationMessageCouldNotBeRead;
                    break;
                case ConnectionRefusedReason.VersionConflict:
                    responseErrorText += ServerStrings.TheVersionOfTheAgentIsNotTheSameAsTheServer;
                    break;
                default:
                    responseErrorText += string.Format(ServerStrings.OfSomeReasonIDontUnderstand, Reason.ToString());
                    break;
            }

            return responseErrorText;
        }

        /// <summary>
        /// Fills an open-session response from a refusal reason: the text from
        /// GetConnectionRefusedReasonText, the server authority and version, a result flag that is
        /// true only for NotRefused, and a result code. Several reasons share a code:
        /// CALCountExceeded, UserLicenseRestriction and AgentRegistrationLicenseRestriction all map
        /// to LicenseRestriction. Unlisted reasons such as TimeoutWaitingForAuthentication give
        /// Unknown.
        /// </summary>
        protected void ConfigOpenSessionResponseMessage(ref OpenSessionResponseMessage Response, ConnectionRefusedReason Reason)
        {
            String responseErrorText = GetConnectionRefusedReasonText(Reason);

            Response.ResponseErrorText = responseErrorText;
            Response.Authority = AuthenticatingAuthority.BPAServer;            
            Response.Version = ApplicationInfo.ServerVersion;
            // Starts as refused, so every case except NotRefused leaves it false.
            Response.ResponseResult = false;
            switch (Reason)
            {
                case ConnectionRefusedReason.NotRefused:
                    Response.ResponseResult = true;
                    Response.AuthenticationResultCode = AuthenticationResult.SessionCreated;
                    break;
                case ConnectionRefusedReason.IPIsFiltered:
                case ConnectionRefusedReason.BadCertificate:
                case ConnectionRefusedReason.DuplicateConnection:
                    Response.AuthenticationResultCode = AuthenticationResult.Denied;
                    break;
                case ConnectionRefusedReason.BadUsername:
                case ConnectionRefusedReason.BadPassword:
                case ConnectionRefusedReason.BadUsernameOrPassword:
                    Response.AuthenticationResultCode = AuthenticationResult.InvalidCredentials;
                    break;
                case ConnectionRefusedReason.UnknownAgentType:
                case ConnectionRefusedReason.BadAuthenticationParameters:
                    Response.AuthenticationResultCode = AuthenticationResult.BadParameters;
                    break;
                case ConnectionRefusedReason.AgentRegistrationNameAlreadyExists:
                    Response.AuthenticationResultCode = AuthenticationResult.NameAlreadyRegistered;
                    break;
                case ConnectionRefusedReason.AgentRegistrationLicenseRestriction:
                    Response.AuthenticationResultCode = AuthenticationResult.LicenseRestriction;
                    break;
                case ConnectionRefusedReason.CALCountExceeded:
                    Response.AuthenticationResultCode = AuthenticationResult.LicenseRestriction;
                    break;
                case ConnectionRefusedReason.AgentDoesNotExist:
                    Response.AuthenticationResultCode = AuthenticationResult.UnregisteredName;
                    break;
                case ConnectionRefusedReason.UserIsNotActive:
                    Response.AuthenticationResultCode = AuthenticationResult.InactiveUser;
                    break;
                case ConnectionRefusedReason.UserLicenseRestriction:
                    Response.AuthenticationResultCode = AuthenticationResult.LicenseRestriction;
                    break;
                case ConnectionRefusedReason.UserLicenseRestriction2:                    
                    Response.AuthenticationResultCode = AuthenticationResult.LicenseRestriction2;
                    break;
                case ConnectionRefusedReason.UserAlreadyLoggedIn:
                    Response.AuthenticationResultCode = AuthenticationResult.UserAlreadyLoggedIn;
                    break;
                case ConnectionRefusedReason.UserLockedOut:
                    Response.AuthenticationResultCode = AuthenticationResult.UserLockedOut;
                    break;
                case ConnectionRefusedReason.VersionConflict:
                    Response.AuthenticationResultCode = AuthenticationResult.VersionConflict;
                    break;
                default:
                    Response.AuthenticationResultCode = AuthenticationResult.Unknown;
                    break;
            }
        }

        
        /// <summary>
        /// Fetches the current license info and delegates to the two-argument overload.
        /// </summary>
        protected bool IsTriggerTypeLicensed(TriggerType theTriggerType)
        {
            bool IsLicensed = false;
            LicenseKeyInfo LicenseInfo;
            m_LicenseManager.GetLicenseKeyInfo(out LicenseInfo);

            IsLicensed = IsTriggerTypeLicensed(theTriggerType, LicenseInfo);
            
            return IsLicensed;
        }

        /// <summary>
        /// Loads the given license info into the shared trigger singleton before querying it, so
        /// afterwards the singleton keeps the most recently passed licensing.
        /// </summary>
        protected bool IsTriggerTypeLicensed(TriggerType theTriggerType, LicenseKeyInfo theLicenseKeyInfo)
        {
            bool IsLicensed = false;
            
            TriggerUISingleton.Instance.SetTriggerLicensing(theLicenseKeyInfo);
            if (TriggerUISingleton.Instance.IsTriggerConstructActive(theTriggerType))
                IsLicensed = true;

            return IsLicensed;
        }

        /// <summary>
        /// Overlays one level of workflow properties onto a broader one, in place. For each group,
        /// Prototype's Specified flag decides whether to copy, or Descendant's own flag when
        /// Prototype is null; the values always come from Descendant. Ancestor's flags are cleared
        /// first, so afterwards they mark exactly the groups taken from Descendant. Ancestor also
        /// takes Descendant's ID and ParentID.
        /// </summary>
        protected void ApplySpecifiedWorkflowProperties(WorkflowPropertiesConstruct Ancestor, WorkflowPropertiesConstruct Descendant, WorkflowPropertiesConstruct Prototype)
        {
            Ancestor.DefaultAgentPropertiesSpecified = false;
            // In the default agent group, the agent ID and its inheritance path move together.
            if (   ( Prototype != null && Prototype.DefaultAgentPropertiesSpecified)
                || ( Prototype == null && Descendant.DefaultAgentPropertiesSpecified))
            {
                Ancestor.DefaultAgentID = Descendant.DefaultAgentID;

                Ancestor.DefaultAgentPropertiesSpecified = true;
                Ancestor.DefaultAgentPropertiesInheritancePath = Descendant.DefaultAgentPropertiesInheritancePath;
            }

            Ancestor.ErrorNotificationPropertiesSpecified = false;

            // The error notification group also carries the retry settings and the failure
            // actions.
            if (   ( Prototype != null && Prototype.ErrorNotificationPropertiesSpecified)
                || ( Prototype == null && Descendant.ErrorNotificationPropertiesSpecified))
            {
                Ancestor.ErrorNotifyEmailToAddress = Descendant.ErrorNotifyEmailToAddress;
                Ancestor.ErrorNotifyEmailFromAddress = Descendant.ErrorNotifyEmailFromAddress;
                Ancestor.ErrorRunTaskName = Descendant.ErrorRunTaskName;
                Ancestor.ResumeFromFailure = Descendant.ResumeFromFailure;
                Ancestor.DisableOnFailure = Descendant.DisableOnFailure;

                Ancestor.RetryOnFailure = Descendant.RetryOnFailure;
                Ancestor.RetryCount = Descendant.RetryCount;
                Ancestor.RetryDelay = Descendant.RetryDelay;

                Ancestor.ErrorNotificationPropertiesSpecified = true;
                Ancestor.ErrorNotificationPropertiesInheritancePath = Descendant.ErrorNotificationPropertiesInheritancePath;
                
            }

            Ancestor.TimeoutPropertiesSpecified = false;

            // Example with Prototype null and a Descendant that specifies only timeouts. Ancestor
            // keeps its own default agent, error and priority values with those flags false, and
            // takes the three timeout fields with TimeoutPropertiesSpecified true.
            if (   ( Prototype != null && Prototype.TimeoutPropertiesSpecified)
                || ( Prototype == null && Descendant.TimeoutPropertiesSpecified))
            {
                Ancestor.Timeout = Descendant.Timeout;
                Ancestor.TimeoutUnit = Descendant.TimeoutUnit;
                Ancestor.TimeoutEnabled = Descendant.TimeoutEnabled;

                Ancestor.TimeoutPropertiesSpecified = true;
                Ancestor.TimeoutPropertiesInheritancePath = Descendant.TimeoutPropertiesInheritancePath;
            }

            Ancestor.PriorityPropertiesSpecified = false;

            // The priority group covers concurrency, priority wait timeout, instance limit and
            // workflow failure action.
            if (   ( Prototype != null && Prototype.PriorityPropertiesSpecified)
                || ( Prototype == null && Descendant.PriorityPropertiesSpecified))
            {
                Ancestor.ConcurrencyType = Descendant.ConcurrencyType;
                Ancestor.PriorityAction = Descendant.PriorityAction;
                Ancestor.PriorityWaitTimeOut = Descendant.PriorityWaitTimeOut;

                Ancestor.MaxWorkflowInstances = Descendant.MaxWorkflowInstances;
                Ancestor.WorkflowFailureAction = Descendant.WorkflowFailureAction;

                Ancestor.PriorityPropertiesSpecified = true;    
                Ancestor.PriorityPropertiesInheritancePath = Descendant.PriorityPropertiesInheritancePath;
            }
            
            //lineage info
            Ancestor.ID = Descendant.ID;
            // Like ID just above, ParentID comes from Descendant, so the merged object identifies
            // as the more specific level.
            Ancestor.ParentID = Descendant.ParentID;
        }

        /// <summary>
        /// Builds effective workflow properties from the server-level record and the workflow's own
        /// record, read in parallel. With neither, returns null; with only the workflow's, returns
        /// it as read. With only the server's, returns it with every Specified flag false and,
        /// given a WorkflowID, a new ID parented to the workflow. With both,
        /// ApplySpecifiedWorkflowProperties merges them onto the server record. Records are
        /// modified in place and not saved here.
        /// </summary>
        public WorkflowPropertiesConstruct GetCompositeWorkflowProperties(String WorkflowID, String ServerID, WorkflowPropertiesConstruct Prototype)
        {
            WorkflowPropertiesConstruct ServerWorkflowProperties = null;
            WorkflowPropertiesConstruct WorkflowWorkflowProperties = null;
            WorkflowPropertiesConstruct EffectiveWorkflowWorkflowProperties = null;

            object SyncServer = new object();
            Tasks.Task GetWorkflowPropertiesCollectionForServerIDTask = null;
            ConstructCollection WorkflowPropertiesCollectionForServerID = null;
            if (!string.IsNullOrEmpty(ServerID))
            {
                GetWorkflowPropertiesCollectionForServerIDTask = Tasks.Task.Factory.StartNew(() =>
                {
                    lock (SyncServer)
                    {
                        WorkflowPropertiesCollectionForServerID = m_DataManager.GetConstructsByParentID(ConstructType.WorkflowProperties, ServerID);
                    }
                }, Tasks.TaskCreationOptions.PreferFairness);
            }

            object SyncWorkflow = new object();
            Tasks.Task GetWorkflowPropertiesCollectionForWorkflowIDTask = null;
            ConstructCollection WorkflowPropertiesCollectionForWorkflowID = null;
            if (!string.IsNullOrEmpty(WorkflowID))
            {
                GetWorkflowPropertiesCollectionForWorkflowIDTask = Tasks.Task.Factory.StartNew(() =>
                {
                    lock (SyncWorkflow)
                    {
                        WorkflowPropertiesCollectionForWorkflowID = m_DataManager.GetConstructsByParentID(ConstructType.WorkflowProperties, WorkflowID);
                    }
                }, Tasks.TaskCreationOptions.PreferFairness);
            }

            //whether they return a list or null, we want to move on
            //to evaluate workflow by evaluating its datamanager return

            //server properties
            if (!string.IsNullOrEmpty(ServerID))
            {
                if (GetWorkflowPropertiesCollectionForServerIDTask != null)
                {
                    GetWorkflowPropertiesCollectionForServerIDTask.Wait();
                    lock (SyncServer)
                    {
                        if (WorkflowPropertiesCollectionForServerID != null
                            && WorkflowPropertiesCollectionForServerID.Count > 0)
                        {
                            // Only the first record is used, and every group's inheritance path is
                            // labelled as coming from the server.
                            ServerWorkflowProperties = (WorkflowPropertiesConstruct)WorkflowPropertiesCollectionForServerID[0];

                            // configure inheritance to show server properties were used
                            String serverInheritancePath = ServerStrings.SERVER_INHERITANCE_PATH;

                            ServerWorkflowProperties.DefaultAgentPropertiesInheritancePath = serverInheritancePath;
                            ServerWorkflowProperties.ErrorNotificationPropertiesInheritancePath = serverInheritancePath;
                            ServerWorkflowProperties.TimeoutPropertiesInheritancePath = serverInheritancePath;
                            ServerWorkflowProperties.PriorityPropertiesInheritancePath = serverInheritancePath;
                        }
                    }
                }
            }

            //workflow properties
            if (!string.IsNullOrEmpty(WorkflowID))
            {
                if (GetWorkflowPropertiesCollectionForWorkflowIDTask != null)
                {
                    GetWorkflowPropertiesCollectionForWorkflowIDTask.Wait();
                    lock (SyncWorkflow)
                    {
                        if (WorkflowPropertiesCollectionForWorkflowID != null
                            && WorkflowPropertiesCollectionForWorkflowID.Count > 0)
                        {
                            // Workflow-level values carry an empty inheritance path, marking them
                            // as set on the workflow itself.
                            WorkflowWorkflowProperties = (WorkflowPropertiesConstruct)WorkflowPropertiesCollectionForWorkflowID[0];

                            // configure the inheritance paths to show where this came from
                            String inheritancePath = string.Empty;

                            WorkflowWorkflowProperties.DefaultAgentPropertiesInheritancePath = inheritancePath;
                            WorkflowWorkflowProperties.ErrorNotificationPropertiesInheritancePath = inheritancePath;
                            WorkflowWorkflowProperties.TimeoutPropertiesInheritancePath = inheritancePath;
                            WorkflowWorkflowProperties.PriorityPropertiesInheritancePath = inheritancePath;
                        }
                    }
                }
            }


            // we have either their current properites or none..
            // if no properties found at the server level,
            // use the workflow level properties

            EffectiveWorkflowWorkflowProperties = ServerWorkflowProperties;

            if (EffectiveWorkflowWorkflowProperties == null)
            {
                // no server properties found..
                EffectiveWorkflowWorkflowProperties = WorkflowWorkflowProperties;
            }
            else
            {
                // both found.. need to apply inheritance rules
                if (WorkflowWorkflowProperties != null)
                {
                    // The server record is the base and is overwritten group by group with what
                    // the workflow specifies.
                    ApplySpecifiedWorkflowProperties(EffectiveWorkflowWorkflowProperties, WorkflowWorkflowProperties, Prototype);
                }
                else
                {
                    // server properties found, but no workflow properties..
                    // just fill out fields w/o property control

                    if (!string.IsNullOrEmpty(WorkflowID))
                    {
                        // Gets a new GUID with the workflow as parent, replacing the server
                        // record's own ID and ParentID.
                        EffectiveWorkflowWorkflowProperties.ID = System.Guid.NewGuid().ToString();
                        EffectiveWorkflowWorkflowProperties.ParentID = WorkflowID;
                    }

                    // With nothing specified at workflow level, every group reads as inherited
                    // from the server.
                    EffectiveWorkflowWorkflowProperties.DefaultAgentPropertiesSpecified = false;
                    EffectiveWorkflowWorkflowProperties.ErrorNotificationPropertiesSpecified = false;
                    EffectiveWorkflowWorkflowProperties.TimeoutPropertiesSpecified = false;
                    EffectiveWorkflowWorkflowProperties.PriorityPropertiesSpecified = false;
                }
            }
            return EffectiveWorkflowWorkflowProperties;
        }

        /// <summary>
        /// Overlays agent properties in the same way as the workflow version, across nine groups.
        /// It then appends all of Descendant's constants and SQL connection constants to Ancestor's
        /// lists, and copies lineage, including the IDs of the nested configuration construct.
        /// </summary>
        protected void ApplySpecifiedAgentProperties(AgentPropertiesConstruct Ancestor, AgentPropertiesConstruct Descendant, AgentPropertiesConstruct Prototype)
        {
            Ancestor.DefaultUserPropertiesSpecified = false;
            if (   ( Prototype != null && Prototype.DefaultUserPropertiesSpecified)
                || ( Prototype == null && Descendant.DefaultUserPropertiesSpecified))
            {
                Ancestor.DefaultRunAsUserName = Descendant.DefaultRunAsUserName;
                Ancestor.DefaultRunAsPassword = Descendant.DefaultRunAsPassword;
                Ancestor.DefaultRunAsDomain = Descendant.DefaultRunAsDomain;
                Ancestor.LogonScript = Descendant.LogonScript;
                Ancestor.UnlockScript = Descendant.UnlockScript;
                Ancestor.LogonScriptKeystrokeDelay = Descendant.LogonScriptKeystrokeDelay;
                Ancestor.EnableSAS = Descendant.EnableSAS;

                Ancestor.DefaultUserPropertiesSpecified = true;
                Ancestor.DefaultUserPropertiesInheritancePath = Descendant.DefaultUserPropertiesInheritancePath;
            }

            Ancestor.IndicatorsPropertiesSpecified = false;

            if (   ( Prototype != null && Prototype.IndicatorsPropertiesSpecified)
                || ( Prototype == null && Descendant.IndicatorsPropertiesSpecified))
            {
                Ancestor.ShowTrayIcon = Descendant.ShowTrayIcon;
                Ancestor.ShowTrayIconMenu = Descendant.ShowTrayIconMenu;
                Ancestor.ShowRunningTaskWindow = Descendant.ShowRunningTaskWindow;
                Ancestor.RunningTaskWindowWithTitleBar = Descendant.RunningTaskWindowWithTitleBar;
                Ancestor.RunningTaskOnTop = Descendant.RunningTaskOnTop;
                Ancestor.RunningTaskWindowTransparent = Descendant.RunningTaskWindowTransparent;
                Ancestor.UseInterruptHotkey = Descendant.UseInterruptHotkey;
                Ancestor.InterruptHotkey = Descendant.InterruptHotkey;

                Ancestor.IndicatorsPropertiesSpecified = true;
                Ancestor.IndicatorsPropertiesInheritancePath = Descendant.IndicatorsPropertiesInheritancePath;
            }

            Ancestor.SNMPPropertiesSpecified = false;

            if (   ( Prototype != null && Prototype.SNMPPropertiesSpecified)
                || ( Prototype == null && Descendant.SNMPPropertiesSpecified))
            {
                Ancestor.MIBLocation = Descendant.MIBLocation;
                Ancestor.SNMPTrapPort = Descendant.SNMPTrapPort;

                Ancestor.SNMPPropertiesSpecified = true;
                Ancestor.SNMPPropertiesInheritancePath = Descendant.SNMPPropertiesInheritancePath;
            }

            Ancestor.SystemPropertiesSpecified = false;

            if (   ( Prototype != null && Prototype.SystemPropertiesSpecified)
                || ( Prototype == null && Descendant.SystemPropertiesSpecified))
            {              
                Ancestor.AgentPort = Descendant.AgentPort;
                Ancestor.TaskCacheFilePath = Descendant.TaskCacheFilePath;
                
                Ancestor.DisableForegroundTimeout = Descendant.DisableForegroundTimeout;
                Ancestor.EventMonitorBelveNexStartMode = Descendant.EventMonitorBelveNexStartMode;
                Ancestor.TerminalServicesUser = Descendant.TerminalServicesUser;
                Ancestor.MonitorAgentConnection = Descendant.MonitorAgentConnection;

                Ancestor.SystemPropertiesSpecified = true;
                Ancestor.SystemPropertiesInheritancePath = Descendant.SystemPropertiesInheritancePath;
            }

            Ancestor.SMTPPropertiesSpecified = false;

            if (   ( Prototype != null && Prototype.SMTPPropertiesSpecified)
                || ( Prototype == null && Descendant.SMTPPropertiesSpecified))
            {
                Ancestor.SMTPServer = Descendant.SMTPServer;
                Ancestor.SMTPPort = Descendant.SMTPPort;
                Ancestor.SMTPUser = Descendant.SMTPUser;
                Ancestor.SMTPPassword = Descendant.SMTPPassword;
                // The nested configuration construct is updated through its CopyFrom method as
                // part of the SMTP group.
                Ancestor.ConfigurationConstruct.CopyFrom(Descendant.ConfigurationConstruct);

                Ancestor.SMTPPropertiesSpecified = true;
                Ancestor.SMTPPropertiesInheritancePath = Descendant.SMTPPropertiesInheritancePath;
            }

            Ancestor.ProxyPropertiesSpecified = false;

            if (   ( Prototype != null && Prototype.ProxyPropertiesSpecified)
                || ( Prototype == null && Descendant.ProxyPropertiesSpecified))
            {
                Ancestor.SocksType = Descendant.SocksType;
                Ancestor.ProxyHost = Descendant.ProxyHost;
                Ancestor.ProxyPort = Descendant.ProxyPort;
                Ancestor.ProxyUserID = Descendant.ProxyUserID;                
                Ancestor.ProxyPassword = Descendant.ProxyPassword;
                Ancestor.ProxyPropertiesSpecified = Descendant.ProxyPropertiesSpecified;

                Ancestor.ProxyPropertiesSpecified = true;
                Ancestor.ProxyPropertiesInheritancePath = Descendant.ProxyPropertiesInheritancePath;
            }

            Ancestor.StagingPropertiesSpecified = false;

            if (   ( Prototype != null && Prototype.StagingPropertiesSpecified)
                || ( Prototype == null && Descendant.StagingPropertiesSpecified))
            {
                Ancestor.UseLowestCompletionState = Descendant.UseLowestCompletionState;
                Ancestor.LowestCompletionState = Descendant.LowestCompletionState;

                Ancestor.StagingPropertiesSpecified = true;
                Ancestor.StagingPropertiesInheritancePath = Descendant.StagingPropertiesInheritancePath;
            }

            Ancestor.LoadManagementPropertiesSpecified = false;

            if (   ( Prototype != null && Prototype.LoadManagementPropertiesSpecified)
                || ( Prototype == null && Descendant.LoadManagementPropertiesSpecified))
            {
                Ancestor.MaxRunningTasks = Descendant.MaxRunningTasks;

                Ancestor.LoadManagementPropertiesSpecified = true;
                Ancestor.LoadManagementPropertiesInheritancePath = Descendant.LoadManagementPropertiesInheritancePath;
            }

            Ancestor.TaskIsolationPropertiesSpecified = false;
                        
            if((Prototype != null && Prototype.TaskIsolationPropertiesSpecified)
                || (Prototype == null && Descendant.TaskIsolationPropertiesSpecified))
            {
	            Ancestor.TaskIsolation = Descendant.TaskIsolation;

	            Ancestor.TaskIsolationPropertiesSpecified = true;
	            Ancestor.TaskIsolationPropertiesInheritancePath = Descendant.TaskIsolationPropertiesInheritancePath;
            }

            
            // Constants are appended unconditionally. GetCompositeAgentProperties clears
            // Ancestor's lists before calling, so they end up holding only Descendant's entries.
            foreach (ConstantConstruct theConstantConstruct in Descendant.Constants)
                Ancestor.Constants.Add(theConstantConstruct);

            foreach (ConstantConstruct theConstantConstruct in Descendant.SqlConnectionConstants)
                Ancestor.SqlConnectionConstants.Add(theConstantConstruct);

            // Lineage info
            Ancestor.ID = Descendant.ID;
            Ancestor.ParentID = Descendant.ParentID;
            // The nested configuration construct takes Descendant's lineage too, matching the
            // outer ID and ParentID.
            Ancestor.ConfigurationConstruct.ID = Descendant.ConfigurationConstruct.ID;
            Ancestor.ConfigurationConstruct.ParentID = Descendant.ConfigurationConstruct.ParentID;
        }

        /// <summary>
        /// Builds effective agent properties from the server-level and agent-level records, read in
        /// parallel with the server properties record. The merge follows the workflow version. The
        /// agent's constants are then combined with the server properties' constants, with agent
        /// values winning on equal names. The credential broker host, port and client timeout
        /// loaded at startup overwrite the record values. Returns null when neither record exists.
        /// </summary>
        protected AgentPropertiesConstruct GetCompositeAgentProperties(String AgentID, String WorkflowID, String ServerID, AgentPropertiesConstruct Prototype)
        {
            AgentPropertiesConstruct AgentPropertiesForServerID = null;
            AgentPropertiesConstruct AgentPropertiesForAgentID = null;
            AgentPropertiesConstruct EffectiveAgentProperties = null;

            object SyncServer = new object();
            Tasks.Task GetAgentPropertiesCollectionForServerIDTask = null;
            ConstructCollection AgentPropertiesCollectionForServerID = null;
            if (!string.IsNullOrEmpty(ServerID))
            {
                GetAgentPropertiesCollectionForServerIDTask = Tasks.Task.Factory.StartNew(() =>
                {
                    lock (SyncServer)
                    {
                        AgentPropertiesCollectionForServerID = m_DataManager.GetConstructsByParentID(ConstructType.AgentProperties, ServerID);
                    }
                }, Tasks.TaskCreationOptions.PreferFairness);
            }

            object SyncAgent = new object();
            Tasks.Task GetAgentPropertiesCollectionForAgentIDTask = null;
            ConstructCollection AgentPropertiesCollectionForAgentID = null;
            if (!string.IsNullOrEmpty(AgentID))
            {
                GetAgentPropertiesCollectionForAgentIDTask = Tasks.Task.Factory.StartNew(() =>
                {
                    lock (SyncAgent)
                    {
                        AgentPropertiesCollectionForAgentID = m_DataManager.GetConstructsByParentID(ConstructType.AgentProperties, AgentID);
                    }
                }, Tasks.TaskCreationOptions.PreferFairness);
            }

            object SyncServerProperties = new object();
            ServerPropertiesConstruct theServerProperties = null;
            // Always started, but awaited only when server-level agent properties exist, since the
            // constant merge is its only reader.
            Tasks.Task ServerPropertiesTask = Tasks.Task.Factory.StartNew(() =>
            {
                lock (SyncServerProperties)
                {
                    theServerProperties = m_DataManager.GetServerProperties(InfoManagerConstants.SERVER_PROPERTIES_ID);
                }
            }, Tasks.TaskCreationOptions.PreferFairness);

            //whether they return a list or null, we want to move on
            //to evaluate agent properites record

            //check server for server properties            
            if (!string.IsNullOrEmpty(ServerID))
            {
                if (GetAgentPropertiesCollectionForServerIDTask != null)
                {
                    GetAgentPropertiesCollectionForServerIDTask.Wait();
                    lock (SyncServer)
                    {
                        if (AgentPropertiesCollectionForServerID != null
                            && AgentPropertiesCollectionForServerID.Count > 0)
                        {
                            // Only the first record is used, and all nine inheritance paths are
                            // labelled as coming from the server.
                            AgentPropertiesForServerID = (AgentPropertiesConstruct)AgentPropertiesCollectionForServerID[0];

                            // configure the inheritance paths to show where this came from
                            String serverInheritancePath = ServerStrings.SERVER_INHERITANCE_PATH;

                            AgentPropertiesForServerID.DefaultUserPropertiesInheritancePath = serverInheritancePath;
                            AgentPropertiesForServerID.IndicatorsPropertiesInheritancePath = serverInheritancePath;
                            AgentPropertiesForServerID.SNMPPropertiesInheritancePath = serverInheritancePath;
                            AgentPropertiesForServerID.SystemPropertiesInheritancePath = serverInheritancePath;
                            AgentPropertiesForServerID.SMTPPropertiesInheritancePath = serverInheritancePath;
                            AgentPropertiesForServerID.ProxyPropertiesInheritancePath = serverInheritancePath;
                            AgentPropertiesForServerID.StagingPropertiesInheritancePath = serverInheritancePath;
                            AgentPropertiesForServerID.LoadManagementPropertiesInheritancePath = serverInheritancePath;
                            AgentPropertiesForServerID.TaskIsolationPropertiesInheritancePath = serverInheritancePath;
                        }
                    }
                }
            }

            //check the agent for local properties
            if (!string.IsNullOrEmpty(AgentID))
            {
                if (GetAgentPropertiesCollectionForAgentIDTask != null)
                {
                    GetAgentPropertiesCollectionForAgentIDTask.Wait();
                    lock (SyncAgent)
                    {
                        if (AgentPropertiesCollectionForAgentID != null
                            && AgentPropertiesCollectionForAgentID.Count > 0)
                        {
                            // Agent-level values get an empty inheritance path.
                            AgentPropertiesForAgentID = (AgentPropertiesConstruct)AgentPropertiesCollectionForAgentID[0];

                            // configure the inheritance paths to show where this came from
                            String inheritancePath = string.Empty;

                            AgentPropertiesForAgentID.DefaultUserPropertiesInheritancePath = inheritancePath;
                            AgentPropertiesForAgentID.IndicatorsPropertiesInheritancePath = inheritancePath;
                            AgentPropertiesForAgentID.SNMPPropertiesInheritancePath = inheritancePath;
                            AgentPropertiesForAgentID.SystemPropertiesInheritancePath = inheritancePath;
                            AgentPropertiesForAgentID.SMTPPropertiesInheritancePath = inheritancePath;
                            AgentPropertiesForAgentID.ProxyPropertiesInheritancePath = inheritancePath;
                            AgentPropertiesForAgentID.StagingPropertiesInheritancePath = inheritancePath;
                            AgentPropertiesForAgentID.LoadManagementPropertiesInheritancePath = inheritancePath;
                            AgentPropertiesForAgentID.TaskIsolationPropertiesInheritancePath = inheritancePath;
                        }
                    }
                }
            }

            // we have either their current properites or none..
            // if no properties found at the server level,
            // use the agent level properties

            EffectiveAgentProperties = AgentPropertiesForServerID;

            // The server-level lists are emptied, so after the merge they hold the agent's
            // constants first, with server constants added after them.
            if (EffectiveAgentProperties != null)
            {
                // clear constant constructs - they are collected again below
                EffectiveAgentProperties.Constants.Clear();
                EffectiveAgentProperties.SqlConnectionConstants.Clear();
            }

            if (EffectiveAgentProperties == null)
            {
                // no server properties found..
                EffectiveAgentProperties = AgentPropertiesForAgentID;
            }
            else
            {
                // both found.. need to apply inheritance rules
                if (AgentPropertiesForAgentID != null)
                {
                    // Appends the agent's constants into the emptied lists while overlaying the
                    // specified groups.
                    ApplySpecifiedAgentProperties(EffectiveAgentProperties, AgentPropertiesForAgentID, Prototype);
                }
                else
                {
                    // server agent properties found, but no agent properties..
                    // just fill out fields w/o property control

                    if (!string.IsNullOrEmpty(AgentID))
                    {
                        // Server values alone: the result gets a new GUID with the agent as
                        // parent, and no group is marked as specified at agent level.
                        EffectiveAgentProperties.ID = System.Guid.NewGuid().ToString();
                        EffectiveAgentProperties.ParentID = AgentID;
                    }

                    // nothing is specified at the agent level
                    EffectiveAgentProperties.DefaultUserPropertiesSpecified = false;
                    EffectiveAgentProperties.IndicatorsPropertiesSpecified = false;
                    EffectiveAgentProperties.SNMPPropertiesSpecified = false;
                    EffectiveAgentProperties.SystemPropertiesSpecified = false;
                    EffectiveAgentProperties.SMTPPropertiesSpecified = false;
                    EffectiveAgentProperties.ProxyPropertiesSpecified = false;
                    EffectiveAgentProperties.StagingPropertiesSpecified = false;
                    EffectiveAgentProperties.LoadManagementPropertiesSpecified = false;
                    EffectiveAgentProperties.TaskIsolationPropertiesSpecified = false;
                }

                // collect constants
                ServerPropertiesTask.Wait();
                // Names already present at agent level block the server constant of the same name.
                // Example: agent TIMEOUT=10 with server TIMEOUT=30 and HOST=x yields TIMEOUT=10
                // and HOST=x. Matching is case-sensitive because the dictionary uses the default
                // string comparer. This merge happens only in this branch; an agent record
                // returned alone gets no server constants.
                Dictionary<string, string> addedConstants = new Dictionary<string, string>();

                // These are agent constants
                foreach (ConstantConstruct cc in EffectiveAgentProperties.Constants)
                    if (!addedConstants.ContainsKey(cc.Name))
                        addedConstants.Add(cc.Name, cc.Value);

                // These are server constants; properly handle overriding
                foreach (ConstantConstruct cc in theServerProperties.Constants)
                    if (!addedConstants.ContainsKey(cc.Name))
                        EffectiveAgentProperties.Constants.Add(cc);

                // These are for SQL connections; very similar processing
                Dictionary<string, string> addedSqlConnectionConstants = new Dictionary<string, string>();
                // SQL connection constants follow the same rule with their own name set, so a
                // regular constant and a SQL connection constant may share a name.
                foreach (ConstantConstruct cc in EffectiveAgentProperties.SqlConnectionConstants)
                    if (!addedSqlConnectionConstants.ContainsKey(cc.Name))
                            addedSqlConnectionConstants.Add(cc.Name, cc.Value);

                foreach (ConstantConstruct cc in theServerProperties.SqlConnectionConstants)
                    if (!addedSqlConnectionConstants.ContainsKey(cc.Name))
                        EffectiveAgentProperties.SqlConnectionConstants.Add(cc);
            }

            // Broker settings come from the configuration loaded at startup, so the values stored
            // in the records for these three fields are always replaced.
            if (EffectiveAgentProperties != null)
            {
                //there is a credential broker config file that stores where the credentials
                //should always come from, overwrite the agent properties values
                EffectiveAgentProperties.CredentialBrokerPort = m_CredentialBrokerPropertiesConstruct.CredentialBrokerPort;
                EffectiveAgentProperties.CredentialBrokerAddress = m_CredentialBrokerPropertiesConstruct.CredentialBrokerHost;
                EffectiveAgentProperties.CredentialBrokerClientTimeout = m_CredentialBrokerClientTimeout;
            }

            return EffectiveAgentProperties;
        }

        /// <summary>
        /// Loads the broker host and port from CredentialBroker.config.xml in the server database
        /// folder, passing the local IP address to Load. Any failure is logged as an error and
        /// startup continues.
        /// </summary>
        protected virtual void LoadCredentialBrokerInfo()
        {
            try
            {
                m_CredentialBrokerPropertiesConstruct = new CredentialBrokerPropertiesConstruct();
                // The object is assigned before Load, so a failed load still leaves a non-null
                // construct holding whatever values it had when created.
                m_CredentialBrokerPropertiesConstruct.Load(InfoManager.ServerDatabaseFolder, "CredentialBroker.config.xml", InfoManager.GetLocalIPAddress());
            }
            catch (Exception ex)
            {
                StringManager.GuardedWriteToEventLog(m_EventLogSourceName,
                    string.Format("{0}{1}{2}", CredentialBrokerErrorMessage, System.Environment.NewLine, ex),
                    System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Reads an optional KeyTimeout.conf holding whole seconds. A value from 1 to 300 becomes
        /// the timeout in milliseconds: "45" gives 45000. "0", "301" or non-numeric text logs a
        /// warning and keeps the previous value. A failed file read is not caught and propagates to
        /// Start. When the file exists, the last message reports the timeout in effect, even after
        /// a rejected value.
        /// </summary>
        protected void LoadCredentialBrokerClientTimeout()
        {
            var keyTimeoutFile = Path.Combine(InfoManager.ServerDatabaseFolder, "KeyTimeout.conf");
            if (_fileSystem.File.Exists(keyTimeoutFile))
            {
                var attemptMessage = $"'{keyTimeoutFile}' detected. Attempting to set credential broker client timeout.";

                _stringManager.GuardedWriteToEventLog(m_EventLogSourceName, attemptMessage, EventLogEntryType.Information);

                var contents = _fileSystem.File.ReadAllText(keyTimeoutFile).Trim();

                try
                {
                    var seconds = int.Parse(contents);
                    var ms = seconds * 1000;

                    // The bounds are in milliseconds: anything at or below 0, or at or above
                    // 300001, is rejected, so 1 through 300 seconds pass.
                    if (ms <= 0 || ms >= 300001)
                        throw new ArgumentOutOfRangeException("Timeout value must be between 1 and 300 seconds.", (Exception)null);

                    m_CredentialBrokerClientTimeout = ms;
                }
                catch(Exception ex)
                {
                    var messageTemplate = $"Unable to set timeout value '{contents}', using defaults: {ex.Message}";
                    _stringManager.GuardedWriteToEventLog(m_EventLogSourceName, messageTemplate, EventLogEntryType.Warning);
                }


                // Integer division prints whole seconds, so 30000 prints as 30.
                var successMessage = $"Credential broker client timeout set to {m_CredentialBrokerClientTimeout/1000} seconds.";
                _stringManager.GuardedWriteToEventLog(m_EventLogSourceName, successMessage, EventLogEntryType.Information);
            }
        }

        /// <summary>
        /// Overlays task properties across five groups in the same way as the workflow version,
        /// then copies Descendant's ID and ParentID.
        /// </summary>
        protected void ApplySpecifiedTaskProperties(TaskPropertiesConstruct Ancestor, TaskPropertiesConstruct Descendant, TaskPropertiesConstruct Prototype)
        {

            // specify inheritance

            Ancestor.LogonPropertiesSpecified = false;
            // The logon group includes the credentials and the elevation setting, so the whole set
            // moves together when specified.
            if(    ( Prototype != null && Prototype.LogonPropertiesSpecified)
                || ( Prototype == null && Descendant.LogonPropertiesSpecified))
                {
                Ancestor.OnLogged = Descendant.OnLogged;
                Ancestor.OnLogoff = Descendant.OnLogoff;
                Ancestor.OnLocked = Descendant.OnLocked;
                Ancestor.UseLogonDefault = Descendant.UseLogonDefault;
                Ancestor.LogonUsername = Descendant.LogonUsername;
                Ancestor.LogonPassword = Descendant.LogonPassword;
                Ancestor.LogonDomain = Descendant.LogonDomain;
                Ancestor.RunAsElevated = Descendant.RunAsElevated;

                Ancestor.LogonPropertiesSpecified = true;
                Ancestor.LogonPropertiesInheritancePath = Descendant.LogonPropertiesInheritancePath;
            }

            Ancestor.PriorityPropertiesSpecified = false;

            if (   ( Prototype != null && Prototype.PriorityPropertiesSpecified)
                || ( Prototype == null && Descendant.PriorityPropertiesSpecified))
            {
                Ancestor.ConcurrencyType = Descendant.ConcurrencyType;
                Ancestor.PriorityAction = Descendant.PriorityAction;
                Ancestor.PriorityWaitTimeOut = Descendant.PriorityWaitTimeOut;

                Ancestor.TaskFailureAction = Descendant.TaskFailureAction;
                Ancestor.MaxTaskInstances = Descendant.MaxTaskInstances;

                Ancestor.PriorityPropertiesSpecified = true;
                Ancestor.PriorityPropertiesInheritancePath = Descendant.PriorityPropertiesInheritancePath;
            }

            Ancestor.ErrorNotificationPropertiesSpecified = false;

            if (   ( Prototype != null && Prototype.ErrorNotificationPropertiesSpecified)
                || ( Prototype == null && Descendant.ErrorNotificationPropertiesSpecified))
            {
                Ancestor.ErrorNotifyEmailToAddress = Descendant.ErrorNotifyEmailToAddress;
                Ancestor.ErrorNotifyEmailFromAddress = Descendant.ErrorNotifyEmailFromAddress;
                Ancestor.ErrorRunTaskName = Descendant.ErrorRunTaskName;

                Ancestor.ErrorNotificationPropertiesSpecified = true;
                Ancestor.ErrorNotificationPropertiesInheritancePath = Descendant.ErrorNotificationPropertiesInheritancePath;
            }

            Ancestor.ExecutionPropertiesSpecified = false;

            if((    Prototype != null && Prototype.ExecutionPropertiesSpecified)
                || (Prototype == null && Descendant.ExecutionPropertiesSpecified))
            {
            	Ancestor.TaskExecutionSpeed = Descendant.TaskExecutionSpeed;
	            Ancestor.CanStopTask = Descendant.CanStopTask;

            	Ancestor.ExecutionPropertiesSpecified = true;
            	Ancestor.ExecutionPropertiesInheritancePath = Descendant.ExecutionPropertiesInheritancePath;
            }
 
            Ancestor.IsolationPropertiesSpecified = false;

            if((    Prototype != null && Prototype.IsolationPropertiesSpecified)
                || (Prototype == null && Descendant.IsolationPropertiesSpecified))
            {
                Ancestor.IsolationOverride = Descendant.IsolationOverride;

                Ancestor.IsolationPropertiesSpecified = true;
                Ancestor.IsolationPropertiesInheritancePath = Descendant.IsolationPropertiesInheritancePath;
            }

            // Lineage info
            Ancestor.ID = Descendant.ID;
            Ancestor.ParentID = Descendant.ParentID;
        }
        
        /// <summary>
        /// Builds effective task properties in three layers: server, then workflow using each
        /// record's own Specified flags, then task using the Prototype. A layer without a record
        /// clears all flags, and when its ID is given the result also gets a new GUID parented to
        /// that ID. Example with server and task records only: after the workflow layer the result
        /// is the server record parented to WorkflowID, and the task record then overlays what it
        /// specifies.
        /// </summary>
        public TaskPropertiesConstruct GetCompositeTaskProperties(String TaskID, String AgentID, String WorkflowID, String ServerID, TaskPropertiesConstruct Prototype)
        {
            TaskPropertiesConstruct ServerTaskProperties = null;
            TaskPropertiesConstruct WorkflowTaskProperties = null;
            TaskPropertiesConstruct TaskTaskProperties = null;
            TaskPropertiesConstruct EffectiveTaskProperties = null;

            object SyncServer = new object();
            Tasks.Task GetTaskPropertiesCollectionForServerIDTask = null;
            ConstructCollection TaskPropertiesCollectionForServerID = null;
            if (!string.IsNullOrEmpty(ServerID))
            {
                GetTaskPropertiesCollectionForServerIDTask = Tasks.Task.Factory.StartNew(() =>
                {
                    lock (SyncServer)
                    {
                        TaskPropertiesCollectionForServerID = m_DataManager.GetConstructsByParentID(ConstructType.TaskProperties, ServerID);
                    }
                }, Tasks.TaskCreationOptions.PreferFairness);
            }

            object SyncWorkflow = new object();
            Tasks.Task GetTaskPropertiesCollectionForWorkflowIDTask = null;
            ConstructCollection TaskPropertiesCollectionForWorkflowID = null;
            if(!string.IsNullOrEmpty(WorkflowID))
            {
                GetTaskPropertiesCollectionForWorkflowIDTask = Tasks.Task.Factory.StartNew(() =>
                {
                    lock (SyncWorkflow)
                    {
                        TaskPropertiesCollectionForWorkflowID = m_DataManager.GetConstructsByParentID(ConstructType.TaskProperties, WorkflowID);
                    }
                }, Tasks.TaskCreationOptions.PreferFairness);
            }

            object SyncTask = new object();
            Tasks.Task GetTaskPropertiesCollectionForTaskIDTask = null;
            ConstructCollection TaskPropertiesCollectionForTaskID = null;
            if (!string.IsNullOrEmpty(TaskID))
            {
                GetTaskPropertiesCollectionForTaskIDTask = Tasks.Task.Factory.StartNew(() =>
                {
                    lock (SyncTask)
                    {
                        TaskPropertiesCollectionForTaskID = m_DataManager.GetConstructsByParentID(ConstructType.TaskProperties, TaskID);
                    }
                }, Tasks.TaskCreationOptions.PreferFairness);
            }

            //whether they return a list or null, we want to move on
            //to evaluate task by evaluating its datamanager return

            //server properties
            if (!string.IsNullOrEmpty(ServerID))
            {
                if (GetTaskPropertiesCollectionForServerIDTask != null)
                {
                    GetTaskPropertiesCollectionForServerIDTask.Wait();
                    lock (SyncServer)
                    {
                        if (TaskPropertiesCollectionForServerID != null
                            && TaskPropertiesCollectionForServerID.Count > 0)
                        {
                            // Only the first server record is used, labelled with the server
                            // inheritance path.
                            ServerTaskProperties = (TaskPropertiesConstruct)TaskPropertiesCollectionForServerID[0];

                            // set inheritance
                            String serverInheritancePath = ServerStrings.SERVER_INHERITANCE_PATH;

                            ServerTaskProperties.LogonPropertiesInheritancePath = serverInheritancePath;
                            ServerTaskProperties.PriorityPropertiesInheritancePath = serverInheritancePath;
                            ServerTaskProperties.ErrorNotificationPropertiesInheritancePath = serverInheritancePath;
                            ServerTaskProperties.ExecutionPropertiesInheritancePath = serverInheritancePath;
                            ServerTaskProperties.IsolationPropertiesInheritancePath = serverInheritancePath;
                        }

                    }
                }
            }

            //workflow properties
            if (!string.IsNullOrEmpty(WorkflowID))
            {
                if (GetTaskPropertiesCollectionForWorkflowIDTask != null)
                {
                    GetTaskPropertiesCollectionForWorkflowIDTask.Wait();
                    lock (SyncWorkflow)
                    {
                        if (TaskPropertiesCollectionForWorkflowID != null
                            && TaskPropertiesCollectionForWorkflowID.Count > 0)
                        {
                            WorkflowTaskProperties = (TaskPropertiesConstruct)TaskPropertiesCollectionForWorkflowID[0];

                            // set up inheritance
                            AutomationConstruct theWorkflow = m_DataManager.GetRecord(WorkflowID, ConstructType.Workflow);

                            if (theWorkflow != null)
                            {
                                String workflowInheritancePath = string.Format(ServerStrings.WORKFLOW_INHERITANCE_PATH, theWorkflow.Name);

                                WorkflowTaskProperties.LogonPropertiesInheritancePath = workflowInheritancePath;
                                WorkflowTaskProperties.PriorityPropertiesInheritancePath = workflowInheritancePath;
                                WorkflowTaskProperties.ErrorNotificationPropertiesInheritancePath = workflowInheritancePath;
                                WorkflowTaskProperties.ExecutionPropertiesInheritancePath = workflowInheritancePath;
                                WorkflowTaskProperties.IsolationPropertiesInheritancePath = workflowInheritancePath;
                            }
                        }
                    }
                }
            }

            //task specific properties
            if(!string.IsNullOrEmpty(TaskID))
            {
                if (GetTaskPropertiesCollectionForTaskIDTask != null)
                {
                    GetTaskPropertiesCollectionForTaskIDTask.Wait();

                    lock (SyncTask)
                    {
                        if (TaskPropertiesCollectionForTaskID != null
                            && TaskPropertiesCollectionForTaskID.Count > 0)
                        {
                            // Task-level values get an empty inheritance path.
                            TaskTaskProperties = (TaskPropertiesConstruct)TaskPropertiesCollectionForTaskID[0];

                            // set up inheritance
                            String inheritancePath = string.Empty;

                            TaskTaskProperties.LogonPropertiesInheritancePath = inheritancePath;
                            TaskTaskProperties.PriorityPropertiesInheritancePath = inheritancePath;
                            TaskTaskProperties.ErrorNotificationPropertiesInheritancePath = inheritancePath;
                            TaskTaskProperties.ExecutionPropertiesInheritancePath = inheritancePath;
                            TaskTaskProperties.IsolationPropertiesInheritancePath = inheritancePath;
                        }
                    }
                }
            }
            // layer each set of skimpy properties on the next

            // we have either their current properites or none..
            // if no properties found at the server level,
            // use the workflow level properties

            EffectiveTaskProperties = ServerTaskProperties;

            if (EffectiveTaskProperties == null)
            {
                // no server properties found..
                EffectiveTaskProperties = WorkflowTaskProperties;
            }
            else
            {
                // both found.. need to apply inheritance rules
                if (WorkflowTaskProperties != null)
                {
                    // Passing null makes the workflow record's own Specified flags decide; the
                    // caller's Prototype governs only the task layer.
                    ApplySpecifiedTaskProperties(EffectiveTaskProperties, WorkflowTaskProperties, null);
                }
                else
                {
                    // server properties found, but no workflow properties..
                    // just fill out fields w/o property control

                    if (!string.IsNullOrEmpty(WorkflowID))
                    {
                        EffectiveTaskProperties.ID = System.Guid.NewGuid().ToString();
                        EffectiveTaskProperties.ParentID = WorkflowID;
                    }

                    // nothing is specified at the workflow level
                    EffectiveTaskProperties.LogonPropertiesSpecified = false;
                    EffectiveTaskProperties.PriorityPropertiesSpecified = false;
                    EffectiveTaskProperties.ErrorNotificationPropertiesSpecified = false;
                    EffectiveTaskProperties.ExecutionPropertiesSpecified = false;
                    EffectiveTaskProperties.IsolationPropertiesSpecified = false;
                }
            }

            // Second layer: whatever the first layer produced becomes the base for the task
            // record.
            if (EffectiveTaskProperties == null)
            {
                // no construct until found
                EffectiveTaskProperties = TaskTaskProperties;
            }
            else
            {
                // both have been found.. need to apply inheritance rules
                if (TaskTaskProperties != null)
                {
                    ApplySpecifiedTaskProperties(EffectiveTaskProperties, TaskTaskProperties, Prototype);
                }
                else
                {

                    // server or workflow properties found,
                    // but no task construct properties..
                    // just fill out fields w/o property control

                    if (!string.IsNullOrEmpty(TaskID))
                    {
                        // No task record: the result gets a new GUID parented to the task and
                        // reports nothing specified at task level.
                        EffectiveTaskProperties.ID = System.Guid.NewGuid().ToString();
                        EffectiveTaskProperties.ParentID = TaskID;
                    }

                    // nothing is specified at the task level
                    EffectiveTaskProperties.LogonPropertiesSpecified = false;
                    EffectiveTaskProperties.PriorityPropertiesSpecified = false;
                    EffectiveTaskProperties.ErrorNotificationPropertiesSpecified = false;
                    EffectiveTaskProperties.ExecutionPropertiesSpecified = false;
                    EffectiveTaskProperties.IsolationPropertiesSpecified = false;
                }
            }

            return EffectiveTaskProperties;
        }


        /// <summary>
        /// Overlays workflow item properties across four groups in the same way as the other Apply
        /// methods.
        /// </summary>
        protected void ApplySpecifiedWorkflowItemProperties(WorkflowItemPropertiesConstruct Ancestor, WorkflowItemPropertiesConstruct Descendant, WorkflowItemPropertiesConstruct Prototype)
        {
            Ancestor.OnErrorPropertiesSpecified = false;

            if((Prototype != null && Prototype.OnErrorPropertiesSpecified)
                || (Prototype == null && Descendant.OnErrorPropertiesSpecified))
            {
                Ancestor.OnBeforeErrorAction = Descendant.OnBeforeErrorAction;
                Ancestor.BeforeRetryCount = Descendant.BeforeRetryCount;
                Ancestor.BeforeRetryDelay = Descendant.BeforeRetryDelay;
                Ancestor.OnErrorAction = Descendant.OnErrorAction;
                Ancestor.FailWorkflow = Descendant.FailWorkflow;
                Ancestor.ErrorOnUnhandledFailure = Descendant.ErrorOnUnhandledFailure;

                Ancestor.OnErrorPropertiesSpecified = true;
                Ancestor.OnErrorPropertiesInheritancePath = Descendant.OnErrorPropertiesInheritancePath;
            }

            Ancestor.ErrorCausesPropertiesSpecified = false;

            if((      Prototype != null && Prototype.ErrorCausesPropertiesSpecified)
                    || (Prototype == null && Descendant.ErrorCausesPropertiesSpecified))
            {
                Ancestor.TaskDisabled = Descendant.TaskDisabled;
                Ancestor.TaskUnbuilt = Descendant.TaskUnbuilt;
                Ancestor.TaskRuntimeFailure = Descendant.TaskRuntimeFailure;                
                Ancestor.TaskTimedOut = Descendant.TaskTimedOut;                
                Ancestor.TaskStopped = Descendant.TaskStopped;                
                Ancestor.TaskAborted = Descendant.TaskAborted;                
                Ancestor.TaskExcluded = Descendant.TaskExcluded;                

                Ancestor.TriggerDisabled = Descendant.TriggerDisabled;                
                Ancestor.TriggerUnbuilt = Descendant.TriggerUnbuilt;                
                Ancestor.TriggerEvaluationFailure = Descendant.TriggerEvaluationFailure;
                Ancestor.TriggerTimedOut = Descendant.TriggerTimedOut;
                Ancestor.TriggerStopped = Descendant.TriggerStopped;                
                Ancestor.TriggerExcluded = Descendant.TriggerExcluded;                

                Ancestor.AgentDisabled = Descendant.AgentDisabled;                
                Ancestor.AgentUnavailable = Descendant.AgentUnavailable;                
                Ancestor.AgentStaging = Descendant.AgentStaging;                
                Ancestor.AgentIncompatible = Descendant.AgentIncompatible;

                Ancestor.AgentGroupDisabled = Descendant.AgentGroupDisabled;                
                Ancestor.AgentGroupEmpty = Descendant.AgentGroupEmpty;                
                Ancestor.AgentGroupSubsetErrors = Descendant.AgentGroupSubsetErrors;
                Ancestor.AgentExcluded = Descendant.AgentExcluded;

                Ancestor.ErrorsCount = Descendant.ErrorsCount;
                Ancestor.ErrorsPercentage = Descendant.ErrorsPercentage;
                Ancestor.SubsetAgentDisabled = Descendant.SubsetAgentDisabled;                
                Ancestor.SubsetAgentUnavailable = Descendant.SubsetAgentUnavailable;                
                Ancestor.SubsetAgentStaging = Descendant.SubsetAgentStaging;                
                Ancestor.SubsetAgentIncompatible = Descendant.SubsetAgentIncompatible;
                Ancestor.SubsetAgentExcluded = Descendant.SubsetAgentExcluded;

                Ancestor.ErrorCausesPropertiesSpecified = true;
                Ancestor.ErrorCausesPropertiesInheritancePath = Descendant.ErrorCausesPropertiesInheritancePath;
            }

            Ancestor.DistributionPropertiesSpecified = false;

            // The distribution group also carries the last round-robin agent and the condition ID.
            if(    (Prototype != null && Prototype.DistributionPropertiesSpecified)
                 || (Prototype == null && Descendant.DistributionPropertiesSpecified))
            {
                Ancestor.DistributionType = Descendant.DistributionType;
                Ancestor.LastRoundRobinAgentID = Descendant.LastRoundRobinAgentID;
                Ancestor.ConditionID = Descendant.ConditionID;

                Ancestor.DistributionPropertiesSpecified = true;
                Ancestor.DistributionPropertiesInheritancePath = Descendant.DistributionPropertiesInheritancePath;
            }

            Ancestor.TimeoutPropertiesSpecified = false;

            if(    (Prototype != null && Prototype.TimeoutPropertiesSpecified)
                  || (Prototype == null && Descendant.TimeoutPropertiesSpecified))
            {
                Ancestor.Timeout = Descendant.Timeout;
                Ancestor.TimeoutUnit = Descendant.TimeoutUnit;
                Ancestor.TimeoutEnabled = Descendant.TimeoutEnabled;

                Ancestor.TimeoutPropertiesSpecified = true;
                Ancestor.TimeoutPropertiesInheritancePath = Descendant.TimeoutPropertiesInheritancePath;
            }

            // Lineage info
            Ancestor.ID = Descendant.ID;
            Ancestor.ParentID = Descendant.ParentID;
        }

        /// <summary>
        /// Same three-layer build as GetCompositeTaskProperties, for workflow item properties:
        /// server, then workflow with its own flags, then the item itself with the Prototype.
        /// Records are modified in place and not saved here.
        /// </summary>
        protected WorkflowItemPropertiesConstruct GetCompositeWorkflowItemProperties(String WorkflowItemID, String WorkflowID, String ServerID, WorkflowItemPropertiesConstruct Prototype)
        {
            WorkflowItemPropertiesConstruct ServerWorkflowItemProperties = null;
            WorkflowItemPropertiesConstruct WorkflowWorkflowItemProperties = null;
            WorkflowItemPropertiesConstruct WorkflowItemWorkflowItemProperties = null;
            WorkflowItemPropertiesConstruct EffectiveWorkflowItemProperties = null;

            object SyncServer = new object();
            Tasks.Task GetWorkflowItemPropertiesCollectionForServerIDTask = null;
            ConstructCollection WorkflowItemPropertiesCollectionForServerID = null;
            if (!string.IsNullOrEmpty(ServerID))
            {
                GetWorkflowItemPropertiesCollectionForServerIDTask = Tasks.Task.Factory.StartNew(() =>
                {
                    lock (SyncServer)
                    {
                        WorkflowItemPropertiesCollectionForServerID = m_DataManager.GetConstructsByParentID(ConstructType.WorkflowItemProperties, ServerID);
                    }
                }, Tasks.TaskCreationOptions.PreferFairness);
            }

            object SyncWorkflow = new object();
            Tasks.Task GetWorkflowItemPropertiesCollectionForWorkflowIDTask = null;
            ConstructCollection WorkflowItemPropertiesCollectionForWorkflowID = null;
            if(!string.IsNullOrEmpty(WorkflowID))
            {
                GetWorkflowItemPropertiesCollectionForWorkflowIDTask = Tasks.Task.Factory.StartNew(() =>
                {
                    lock (SyncWorkflow)
                    {
                        WorkflowItemPropertiesCollectionForWorkflowID = m_DataManager.GetConstructsByParentID(ConstructType.WorkflowItemProperties, WorkflowID);
                    }
                }, Tasks.TaskCreationOptions.PreferFairness);
            }

            object SyncWorkflowItem = new object();
            Tasks.Task GetWorkflowItemPropertiesCollectionForWorkflowItemIDTask = null;
            ConstructCollection WorkflowItemPropertiesCollectionForWorkflowItemID = null;
            if (!string.IsNullOrEmpty(WorkflowItemID))
            {
                GetWorkflowItemPropertiesCollectionForWorkflowItemIDTask = Tasks.Task.Factory.StartNew(() =>
                {
                    lock (SyncWorkflowItem)
                    {
                        WorkflowItemPropertiesCollectionForWorkflowItemID = m_DataManager.GetConstructsByParentID(ConstructType.WorkflowItemProperties, WorkflowItemID);
                    }
                }, Tasks.TaskCreationOptions.PreferFairness);
            }

            //whether they return a list or null, we want to move on
            //to evaluate workflow item by evaluating its datamanager return

            //server properties
            if (!string.IsNullOrEmpty(ServerID))
            {
                if (GetWorkflowItemPropertiesCollectionForServerIDTask != null)
                {
                    GetWorkflowItemPropertiesCollectionForServerIDTask.Wait();
                    lock (SyncServer)
                    {
                        if (WorkflowItemPropertiesCollectionForServerID != null
                            && WorkflowItemPropertiesCollectionForServerID.Count > 0)
                        {
                            ServerWorkflowItemProperties = (WorkflowItemPropertiesConstruct)WorkflowItemPropertiesCollectionForServerID[0];

                            // configure inheritance
                            String serverInheritancePath = ServerStrings.SERVER_INHERITANCE_PATH;

                            ServerWorkflowItemProperties.OnErrorPropertiesInheritancePath = serverInheritancePath;
                            ServerWorkflowItemProperties.ErrorCausesPropertiesInheritancePath = serverInheritancePath;
                            ServerWorkflowItemProperties.DistributionPropertiesInheritancePath = serverInheritancePath;
                            ServerWorkflowItemProperties.TimeoutPropertiesInheritancePath = serverInheritancePath;
                        }
                    }
                }
            }

            //workflow properties
            if (!string.IsNullOrEmpty(WorkflowID))
            {
                if (GetWorkflowItemPropertiesCollectionForWorkflowIDTask != null)
                {
                    GetWorkflowItemPropertiesCollectionForWorkflowIDTask.Wait();
                    lock (SyncWorkflow)
                    {
                        if (WorkflowItemPropertiesCollectionForWorkflowID != null
                            && WorkflowItemPropertiesCollectionForWorkflowID.Count > 0)
                        {
                            WorkflowWorkflowItemProperties = (WorkflowItemPropertiesConstruct)WorkflowItemPropertiesCollectionForWorkflowID[0];

                            // configure inheritance
                            AutomationConstruct theWorkflow = m_DataManager.GetRecord(WorkflowID, ConstructType.Workflow);

                            if (theWorkflow != null)
                            {
                                String workflowInheritancePath = String.Format(ServerStrings.WORKFLOW_INHERITANCE_PATH, theWorkflow.Name);

                                WorkflowWorkflowItemProperties.OnErrorPropertiesInheritancePath = workflowInheritancePath;
                                WorkflowWorkflowItemProperties.ErrorCausesPropertiesInheritancePath = workflowInheritancePath;
                                WorkflowWorkflowItemProperties.DistributionPropertiesInheritancePath = workflowInheritancePath;
                                WorkflowWorkflowItemProperties.TimeoutPropertiesInheritancePath = workflowInheritancePath;
                            }
                        }
                    }
                }
            }

            //workflow item specific properties
            if(!string.IsNullOrEmpty(WorkflowItemID))
            {
                if (GetWorkflowItemPropertiesCollectionForWorkflowItemIDTask != null)
                {
                    GetWorkflowItemPropertiesCollectionForWorkflowItemIDTask.Wait();

                    lock (SyncWorkflowItem)
                    {
                        if (WorkflowItemPropertiesCollectionForWorkflowItemID != null
                            && WorkflowItemPropertiesCollectionForWorkflowItemID.Count > 0)
                        {
                            WorkflowItemWorkflowItemProperties = (WorkflowItemPropertiesConstruct)WorkflowItemPropertiesCollectionForWorkflowItemID[0];

                            // configure inheritance
                            String inheritancePath = string.Empty;

                            WorkflowItemWorkflowItemProperties.OnErrorPropertiesInheritancePath = inheritancePath;
                            WorkflowItemWorkflowItemProperties.ErrorCausesPropertiesInheritancePath = inheritancePath;
                            WorkflowItemWorkflowItemProperties.DistributionPropertiesInheritancePath = inheritancePath;
                            WorkflowItemWorkflowItemProperties.TimeoutPropertiesInheritancePath = inheritancePath;
                        }
                    }
                }
            }

            // layer each set of skimpy properties on the next

            // we have either their current properites or none..
            // if no properties found at the server level,
            // use the workflow level properties
            EffectiveWorkflowItemProperties = ServerWorkflowItemProperties;

            if (EffectiveWorkflowItemProperties == null)
            {
                // no server properties found..
                EffectiveWorkflowItemProperties = WorkflowWorkflowItemProperties;
            }
            else
            {
                // both found.. need to apply inheritance rules
                if (WorkflowWorkflowItemProperties != null)
                {
                    // A null Prototype lets the workflow record's own flags decide which groups
                    // override the server values.
                    ApplySpecifiedWorkflowItemProperties(EffectiveWorkflowItemProperties, WorkflowWorkflowItemProperties, null);
                }
                else
                {
                    // server properties found, but no workflow properties..
                    // just fill out fields w/o property control

                    if (!string.IsNullOrEmpty(WorkflowID))
                    {
                        EffectiveWorkflowItemProperties.ID = System.Guid.NewGuid().ToString();
                        EffectiveWorkflowItemProperties.ParentID = WorkflowID;
                    }

                    // nothing is specified at the workflow level
                    EffectiveWorkflowItemProperties.OnErrorPropertiesSpecified = false;
                    EffectiveWorkflowItemProperties.ErrorCausesPropertiesSpecified = false;
                    EffectiveWorkflowItemProperties.DistributionPropertiesSpecified = false;
                    EffectiveWorkflowItemProperties.TimeoutPropertiesSpecified = false;
                }
            }

            if (EffectiveWorkflowItemProperties == null)
            {
                // no construct until found
                EffectiveWorkflowItemProperties = WorkflowItemWorkflowItemProperties;
            }
            else
            {
                // both have been found.. need to apply inheritance rules
                if (WorkflowItemWorkflowItemProperties != null)
                {
                    // The Prototype applies only at the item layer.
                    ApplySpecifiedWorkflowItemProperties(EffectiveWorkflowItemProperties, WorkflowItemWorkflowItemProperties, Prototype);
                }
                else
                {

                    // server or workflow properties found,
                    // but no workflow item properties..
                    // just fill out fields w/o property control

                    if (!string.IsNullOrEmpty(WorkflowItemID))
                    {
                        EffectiveWorkflowItemProperties.ID = System.Guid.NewGuid().ToString();
                        EffectiveWorkflowItemProperties.ParentID = WorkflowItemID;
                    }

                    // nothing is specified at the workflow item level
                    EffectiveWorkflowItemProperties.OnErrorPropertiesSpecified = false;
                    EffectiveWorkflowItemProperties.ErrorCausesPropertiesSpecified = false;
                    EffectiveWorkflowItemProperties.DistributionPropertiesSpecified = false;
                    EffectiveWorkflowItemProperties.TimeoutPropertiesSpecified = false;
                }
            }

            return EffectiveWorkflowItemProperties;
        }

        /// <summary>
        /// Returns every agent record; GetLicensedAgentIDs ranks this full list by creation time.
        /// </summary>
        protected ConstructCollection AgentServerSuite_OnGetAllAgents()
        {
            //get all regardless of status so that calling method can decide that reg'd but not ready to listen
            return m_DataManager.GetAllConstructs(ConstructType.Agent);
        }
    }   
}
