using System;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Common
{
  public interface ITrack
  {
    Guid ID { get; }
    /// <summary>
    /// Voyage replaces the filter when the cross-track setting changes.
    /// </summary>
    ITrackFilter Filter { get; set; }
    // null when the point is not recorded
    ITrackPoint Submit(GlobePoint position, Vector groundVector, TrackPointCause cause);
  }
}
