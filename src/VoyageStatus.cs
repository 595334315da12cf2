/*
 * Snapshot of a voyage: underway flags, average speed, arrival distance, active route, point, leg
 * ends and track, and whether recording is on.
 */
using System;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.VoyageControl
{
  public class VoyageStatus
  {
    public bool IsUnderwayForChart;
    public bool IsUnderwayForVoyage;
    public Speed AverageSpeed;
    public Distance WaypointArrivalDistance;
    public Guid ActiveRoute;
    public Guid ActiveRoutePoint;
    public GlobePoint LegW1;
    public GlobePoint LegW2;
    public Guid ActiveTrack;
    public bool IsTrackRecordingEnabled;
  }
}
