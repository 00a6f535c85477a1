/*
 * Persists constructs in one table, belvenexconstructs, for whichever provider Load picked. Load
 * stores a connection factory and the provider's parameter marker. Every later read or write goes
 * through Query, which opens a fresh connection for one command. Writes serialize the construct to
 * DataContract XML next to its runtime type name. Reads go through Select, which rebuilds each
 * construct from those two columns in RecordNumber order. The typed lookups near the end build on
 * GetAllConstructs or GetConstructsByParentID, and several of them filter in memory after reading
 * every row of a type.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using BelveNex.Constructs.v11;

namespace BelveNex.BPAServer.DataManager.v11
{
    /// <summary>
    /// Stores every construct as one row of belvenexconstructs (ID, type, parent ID, name, and the
    /// construct as DataContract XML), through the provider of the configured data store.
    /// </summary>
    public class BPAServerDataManager : IBPAServerDataManager
    {
        #region Members

        /// <summary>
        /// Set only by Load. While it is null, Query throws InvalidOperationException, so Load must
        /// run before any member that reads or writes through Query.
        /// </summary>
        private Func<DbConnection> m_CreateConnection = null;
        /// <summary>
        /// The prefix P puts before parameter names in SQL text. Load sets it to ? for OleDb, : for
        /// Oracle and @ for the other stores.
        /// </summary>
        private string m_ParameterMarker = "@";

        #endregion

        #region Properties

        public int VersionBehavior { get; set; }
        public int VersionTrimValue { get; set; }

        #endregion

        #region Data Store

        /// <summary>
        /// Each of these four entry points is Load with a fixed DataStoreType.
        /// </summary>
        public void LoadOleDbDataAdapter(string ConnectionString)
        {
            Load(DataStoreType.OleDb, ConnectionString);
        }

        public void LoadSQLDataAdapter(string ConnectionString)
        {
            Load(DataStoreType.SQLServer, ConnectionString);
        }

        public void LoadMySQLDataAdapter(string ConnectionString)
        {
            Load(DataStoreType.MySql, ConnectionString);
        }

        public void LoadODPDataAdapter(string ConnectionString)
        {
            Load(DataStoreType.Oracle, ConnectionString);
        }

        /// <summary>
        /// Connects and reads the constructs table once: throws as the provider throws when the server,
        /// the database or the tables are missing.
        /// </summary>
        public void Load(DataStoreType Type, string ConnectionString)
        {
            // The factory and marker are stored before the test query because Query needs both.
            // The COUNT(*) result is discarded, so Load succeeds only when a connection opens and
            // the table can be read.
            m_CreateConnection = () => CreateConnection(Type, ConnectionString);
            m_ParameterMarker = Type == DataStoreType.OleDb ? "?" : (Type == DataStoreType.Oracle ? ":" : "@");
            Query("SELECT COUNT(*) FROM belvenexconstructs", theCommand => theCommand.ExecuteScalar());
        }

        public static DbConnection CreateConnection(DataStoreType Type, string ConnectionString)
        {
            // Any value outside the four cases, including an undefined enum value cast from an
            // int, ends in NotSupportedException.
            switch (Type)
            {
                case DataStoreType.SQLServer:
                    return new SqlConnection(ConnectionString);
                case DataStoreType.MySql:
                    return new Devart.Data.MySql.MySqlConnection(ConnectionString);
                case DataStoreType.Oracle:
                    return new Oracle.ManagedDataAccess.Client.OracleConnection(ConnectionString);
                case DataStoreType.OleDb:
                    return new OleDbConnection(ConnectionString);
                default:
                    throw new NotSupportedException(string.Format("There is no data store of type {0}.", Type));
            }
        }

        #endregion

        #region Records

        public void CreateRecord(ObjectConstruct Construct)
        {
            // A construct without an ID gets one from NewID before the insert, so the caller's
            // object carries the ID that was stored.
            if (string.IsNullOrEmpty(Construct.ID))
                Construct.NewID();

            // The placeholders and the AddParameter calls follow the same column order. With OleDb
            // each P returns a bare ? bound by position, so reordering one list without the other
            // would put values in the wrong columns.
            Query("INSERT INTO belvenexconstructs (ID, ConstructType, ParentID, Name, ClrType, ConstructData) VALUES ("
                    + string.Join(", ", new[] { P("ID"), P("ConstructType"), P("ParentID"), P("Name"), P("ClrType"), P("ConstructData") }) + ")",
                theCommand =>
                {
                    AddParameter(theCommand, "ID", Construct.ID);
                    AddParameter(theCommand, "ConstructType", (int)Construct.Type);
                    // A null parent or name is written as an empty string, which lets
                    // GetAllConstructInfos read these columns with GetString for rows written
                    // here.
                    AddParameter(theCommand, "ParentID", Construct.ParentID ?? string.Empty);
                    AddParameter(theCommand, "Name", Construct.Name ?? string.Empty);
                    // The runtime type's full name is stored beside the XML so Deserialize knows
                    // which DataContract type to read back.
                    AddParameter(theCommand, "ClrType", Construct.GetType().FullName);
                    AddParameter(theCommand, "ConstructData", Serialize(Construct));
                    return theCommand.ExecuteNonQuery();
                });
        }

        public AutomationConstruct GetRecord(string ID, ConstructType Type)
        {
            // Matches on both ID and type, so the same ID stored under another type is not found.
            // No match gives null from FirstOrDefault, and a construct that is not an
            // AutomationConstruct also gives null through as.
            return Select("ID = " + P("ID") + " AND ConstructType = " + P("ConstructType"), ID, Type).FirstOrDefault() as AutomationConstruct;
        }

        public void UpdateRecord(ObjectConstruct Construct, string UserID)
        {
            // Only the row with this ID and type changes; when none matches, ExecuteNonQuery
            // affects zero rows and nothing reports it. ID and ConstructType are added last
            // because they are the last two placeholders.
            Query("UPDATE belvenexconstructs SET ParentID = " + P("ParentID") + ", Name = " + P("Name") + ", ClrType = " + P("ClrType") + ", ConstructData = " + P("ConstructData")
                    + " WHERE ID = " + P("ID") + " AND ConstructType = " + P("ConstructType"),
                theCommand =>
                {
                    AddParameter(theCommand, "ParentID", Construct.ParentID ?? string.Empty);
                    AddParameter(theCommand, "Name", Construct.Name ?? string.Empty);
                    AddParameter(theCommand, "ClrType", Construct.GetType().FullName);
                    AddParameter(theCommand, "ConstructData", Serialize(Construct));
                    AddParameter(theCommand, "ID", Construct.ID);
                    AddParameter(theCommand, "ConstructType", (int)Construct.Type);
                    return theCommand.ExecuteNonQuery();
                });
        }

        /// <summary>
        /// Deletes the record with this ID; ConstructType.Unknown matches any type.
        /// </summary>
        public void DeleteRecord(string ID, ConstructType Type, string UserID, bool Permanent)
        {
            // Without the type condition every row with this ID is deleted, whatever its type. The
            // ConstructType parameter is added only when its placeholder is in the text, which
            // keeps positional OleDb binding aligned.
            string theWhere = "ID = " + P("ID") + (Type == ConstructType.Unknown ? string.Empty : " AND ConstructType = " + P("ConstructType"));
            Query("DELETE FROM belvenexconstructs WHERE " + theWhere, theCommand =>
            {
                AddParameter(theCommand, "ID", ID);
                if (Type != ConstructType.Unknown)
                    AddParameter(theCommand, "ConstructType", (int)Type);
                return theCommand.ExecuteNonQuery();
            });
        }

        public ConstructCollection GetConstructsByParentID(ConstructType Type, string ParentID)
        {
            // The parent ID is bound through the placeholder named ID, because Select binds only
            // parameters called ID and ConstructType. The text puts ID before type, matching the
            // order in which Select adds them.
            return ToCollection(Select("ParentID = " + P("ID") + " AND ConstructType = " + P("ConstructType"), ParentID, Type));
        }

        public ConstructCollection GetAllConstructs(ConstructType Type)
        {
            // A null ID makes Select add only the type parameter.
            return ToCollection(Select("ConstructType = " + P("ConstructType"), null, Type));
        }

        /// <summary>
        /// ID, name, parent and type of every construct of a type, read from the row without its XML.
        /// </summary>
        public ConstructCollection GetAllConstructInfos(ConstructType Type)
        {
            ConstructCollection theInfos = new ConstructCollection();
            // Reads three columns instead of deserializing the XML, so each result is a plain
            // AutomationConstruct carrying ID, parent, name and the requested type, not the stored
            // subclass.
            Query("SELECT ID, ParentID, Name FROM belvenexconstructs WHERE ConstructType = " + P("ConstructType"), theCommand =>
            {
                AddParameter(theCommand, "ConstructType", (int)Type);
                using (DbDataReader theReader = theCommand.ExecuteReader())
                {
                    while (theReader.Read())
                        theInfos.Add(new AutomationConstruct { ID = theReader.GetString(0), ParentID = theReader.GetString(1), Name = theReader.GetString(2), Type = Type });
                }
                return theInfos;
            });
            return theInfos;
        }

        public ServerPropertiesConstruct GetServerProperties(string ID)
        {
            return GetRecord(ID, ConstructType.ServerProperties) as ServerPropertiesConstruct;
        }

        public InstanceConstruct GetInstance(string InstanceID)
        {
            // The instance ID lives inside the XML, not in a column. Every instance row is
            // therefore read and deserialized, and the first one in RecordNumber order with a
            // matching InstanceID is returned, or null.
            return Select("ConstructType = " + P("ConstructType"), null, ConstructType.Instance).Cast<InstanceConstruct>().FirstOrDefault(theInstance => theInstance.InstanceID == InstanceID);
        }

        /// <summary>
        /// Every stored record, of every type.
        /// </summary>
        public List<ObjectConstruct> GetAllRecords()
        {
            // Unknown keeps Select from adding any parameter, so this condition text must carry no
            // placeholders.
            return Select("RecordNumber > 0", null, ConstructType.Unknown);
        }

        public UserConstruct GetUserByUsernameAndPassword(string Username, string Password)
        {
            // Reads every user, then takes the first in RecordNumber order whose name matches
            // ignoring case and whose Password is exactly equal. Gives null when none does.
            return GetAllConstructs(ConstructType.User).Cast<UserConstruct>()
                .FirstOrDefault(theUser => string.Equals(theUser.Name, Username, StringComparison.OrdinalIgnoreCase) && theUser.Password == Password);
        }

        /// <summary>
        /// The names of the folders above the construct and its own name, as \Folder\Subfolder\Name.
        /// </summary>
        public string BuildFolderPathV2(AutomationObjectInfoConstruct Construct)
        {
            // Example: a construct named Job under folder B, which sits under folder A, whose own
            // parent is no stored folder. One step gives \B\Job, and the next gives \A\B\Job,
            // where the walk stops.
            string thePath = "\\" + Construct.Name;
            AutomationConstruct theFolder = GetRecord(Construct.ParentID, ConstructType.Folder);
            // The walk ends at the first parent ID that names no Folder record of that ID.
            while (theFolder != null)
            {
                thePath = "\\" + theFolder.Name + thePath;
                theFolder = GetRecord(theFolder.ParentID, ConstructType.Folder);
            }
            return thePath;
        }

        #endregion

        #region Permissions, Exclusions and Revisions

        public List<ItemPermissionsConstruct> GetAllItemPermissionsForItem(string ItemID)
        {
            return GetConstructsByParentID(ConstructType.ItemPermission, ItemID).Cast<ItemPermissionsConstruct>().ToList();
        }

        public List<ItemPermissionsConstruct> GetAllItemPermissionsByGroup(string GroupID)
        {
            // Group filtering happens in memory after every ItemPermission construct has been
            // read.
            return GetAllConstructs(ConstructType.ItemPermission).Cast<ItemPermissionsConstruct>().Where(thePermission => thePermission.GroupID == GroupID).ToList();
        }

        public List<SystemPermissionsConstruct> GetAllSystemPermissions()
        {
            return GetAllConstructs(ConstructType.SystemPermission).Cast<SystemPermissionsConstruct>().ToList();
        }

        public SystemPermissionsConstruct GetSystemPermissionsForGroup(string GroupID)
        {
            // Gives the first system permission for the group in RecordNumber order, or null.
            return GetAllSystemPermissions().FirstOrDefault(thePermission => thePermission.GroupID == GroupID);
        }

        public List<ApiPermissionsConstruct> GetAllApiPermissions()
        {
            return GetAllConstructs(ConstructType.ApiPermission).Cast<ApiPermissionsConstruct>().ToList();
        }

        public ApiPermissionsConstruct GetApiPermissionsForGroup(string GroupID)
        {
            return GetAllApiPermissions().FirstOrDefault(thePermission => thePermission.GroupID == GroupID);
        }

        public List<ExclusionPeriod> GetAllItemExclusionsForItem(string ItemID, ConstructType SourceType)
        {
            return GetConstructsByParentID(ConstructType.ExclusionPeriod, ItemID).Cast<ExclusionPeriod>().ToList();
        }

        public List<SnapshotInfoConstruct> GetConstructSnapshotInfos(string ConstructID, string UserID, bool IncludeCurrent)
        {
            return GetConstructsByParentID(ConstructType.SnapshotInfo, ConstructID).Cast<SnapshotInfoConstruct>().ToList();
        }

        #endregion

        #region Helpers

        private string P(string Name)
        {
            // OleDb binds by position and takes a bare ?, so the name is dropped. The other stores
            // get marker plus name: P("ID") is @ID for SQL Server and MySQL and :ID for Oracle.
            return m_ParameterMarker == "?" ? "?" : m_ParameterMarker + Name;
        }

        private static void AddParameter(DbCommand theCommand, string Name, object Value)
        {
            // Parameters are named even for OleDb, where only the order of the Add calls decides
            // the binding.
            DbParameter theParameter = theCommand.CreateParameter();
            theParameter.ParameterName = Name;
            theParameter.Value = Value;
            theCommand.Parameters.Add(theParameter);
        }

        private T Query<T>(string CommandText, Func<DbCommand, T> Run)
        {
            if (m_CreateConnection == null)
                throw new InvalidOperationException("No data store has been loaded.");

            // Each call opens its own connection and disposes it when Run returns. Run must
            // therefore finish reading everything it needs before returning, as Select and
            // GetAllConstructInfos do.
            using (DbConnection theConnection = m_CreateConnection())
            {
                theConnection.Open();
                using (DbCommand theCommand = theConnection.CreateCommand())
                {
                    theCommand.CommandText = CommandText;
                    return Run(theCommand);
                }
            }
        }

        /// <summary>
        /// The constructs whose rows match the condition; ID and Type (but Unknown) are bound to their parameters when given.
        /// </summary>
        private List<ObjectConstruct> Select(string Where, string ID, ConstructType Type)
        {
            List<ObjectConstruct> theConstructs = new List<ObjectConstruct>();
            // The list is filled inside the callback and returned from both places. Rows come in
            // RecordNumber order, which decides the match that FirstOrDefault callers see.
            Query("SELECT ClrType, ConstructData FROM belvenexconstructs WHERE " + Where + " ORDER BY RecordNumber", theCommand =>
            {
                // Parameters are added ID first, then type, matching the order of every Where text
                // in this class that uses both.
                if (ID != null)
                    AddParameter(theCommand, "ID", ID);
                if (Type != ConstructType.Unknown)
                    AddParameter(theCommand, "ConstructType", (int)Type);
                using (DbDataReader theReader = theCommand.ExecuteReader())
                {
                    while (theReader.Read())
                        theConstructs.Add(Deserialize(theReader.GetString(0), theReader.GetString(1)));
                }
                return theConstructs;
            });
            return theConstructs;
        }

        private static ConstructCollection ToCollection(List<ObjectConstruct> theConstructs)
        {
            ConstructCollection theCollection = new ConstructCollection();
            // Cast is lazy, but AddRange enumerates it at once, so a construct that is not an
            // AutomationConstruct throws InvalidCastException here.
            theCollection.AddRange(theConstructs.Cast<AutomationConstruct>());
            return theCollection;
        }

        private static string Serialize(ObjectConstruct Construct)
        {
            using (StringWriter theWriter = new StringWriter())
            {
                // The XmlWriter is disposed before ToString, so its buffered output has been
                // flushed into the StringWriter.
                using (XmlWriter theXmlWriter = XmlWriter.Create(theWriter))
                    new DataContractSerializer(Construct.GetType()).WriteObject(theXmlWriter, Construct);
                return theWriter.ToString();
            }
        }

        private static ObjectConstruct Deserialize(string ClrType, string Data)
        {
            using (XmlReader theReader = XmlReader.Create(new StringReader(Data)))
                return (ObjectConstruct)new DataContractSerializer(Type.GetType(ClrType, true)).ReadObject(theReader);
        }

        #endregion
    }
}
