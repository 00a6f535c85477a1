/*
 * Records one execution event as a flat set of IDs, start and end times and a numeric result with
 * text, typed as ExecutionEvent by its constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class ExecutionEventConstruct : ObjectConstruct
    {
        #region Properties

        /// <summary>
        /// A DateTime that is never set holds DateTime.MinValue, so an event whose end was not
        /// recorded shows that value rather than a null.
        /// </summary>
        [DataMember] public DateTime StartDateTime { get; set; }
        [DataMember] public DateTime EndDateTime { get; set; }
        [DataMember] public string InstanceID { get; set; } = string.Empty;
        [DataMember] public string WorkflowInstanceID { get; set; } = string.Empty;
        [DataMember] public string ConstructID { get; set; } = string.Empty;
        [DataMember] public string TransactionID { get; set; } = string.Empty;
        [DataMember] public string AgentID { get; set; } = string.Empty;
        [DataMember] public string UserID { get; set; } = string.Empty;
        /// <summary>
        /// ResultCode starts at 0 and ResultText empty; no code here ties the two together.
        /// </summary>
        [DataMember] public int ResultCode { get; set; }
        [DataMember] public string ResultText { get; set; } = string.Empty;

        #endregion

        public ExecutionEventConstruct()
        {
            Type = ConstructType.ExecutionEvent;
        }
    }
}
