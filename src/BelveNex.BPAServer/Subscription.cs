/*
 * Pairs one connection ID with separate subscription levels for general, audit and execution
 * events; ConnectionID starts empty, not null.
 */
using BelveNex.Constructs.v11;
using System;

namespace BelveNex.BPAServer
{
  public class Subscription
  {
    #region Members

    public string ConnectionID = String.Empty;
    public EventSubscriptionTypes GeneralEventSubscriptionType;
    public EventSubscriptionTypes AuditEventSubscriptionType;
    public EventSubscriptionTypes ExecutionEventSubscriptionType;

    #endregion
  }
}
