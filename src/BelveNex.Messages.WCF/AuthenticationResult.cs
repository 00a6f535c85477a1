/*
 * Lists 13 outcomes of an authentication attempt; Unknown = 0 is the default, and
 * LicenseRestriction and LicenseRestriction2 are distinct values, 6 and 7.
 */
using System.Runtime.Serialization;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public enum AuthenticationResult
    {
        [EnumMember] Unknown,
        [EnumMember] SessionCreated,
        [EnumMember] Denied,
        [EnumMember] InvalidCredentials,
        [EnumMember] BadParameters,
        [EnumMember] NameAlreadyRegistered,
        [EnumMember] LicenseRestriction,
        [EnumMember] LicenseRestriction2,
        [EnumMember] UnregisteredName,
        [EnumMember] InactiveUser,
        [EnumMember] UserAlreadyLoggedIn,
        [EnumMember] UserLockedOut,
        [EnumMember] VersionConflict
    }
}
