/*
 * Event whose handlers receive an id string and an underway flag, in that order.
 */
using Torrimex.Navsuite.EventMediatorInterface;

namespace Torrimex.Navsuite.EventMediatorPublishableEvents
{
  public class UnderwayEventArgs : PublishableEvent
  {
    public UnderwayEventArgs(string id, bool isUnderway) : base(id, isUnderway) {}
  }
}
