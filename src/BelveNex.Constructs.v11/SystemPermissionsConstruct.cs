/*
 * Holds one group's server-wide permissions as bool flags, one for each SystemPermissionType
 * member, tied to the group by GroupID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class SystemPermissionsConstruct : AutomationConstruct
    {
        #region Properties

        [DataMember] public string GroupID { get; set; } = string.Empty;
        /// <summary>
        /// Flag order follows the enum: ToggleTriggering = 9 matches the tenth flag,
        /// ToggleTriggeringPermission, and the Edit flags come before the View flags as they do
        /// there. An action added to either type has no counterpart in the other until it is added
        /// there too.
        /// </summary>
        [DataMember] public bool DeployPermission { get; set; }
        [DataMember] public bool EditCredentialsPermission { get; set; }
        [DataMember] public bool EditDashboardPermission { get; set; }
        [DataMember] public bool EditDefaultPropertiesPermission { get; set; }
        [DataMember] public bool EditLicensingPermission { get; set; }
        [DataMember] public bool EditPreferencesPermission { get; set; }
        [DataMember] public bool EditRevisionManagementPermission { get; set; }
        [DataMember] public bool EditServerSettingsPermission { get; set; }
        [DataMember] public bool EditVaultConnectionsPermission { get; set; }
        [DataMember] public bool ToggleTriggeringPermission { get; set; }
        [DataMember] public bool ViewCalendarPermission { get; set; }
        [DataMember] public bool ViewCredentialsPermission { get; set; }
        [DataMember] public bool ViewDashboardPermission { get; set; }
        [DataMember] public bool ViewDefaultPropertiesPermission { get; set; }
        [DataMember] public bool ViewLicensingPermission { get; set; }
        [DataMember] public bool ViewPreferencesPermission { get; set; }
        [DataMember] public bool ViewRecycleBinPermission { get; set; }
        [DataMember] public bool ViewReportsPermission { get; set; }
        [DataMember] public bool ViewRevisionManagementPermission { get; set; }
        [DataMember] public bool ViewServerSettingsPermission { get; set; }
        [DataMember] public bool ViewVaultConnectionsPermission { get; set; }

        #endregion

        /// <summary>
        /// All flags start false and GroupID empty after construction; if read back through
        /// DataContractSerializer, which does not run constructors, a GroupID absent from the data
        /// comes back null instead.
        /// </summary>
        public SystemPermissionsConstruct()
        {
            Type = ConstructType.SystemPermission;
        }
    }
}
