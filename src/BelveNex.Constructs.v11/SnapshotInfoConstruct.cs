/*
 * Records a snapshot's version number, who archived it and when, typed as SnapshotInfo.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class SnapshotInfoConstruct : AutomationConstruct
    {
        #region Properties

        [DataMember] public int Version { get; set; }
        /// <summary>
        /// Unlike most strings in these constructs, ArchivedBy has no initializer and is null until
        /// set.
        /// </summary>
        [DataMember] public string ArchivedBy { get; set; }
        [DataMember] public DateTime ArchivedOn { get; set; }

        #endregion

        public SnapshotInfoConstruct()
        {
            Type = ConstructType.SnapshotInfo;
        }
    }
}
