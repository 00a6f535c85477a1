/*
 * Request message carrying a license key and the ID of the user applying it, along with the
 * MessageID and ConnectionID from MessageBase.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public class ApplyLicenseKeyRequestMessage : MessageBase
    {
        #region Properties

        [DataMember] public string LicenseKey { get; set; } = string.Empty;
        [DataMember] public string UserID { get; set; } = string.Empty;

        #endregion
    }
}
