/*
 * Agent group record whose constructor sets Type to AgentGroup. It lists member agents by ID in a
 * list that starts empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class AgentGroupConstruct : AutomationConstruct
    {
        #region Properties

        [DataMember] public List<string> AgentIDs { get; set; } = new();

        #endregion

        public AgentGroupConstruct()
        {
            Type = ConstructType.AgentGroup;
        }
    }
}
