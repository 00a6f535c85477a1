/*
 * Describes a trigger by its kind and the agent it is tied to, with Type set to Trigger.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class TriggerConstruct : AutomationConstruct
    {
        #region Properties

        /// <summary>
        /// Until assigned, TriggerType holds Time_and_Date, the member with value 0.
        /// </summary>
        [DataMember] public TriggerType TriggerType { get; set; }
        [DataMember] public string AgentID { get; set; } = string.Empty;

        #endregion

        public TriggerConstruct()
        {
            Type = ConstructType.Trigger;
        }
    }
}
