/*
 * Holds the permissions of one group as yes-or-no flags, one per ItemPermissionType member, tied
 * to the group by GroupID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class ItemPermissionsConstruct : AutomationConstruct
    {
        #region Properties

        [DataMember] public string GroupID { get; set; } = string.Empty;
        /// <summary>
        /// The flags mirror ItemPermissionType one to one: for example Run = 5 corresponds to
        /// RunPermission, the sixth flag. An action added to either type has no counterpart in the
        /// other until it is added there too, so code moving between the enum and these properties
        /// would miss it.
        /// </summary>
        [DataMember] public bool ReadPermission { get; set; }
        [DataMember] public bool CreatePermission { get; set; }
        [DataMember] public bool EditPermission { get; set; }
        [DataMember] public bool DeletePermission { get; set; }
        [DataMember] public bool MovePermission { get; set; }
        [DataMember] public bool RunPermission { get; set; }
        [DataMember] public bool StopPermission { get; set; }
        [DataMember] public bool ResumePermission { get; set; }
        [DataMember] public bool EnablePermission { get; set; }
        [DataMember] public bool LockPermission { get; set; }
        [DataMember] public bool SecurityPermission { get; set; }
        [DataMember] public bool AssignPermission { get; set; }
        [DataMember] public bool ImportPermission { get; set; }
        [DataMember] public bool ExportPermission { get; set; }
        [DataMember] public bool StagingPermission { get; set; }
        [DataMember] public bool UpgradePermission { get; set; }
        [DataMember] public bool RunFromHerePermission { get; set; }
        [DataMember] public bool ResurrectPermission { get; set; }
        [DataMember] public bool UpdateRevisionPermission { get; set; }
        [DataMember] public bool DeleteRevisionPermission { get; set; }
        [DataMember] public bool RestoreRevisionPermission { get; set; }
        [DataMember] public bool RestoreRevisionFromRecycleBinPermission { get; set; }
        [DataMember] public bool DeleteRevisionFromRecycleBinPermission { get; set; }

        #endregion

        /// <summary>
        /// Every flag starts false after construction. If read back through DataContractSerializer,
        /// which does not run constructors, a GroupID absent from the data comes back null instead
        /// of empty.
        /// </summary>
        public ItemPermissionsConstruct()
        {
            Type = ConstructType.ItemPermission;
        }
    }
}
