/*
 * Declares the server's data access contract. A caller picks the data store by passing a
 * connection string to one of four adapter-loading methods. It then creates, reads, updates and
 * deletes construct records addressed by ID and ConstructType, and queries constructs, server
 * properties, instances, users, permissions, exclusion periods and snapshot infos. Only signatures
 * are given here, so how records are stored and which adapter is in use rest with the implementing
 * class.
 */
using System.Collections.Generic;
using BelveNex.Constructs.v11;

namespace BelveNex.BPAServer.DataManager.v11
{
    public interface IBPAServerDataManager
    {
        #region Properties

        int VersionBehavior { get; set; }
        int VersionTrimValue { get; set; }

        #endregion

        #region Data Store

        void LoadOleDbDataAdapter(string ConnectionString);
        void LoadSQLDataAdapter(string ConnectionString);
        void LoadMySQLDataAdapter(string ConnectionString);
        void LoadODPDataAdapter(string ConnectionString);

        #endregion

        #region Records

        void CreateRecord(ObjectConstruct Construct);
        /// <summary>
        /// Returns the base AutomationConstruct whatever Type asks for, so a caller that needs
        /// subtype members, such as those of AgentPropertiesConstruct, must cast the result.
        /// </summary>
        AutomationConstruct GetRecord(string ID, ConstructType Type);
        void UpdateRecord(ObjectConstruct Construct, string UserID);
        void DeleteRecord(string ID, ConstructType Type, string UserID, bool Permanent);

        /// <summary>
        /// ParentID narrows the result to one parent's children, whereas GetAllConstructs and
        /// GetAllConstructInfos take only the type.
        /// </summary>
        ConstructCollection GetConstructsByParentID(ConstructType Type, string ParentID);
        ConstructCollection GetAllConstructs(ConstructType Type);
        ConstructCollection GetAllConstructInfos(ConstructType Type);
        ServerPropertiesConstruct GetServerProperties(string ID);
        InstanceConstruct GetInstance(string InstanceID);
        UserConstruct GetUserByUsernameAndPassword(string Username, string Password);
        string BuildFolderPathV2(AutomationObjectInfoConstruct Construct);

        #endregion

        #region Permissions, Exclusions and Revisions

        List<ItemPermissionsConstruct> GetAllItemPermissionsForItem(string ItemID);
        List<ItemPermissionsConstruct> GetAllItemPermissionsByGroup(string GroupID);
        List<SystemPermissionsConstruct> GetAllSystemPermissions();
        SystemPermissionsConstruct GetSystemPermissionsForGroup(string GroupID);
        List<ApiPermissionsConstruct> GetAllApiPermissions();
        ApiPermissionsConstruct GetApiPermissionsForGroup(string GroupID);
        List<ExclusionPeriod> GetAllItemExclusionsForItem(string ItemID, ConstructType SourceType);
        List<SnapshotInfoConstruct> GetConstructSnapshotInfos(string ConstructID, string UserID, bool IncludeCurrent);

        #endregion
    }
}
