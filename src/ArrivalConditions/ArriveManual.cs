/*
 * Always returns false, so this condition never signals arrival by itself.
 */
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.VoyageControl.ArrivalConditions
{
  public class ArriveManual : IArrival
  {
    public bool HasArrived(ILeg current, ILeg next, GlobePoint pos)
    {
      return false;
    }
  }
}
