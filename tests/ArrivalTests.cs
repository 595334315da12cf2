/*
 * Checks each arrival condition on a one-degree leg east along the equator, each with a 1 NM
 * limit. Three vessel positions tell the conditions apart: near the waypoint both range and
 * along-track hold, abeam but far off the track only along-track holds, and short of it neither
 * does. And needs both of its conditions, Or needs either.
 */
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.VoyageControl;
using Torrimex.Navsuite.VoyageControl.ArrivalConditions;
using Xunit;

namespace Torrimex.Navsuite.Tests
{
  public class ArrivalTests
  {
    static Leg Current = new Leg(new GlobePoint(0, 0), new GlobePoint(0, 1));
    // 0.6 NM short of the waypoint but 12 NM off the track
    static GlobePoint AbeamOffTrack = new GlobePoint(0.2, 0.99);
    /// <summary>
    /// About 0.3 NM short and on the track, so within 1 NM by either measure.
    /// </summary>
    static GlobePoint NearWaypoint = new GlobePoint(0, 0.995);
    /// <summary>
    /// 0.1 degree, about 6 NM, short of the waypoint: outside both limits.
    /// </summary>
    static GlobePoint Short = new GlobePoint(0, 0.9);
    static IArrival InRange = new ArrivalInWaypointRange(Distance.NM(1));
    static IArrival ByAtd = new ArrivalByRemainingATD(Distance.NM(1));

    [Fact]
    public void InWaypointRange()
    {
      Assert.True(InRange.HasArrived(Current, null, NearWaypoint));
      Assert.False(InRange.HasArrived(Current, null, AbeamOffTrack));
    }

    [Fact]
    public void ByRemainingAlongTrackDistance()
    {
      Assert.True(ByAtd.HasArrived(Current, null, AbeamOffTrack));
      Assert.False(ByAtd.HasArrived(Current, null, Short));
    }

    [Fact]
    public void ManualNeverArrives()
      { Assert.False(new ArriveManual().HasArrived(Current, null, Current.W2.Position)); }

    [Fact]
    public void GroupsCombineTheirConditions()
    {
      Assert.True(ArrivalGroup.And(InRange, ByAtd).HasArrived(Current, null, NearWaypoint));
      Assert.False(ArrivalGroup.And(InRange, ByAtd).HasArrived(Current, null, AbeamOffTrack));
      Assert.True(ArrivalGroup.Or(InRange, ByAtd).HasArrived(Current, null, AbeamOffTrack));
      Assert.False(ArrivalGroup.Or(InRange, ByAtd).HasArrived(Current, null, Short));
    }
  }
}
