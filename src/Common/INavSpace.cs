/*
 * One object that hands out the route library, user objects, vessel, track factories, and clears
 * navigation channels.
 */
namespace Torrimex.Navsuite.Common
{
  public interface INavSpace
  {
    IRouteLib RouteLib { get; }
    IUserObjectManager UserObjectManager { get; }
    IVessel Vessel { get; }
    ITrackFilterFactory TrackFilterFactory { get; }
    ITrackFactory TrackFactory { get; }
    void ClearNavigationChannels();
  }
}
