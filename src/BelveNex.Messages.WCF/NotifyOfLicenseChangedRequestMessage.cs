/*
 * A data contract message whose one serialized member is a LicenseKeyInfo, which stays null until
 * it is set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BelveNex.Constructs.v11.Licensing;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public class NotifyOfLicenseChangedRequestMessage : MessageBase
    {
        #region Properties

        [DataMember] public LicenseKeyInfo LicenseKeyInfo { get; set; }

        #endregion
    }
}
