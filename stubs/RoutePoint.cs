// Stand-in for the Navsuite host program's route point: a position, with the ID of its waypoint if any.
using System;
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Host
{
  public class RoutePoint : IRoutePoint
  {
    public RoutePoint(GlobePoint position, Guid wayPointID)
      { Position = position; WayPointID = wayPointID; }
    public RoutePoint(WayPoint wayPoint) : this(wayPoint.Position, wayPoint.ID) {}
    public Guid ID { get; } = Guid.NewGuid();
    public Guid WayPointID { get; }
    public GlobePoint Position { get; }
  }
}
