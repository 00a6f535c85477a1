/*
 * Lists the 21 server-wide actions that can be granted, in alphabetical order from Deploy = 0 to
 * ViewVaultConnections = 20. Each name matches a bool in SystemPermissionsConstruct with
 * Permission appended, in the same order. Members are serialized by name, so renaming one changes
 * what is exchanged, while inserting one shifts the numbers after it.
 */
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public enum SystemPermissionType
    {
        [EnumMember] Deploy,
        [EnumMember] EditCredentials,
        [EnumMember] EditDashboard,
        [EnumMember] EditDefaultProperties,
        [EnumMember] EditLicensing,
        [EnumMember] EditPreferences,
        [EnumMember] EditRevisionManagement,
        [EnumMember] EditServerSettings,
        [EnumMember] EditVaultConnections,
        [EnumMember] ToggleTriggering,
        [EnumMember] ViewCalendar,
        [EnumMember] ViewCredentials,
        [EnumMember] ViewDashboard,
        [EnumMember] ViewDefaultProperties,
        [EnumMember] ViewLicensing,
        [EnumMember] ViewPreferences,
        [EnumMember] ViewRecycleBin,
        [EnumMember] ViewReports,
        [EnumMember] ViewRevisionManagement,
        [EnumMember] ViewServerSettings,
        [EnumMember] ViewVaultConnections
    }
}
