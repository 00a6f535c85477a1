/*
 * Serializable summary of a license key: whether it is valid, which optional features it turns on,
 * and which trigger types it allows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11.Licensing
{
    [DataContract]
    public class LicenseKeyInfo
    {
        #region Properties

        [DataMember] public bool IsKeyValid { get; set; }
        [DataMember] public bool AuditTrackingEnabled { get; set; }
        [DataMember] public bool RecycleBinEnabled { get; set; }
        [DataMember] public bool SecurityEnabled { get; set; }
        [DataMember] public bool VersionControlEnabled { get; set; }
        /// <summary>
        /// Starts empty when built in code. DataContractSerializer does not run initializers, so a
        /// deserialized instance lacking this member holds null.
        /// </summary>
        [DataMember] public List<TriggerType> LicensedTriggerTypes { get; set; } = new();

        #endregion
    }
}
