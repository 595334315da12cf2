/*
 * Event whose only value, a track point, is the single argument its handlers receive.
 */
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.EventMediatorInterface;

namespace Torrimex.Navsuite.EventMediatorPublishableEvents
{
  public class RecordedTrackPoint : PublishableEvent
  {
    public RecordedTrackPoint(ITrackPoint point) : base(point) {}
  }
}
