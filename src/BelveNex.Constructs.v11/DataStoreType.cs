/*
 * Data store kinds: Unknown (0, the default) and None come before the four store types.
 */
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public enum DataStoreType
    {
        [EnumMember] Unknown,
        [EnumMember] None,
        [EnumMember] SQLServer,
        [EnumMember] MySql,
        [EnumMember] Oracle,
        [EnumMember] OleDb
    }
}
