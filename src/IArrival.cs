/*
 * Decides whether the vessel at pos has arrived, given the current and next leg.
 */
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.VoyageControl
{
  public interface IArrival
  {
    bool HasArrived(ILeg current, ILeg next, GlobePoint pos);
  }
}
