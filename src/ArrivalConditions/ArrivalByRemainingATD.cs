/*
 * Signals arrival once the distance left on the current leg (its length minus the position's
 * along-track distance) falls to the set threshold.
 */
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.VoyageControl.ArrivalConditions
{
  public class ArrivalByRemainingATD : IArrival
  {
    private Distance _RemainingATD;

    public ArrivalByRemainingATD(Distance remainingATD)
      { _RemainingATD = remainingATD; }
    public bool HasArrived(ILeg current, ILeg next, GlobePoint pos)
    {
      Distance atd = current.AlongTrackDistance(pos);
      return current.Distance.InNM - atd.InNM <= _RemainingATD.InNM;
    }

  }
}
