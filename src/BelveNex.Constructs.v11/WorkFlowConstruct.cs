/*
 * Describes a workflow as a list of items and a list of triggers, typed as Workflow.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class WorkFlowConstruct : AutomationConstruct
    {
        #region Properties

        /// <summary>
        /// Items is typed by the base class, so trigger items may sit in it as well as in Triggers.
        /// </summary>
        [DataMember] public List<WorkFlowItemConstruct> Items { get; set; } = new();
        [DataMember] public List<WorkFlowTriggerConstruct> Triggers { get; set; } = new();

        #endregion

        public WorkFlowConstruct()
        {
            Type = ConstructType.Workflow;
        }
    }
}
