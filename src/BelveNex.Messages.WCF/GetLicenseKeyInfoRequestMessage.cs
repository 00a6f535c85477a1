/*
 * Request with no fields of its own; only MessageBase's MessageID and ConnectionID travel with it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public class GetLicenseKeyInfoRequestMessage : MessageBase
    {
    }
}
