/*
 * Summarises one run of a construct, with IDs, timing, result, status, the construct, agent and
 * user involved, and flags for how the run was started. Its Type marks the record itself as an
 * instance, while the separate ConstructType property names the kind of construct that ran. Status
 * is a plain int rather than an enum, so any number is accepted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class InstanceConstruct : ObjectConstruct
    {
        #region Properties

        [DataMember] public string InstanceID { get; set; } = string.Empty;
        [DataMember] public string WorkflowInstanceID { get; set; } = string.Empty;
        [DataMember] public string TransactionID { get; set; } = string.Empty;
        [DataMember] public DateTime StartDateTime { get; set; }
        [DataMember] public DateTime EndDateTime { get; set; }
        [DataMember] public DateTime LastChanged { get; set; }
        /// <summary>
        /// DurationInSeconds is stored on its own and is not worked out from StartDateTime and
        /// EndDateTime here, so the three can disagree unless set together.
        /// </summary>
        [DataMember] public int DurationInSeconds { get; set; }
        [DataMember] public int ResultCode { get; set; }
        [DataMember] public string ResultText { get; set; } = string.Empty;
        [DataMember] public int Status { get; set; }
        [DataMember] public string ConstructID { get; set; } = string.Empty;
        [DataMember] public string ConstructName { get; set; } = string.Empty;
        [DataMember] public ConstructType ConstructType { get; set; }
        [DataMember] public string ConstructPath { get; set; } = string.Empty;
        [DataMember] public string AgentID { get; set; } = string.Empty;
        [DataMember] public string AgentName { get; set; } = string.Empty;
        [DataMember] public string AgentPath { get; set; } = string.Empty;
        [DataMember] public string UserID { get; set; } = string.Empty;
        [DataMember] public string UserName { get; set; } = string.Empty;
        /// <summary>
        /// The four start flags are independent bools; nothing here keeps exactly one of them true.
        /// </summary>
        [DataMember] public bool ManuallyRun { get; set; }
        [DataMember] public bool Triggered { get; set; }
        [DataMember] public bool Scheduled { get; set; }
        [DataMember] public bool Reactive { get; set; }

        #endregion

        public InstanceConstruct()
        {
            Type = ConstructType.Instance;
        }
    }
}
