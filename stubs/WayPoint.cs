// Stand-in for the Navsuite host program's waypoint: a named user object at a position.
using System;
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Host
{
  public class WayPoint : IWayPoint, IPosition
  {
    public WayPoint(string name, GlobePoint position)
      { Name = name; Position = position; }
    public Guid ID { get; } = Guid.NewGuid();
    public string Name { get; }
    public GlobePoint Position { get; }
  }
}
