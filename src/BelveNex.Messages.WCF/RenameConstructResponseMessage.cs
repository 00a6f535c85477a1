/*
 * A response message that names the construct that was renamed and gives its new name. Both
 * strings start empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public class RenameConstructResponseMessage : ResponseMessageBase
    {
        #region Properties

        [DataMember] public string ConstructID { get; set; } = string.Empty;
        [DataMember] public string NewName { get; set; } = string.Empty;

        #endregion
    }
}
