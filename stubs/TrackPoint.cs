// Stand-in for the Navsuite host program's recorded track point.
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Host
{
  public class TrackPoint : ITrackPoint
  {
    public TrackPoint(GlobePoint position, Vector groundVector, TrackPointCause cause)
      { Position = position; GroundVector = groundVector; Cause = cause; }
    public GlobePoint Position { get; }
    public Vector GroundVector { get; }
    public TrackPointCause Cause { get; }
  }
}
