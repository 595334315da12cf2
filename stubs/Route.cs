// Stand-in for the Navsuite host program's route: its route points in order.
using System;
using System.Collections.Generic;
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Host
{
  public class Route : IRoute
  {
    public List<IRoutePoint> Points;

    public Route(params IRoutePoint[] points)
      { Points = new List<IRoutePoint>(points); }
    public Guid ID { get; } = Guid.NewGuid();
    public bool MOB { get; set; }
    public bool IsTemporary { get; set; }
    public bool KeepNavigating { get; set; }
    public int StoppedAt { get; set; }
    public int Count { get { return Points.Count; } }

    public IRoutePoint Point(int index)
      { return Points[index]; }
    public IRoutePoint Point(GlobePoint position)
      { return Points.Find(p => p.Position.ExactlyEquals(position)); }
    public int Index(IRoutePoint point)
      { return Points.IndexOf(point); }
    public void Reverse()
      { Points.Reverse(); }

    // From the position to point index, then along the route to its last point
    public Distance PartialDistance(GlobePoint position, int index)
    {
      IGlobeCalc calc = GlobeCalc.Instance(Curve.Ellipsoid);
      double nm = calc.Length(position, Points[index].Position).InNM;
      for (int i = index; i < Points.Count - 1; i++)
        nm += calc.Length(Points[i].Position, Points[i + 1].Position).InNM;
      return Distance.NM(nm);
    }
  }
}
