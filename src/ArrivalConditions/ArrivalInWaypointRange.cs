/*
 * Signals arrival once the ellipsoidal distance from the position to the current leg's end
 * waypoint W2 is within the set range.
 */
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.VoyageControl.ArrivalConditions
{
  public class ArrivalInWaypointRange : IArrival
  {
    private Distance _Range;

    public ArrivalInWaypointRange(Distance range)
      { _Range = range; }
    public bool HasArrived(ILeg current, ILeg next, GlobePoint pos)
    {
      IGlobeCalc gc = GlobeCalc.Instance(Curve.Ellipsoid);
      Distance dist = gc.Length(pos, current.W2.Position);
      return dist.InNM <= _Range.InNM;
    }

  }
}
