/*
 * Has a single member with value 0, which is therefore also its default.
 */
using System.Runtime.Serialization;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public enum AuthenticatingAuthority
    {
        [EnumMember] BPAServer
    }
}
