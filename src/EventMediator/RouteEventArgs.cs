/*
 * Event whose handlers receive the route event type, the route's Guid and the details array as one
 * object[] argument.
 */
using System;
using Torrimex.Navsuite.EventMediatorInterface;

namespace Torrimex.Navsuite.EventMediatorPublishableEvents
{
  public class RouteEventArgs : PublishableEvent
  {
    public RouteEventArgs(RouteEventType type, Guid route, params object[] details) : base(type, route, details) {}
  }
}
