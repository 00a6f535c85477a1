/*
 * Describes one general event: when it happened, its code and status, the user and session it came
 * from, the construct it mainly concerns and a free-form Data string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class GeneralEventConstruct : ObjectConstruct
    {
        #region Properties

        [DataMember] public DateTime EventDateTime { get; set; }
        [DataMember] public GeneralEventCode EventType { get; set; }
        [DataMember] public string EventText { get; set; } = string.Empty;
        [DataMember] public EventStatusType StatusType { get; set; }
        [DataMember] public string UserID { get; set; } = string.Empty;
        [DataMember] public string SessionID { get; set; } = string.Empty;
        [DataMember] public string PrimaryConstructID { get; set; } = string.Empty;
        [DataMember] public string Data { get; set; } = string.Empty;

        #endregion

        /// <summary>
        /// The constructor sets only Type; EventType and StatusType keep the default of their own
        /// types until assigned.
        /// </summary>
        public GeneralEventConstruct()
        {
            Type = ConstructType.GeneralEvent;
        }
    }
}
