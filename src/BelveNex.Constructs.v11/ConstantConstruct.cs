/*
 * One name-value pair, both empty strings rather than null when new.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class ConstantConstruct
    {
        #region Properties

        [DataMember] public string Name { get; set; } = string.Empty;
        [DataMember] public string Value { get; set; } = string.Empty;

        #endregion
    }
}
