/*
 * Base record with ID, Name, ParentID and Type, plus a helper that assigns a fresh GUID-based ID
 * and a static one that turns a ConstructType into text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class ObjectConstruct
    {
        #region Properties

        [DataMember] public string ID { get; set; } = string.Empty;
        [DataMember] public string Name { get; set; } = string.Empty;
        [DataMember] public string ParentID { get; set; } = string.Empty;
        [DataMember] public ConstructType Type { get; set; }

        #endregion

        #region Methods

        public void NewID()
        {
            // Format "B" gives the 38-character braced form and ToUpper capitalises its hex
            // letters, e.g. {3F2504E0-4F89-11D3-9A0C-0305E82C3301}; any previous ID is
            // overwritten.
            ID = Guid.NewGuid().ToString("B").ToUpper();
        }

        public static string GetTypeString(ConstructType Type)
        {
            return Type.ToString();
        }

        #endregion
    }
}
