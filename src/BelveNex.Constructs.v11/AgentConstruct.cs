/*
 * Agent record: an automation construct whose constructor sets Type to Agent, plus its creation
 * time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class AgentConstruct : AutomationConstruct
    {
        #region Properties

        [DataMember] public DateTime CreatedOn { get; set; }

        #endregion

        public AgentConstruct()
        {
            Type = ConstructType.Agent;
        }
    }
}
