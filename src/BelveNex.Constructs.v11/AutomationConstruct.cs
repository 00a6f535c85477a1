/*
 * Base of the typed records. It adds to ObjectConstruct an enabled flag that starts true, a
 * completion state at 0 and an empty LockedBy.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class AutomationConstruct : ObjectConstruct
    {
        #region Properties

        [DataMember] public bool Enabled { get; set; } = true;
        [DataMember] public int CompletionState { get; set; }
        [DataMember] public string LockedBy { get; set; } = string.Empty;

        #endregion
    }
}
