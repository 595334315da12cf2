/*
 * Event carrying a single cross-track Distance as the one argument its handlers receive.
 */
using Torrimex.Navsuite.EventMediatorInterface;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.EventMediatorPublishableEvents
{
  public class TracksCrossTrackChangedEventArgs : PublishableEvent
  {
    public TracksCrossTrackChangedEventArgs(Distance xtd) : base(xtd) {}
  }
}
