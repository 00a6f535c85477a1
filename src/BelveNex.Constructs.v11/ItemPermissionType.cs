/*
 * Lists the 23 actions that can be granted on an item, numbered from Read = 0 to
 * DeleteRevisionFromRecycleBin = 22 in declaration order since no values are given. Each name
 * matches a bool in ItemPermissionsConstruct with Permission appended, in the same order.
 */
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public enum ItemPermissionType
    {
        [EnumMember] Read,
        [EnumMember] Create,
        [EnumMember] Edit,
        [EnumMember] Delete,
        [EnumMember] Move,
        [EnumMember] Run,
        [EnumMember] Stop,
        [EnumMember] Resume,
        [EnumMember] Enable,
        [EnumMember] Lock,
        [EnumMember] Security,
        [EnumMember] Assign,
        [EnumMember] Import,
        [EnumMember] Export,
        [EnumMember] Staging,
        [EnumMember] Upgrade,
        [EnumMember] RunFromHere,
        [EnumMember] Resurrect,
        [EnumMember] UpdateRevision,
        [EnumMember] DeleteRevision,
        [EnumMember] RestoreRevision,
        [EnumMember] RestoreRevisionFromRecycleBin,
        [EnumMember] DeleteRevisionFromRecycleBin
    }
}
