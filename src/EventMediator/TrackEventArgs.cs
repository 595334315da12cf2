/*
 * Event whose handlers receive the track event type, the track's Guid and the details array as one
 * object[] argument.
 */
using System;
using Torrimex.Navsuite.EventMediatorInterface;

namespace Torrimex.Navsuite.EventMediatorPublishableEvents
{
  public class TrackEventArgs : PublishableEvent
  {
    public TrackEventArgs(TrackEventType type, Guid track, params object[] details) : base(type, track, details) {}
  }
}
