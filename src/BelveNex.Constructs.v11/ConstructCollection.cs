/*
 * A plain list of AutomationConstruct with no added members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    public class ConstructCollection : List<AutomationConstruct>
    {
    }
}
