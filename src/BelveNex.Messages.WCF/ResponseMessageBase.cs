/*
 * The shared reply fields: the ID of the message answered, a success flag and an error text. Both
 * strings start empty and the flag starts false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public class ResponseMessageBase : MessageBase
    {
        #region Properties

        [DataMember] public string ResponseToMessageID { get; set; } = string.Empty;
        [DataMember] public bool ResponseResult { get; set; }
        [DataMember] public string ResponseErrorText { get; set; } = string.Empty;

        #endregion
    }
}
