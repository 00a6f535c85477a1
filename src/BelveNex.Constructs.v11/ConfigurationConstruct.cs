/*
 * Settings bag with an ID, a parent ID and string-to-string settings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class ConfigurationConstruct
    {
        #region Properties

        [DataMember] public string ID { get; set; } = string.Empty;
        [DataMember] public string ParentID { get; set; } = string.Empty;
        [DataMember] public Dictionary<string,string> Settings { get; set; } = new();

        #endregion

        #region Methods

        /// <summary>
        /// Replaces Settings with a new dictionary holding Source's entries, so later changes to
        /// either dictionary don't reach the other. ID and ParentID are left as they are, and the
        /// copy uses the default key comparer. A null Source throws.
        /// </summary>
        public void CopyFrom(ConfigurationConstruct Source)
        {
            Settings = new Dictionary<string, string>(Source.Settings);
        }

        #endregion
    }
}
