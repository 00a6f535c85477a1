/*
 * A response message that carries an authentication result, the authenticating authority and a
 * version string, which starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public class OpenSessionResponseMessage : ResponseMessageBase
    {
        #region Properties

        [DataMember] public AuthenticationResult AuthenticationResultCode { get; set; }
        [DataMember] public AuthenticatingAuthority Authority { get; set; }
        [DataMember] public string Version { get; set; } = string.Empty;

        #endregion
    }
}
