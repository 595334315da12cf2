// Stand-in for the Navsuite host program's track: it records every submitted point.
using System;
using System.Collections.Generic;
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Host
{
  public class Track : ITrack
  {
    public List<TrackPoint> Points = new List<TrackPoint>();

    public Guid ID { get; } = Guid.NewGuid();
    public ITrackFilter Filter { get; set; }
    public ITrackPoint Submit(GlobePoint position, Vector groundVector, TrackPointCause cause)
    {
      TrackPoint point = new TrackPoint(position, groundVector, cause);
      Points.Add(point);
      return point;
    }
  }
}
