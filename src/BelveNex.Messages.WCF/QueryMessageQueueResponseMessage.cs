/*
 * A response message that returns queued notifications grouped by kind, with one list for each
 * message type. Each list starts empty, so a list the sender never filled is sent empty, not null.
 * DataContractSerializer runs no initializers, so a list that is missing from the payload comes
 * back null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelveNex.Messages.WCF
{
    [DataContract]
    public class QueryMessageQueueResponseMessage : ResponseMessageBase
    {
        #region Properties

        [DataMember] public List<NotifyOfMetricsReportedRequestMessage> NotifyOfMetricsReportedMessages { get; set; } = new();
        [DataMember] public List<NotifyOfExecutionEventLoggedRequestMessage> NotifyOfExecutionEventLoggedMessages { get; set; } = new();
        [DataMember] public List<NotifyOfGeneralEventLoggedRequestMessage> NotifyOfGeneralEventLoggedMessages { get; set; } = new();
        [DataMember] public List<NotifyOfVariablesChangedRequestMessage> NotifyOfVariablesChangedMessages { get; set; } = new();
        [DataMember] public List<NotifyOfAgentEventRequestMessage> NotifyOfAgentEventMessages { get; set; } = new();
        [DataMember] public List<NotifyOfLicenseChangedRequestMessage> NotifyOfLicenseChangedMessages { get; set; } = new();

        #endregion
    }
}
