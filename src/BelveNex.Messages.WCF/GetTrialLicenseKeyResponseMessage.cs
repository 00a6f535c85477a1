/*
 * Response carrying a trial license key, empty until set, on top of whatever ResponseMessageBase
 * holds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public class GetTrialLicenseKeyResponseMessage : ResponseMessageBase
    {
        #region Properties

        [DataMember] public string TrialLicenseKey { get; set; } = string.Empty;

        #endregion
    }
}
