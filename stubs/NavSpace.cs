// Stand-in for the Navsuite host program's nav space: it plays the route library, the user object
// manager, the vessel, the track filter factory and the track factory.
using System;
using System.Collections.Generic;
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Host
{
  public class NavSpace : INavSpace, IRouteLib, IUserObjectManager, IVessel, ITrackFilterFactory, ITrackFactory
  {
    public List<IRoute> Routes = new List<IRoute>();
    public List<WayPoint> WayPoints = new List<WayPoint>();
    public bool NavigationChannelsCleared;

    public IRouteLib RouteLib { get { return this; } }
    public IUserObjectManager UserObjectManager { get { return this; } }
    public IVessel Vessel { get { return this; } }
    public ITrackFilterFactory TrackFilterFactory { get { return this; } }
    public ITrackFactory TrackFactory { get { return this; } }
    public GlobePoint Position { get; set; }
    public Vector GroundVector { get; set; }

    public void ClearNavigationChannels()
      { NavigationChannelsCleared = true; }
    public void Delete(Guid id, bool cloud)
      { Routes.RemoveAll(r => r.ID == id); }
    public object Find(GlobePoint position)
      { return WayPoints.Find(w => w.Position.ExactlyEquals(position)); }
    public object Find(Guid id)
      { return WayPoints.Find(w => w.ID == id); }
    public ITrackFilter CreateTrackFilter(string name, Distance distance)
      { return new TrackFilter(name, distance); }
  }
}
