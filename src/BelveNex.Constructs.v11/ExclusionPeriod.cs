/*
 * Describes a period with a start time, an end time and a RemoveID, as a construct whose
 * constructor sets Type to ExclusionPeriod.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class ExclusionPeriod : AutomationConstruct
    {
        #region Properties

        [DataMember] public string RemoveID { get; set; } = string.Empty;
        [DataMember] public DateTime StartDateTime { get; set; }
        /// <summary>
        /// Nothing here checks that EndDateTime comes after StartDateTime, so the two are stored as
        /// given.
        /// </summary>
        [DataMember] public DateTime EndDateTime { get; set; }

        #endregion

        public ExclusionPeriod()
        {
            Type = ConstructType.ExclusionPeriod;
        }
    }
}
