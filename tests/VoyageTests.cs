/*
 * Checks Voyage joined to a test nav space and channels: following a route, arrival and leg
 * switching on position updates, end-of-route handling, manual leg changes, reversal, aborting,
 * arrival conditions, steering, status, track recording and the events it reacts to. Each test
 * gets a fresh nav space, channels, track and voyage with a 1 NM waypoint range as the default
 * arrival, and subscribes itself so published voyage states, track points and track events land in
 * _States and _Published. Results are read back from the channels, the route, those events and the
 * text written to Trace. Dispose cleans up the voyage, drops the subscription and listener, and
 * restores the global end-of-route setting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.EventMediator;
using Torrimex.Navsuite.EventMediatorInterface;
using Torrimex.Navsuite.EventMediatorPublishableEvents;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.Host;
using Torrimex.Navsuite.SetupProperties;
using Torrimex.Navsuite.VoyageControl;
using Torrimex.Navsuite.VoyageControl.ArrivalConditions;
using Xunit;

namespace Torrimex.Navsuite.Tests
{
  // Voyage joined to the host stand-in as the example joins it: a route along the equator through
  // Alpha (0,1), Bravo (0,2) and Charlie (0,3), the vessel at (0,0)
  public class VoyageTests : IDisposable
  {
    /// <summary>
    /// Ellipsoid calculator used to work out expected courses and lengths apart from Voyage.
    /// </summary>
    static IGlobeCalc Calc = GlobeCalc.Instance(Curve.Ellipsoid);
    NavSpace _NavSpace = new NavSpace();
    CalculatedChannels _Channels = new CalculatedChannels();
    Track _Track = new Track();
    Route _Route;
    Voyage _Voyage;
    GlobePoint _Origin = new GlobePoint(0, 0);
    /// <summary>
    /// Each published voyage state with its detail values, in order of arrival.
    /// </summary>
    List<Tuple<VoyageState, object[]>> _States = new List<Tuple<VoyageState, object[]>>();
    List<object[]> _Published = new List<object[]>();
    /// <summary>
    /// Captures Trace output; Traced flushes the listener before reading it.
    /// </summary>
    StringWriter _Trace = new StringWriter();
    TraceListener _Listener;

    public VoyageTests()
    {
      // Each waypoint takes the count before it plus one as longitude, giving (0,1), (0,2) and
      // (0,3).
      foreach (string name in new[] { "Alpha", "Bravo", "Charlie" })
        _NavSpace.WayPoints.Add(new WayPoint(name, new GlobePoint(0, _NavSpace.WayPoints.Count + 1)));
      // Route points are built from the waypoints, so each carries its waypoint's ID.
      _Route = new Route(_NavSpace.WayPoints.ConvertAll(w => (IRoutePoint)new RoutePoint(w)).ToArray());
      _NavSpace.Routes.Add(_Route);
      _NavSpace.Position = _Origin;
      _Listener = new TextWriterTraceListener(_Trace);
      Trace.Listeners.Add(_Listener);
      _Voyage = new Voyage(_Channels, _NavSpace);
      // The track is set so recording and filter changes have a target.
      _Voyage.DefaultArrival = new ArrivalInWaypointRange(Distance.NM(1));
      _Voyage.Track = _Track;
      EventMediatorFacade.Subscribe(this);
    }

    public void Dispose()
    {
      _Voyage.CleanUp();
      EventMediatorFacade.Unsubscribe(this);
      Trace.Listeners.Remove(_Listener);
      // GlobalProperties is shared; one theory sets ReleaseNavigation, so StopNavigation is put
      // back here.
      GlobalProperties.Instance.NavigationAtEndOfRoute = AtEndOfRoute.StopNavigation;
    }

    [EventHandler(typeof(VoyageStateEventArgs))]
    public void OnVoyageState(VoyageState state, params object[] details)
      { _States.Add(Tuple.Create(state, details)); }
    [EventHandler(typeof(RecordedTrackPoint))]
    public void OnRecordedTrackPoint(ITrackPoint point)
      { _Published.Add(new object[] { point }); }
    [EventHandler(typeof(TrackEventArgs))]
    public void OnTrackEvent(TrackEventType type, Guid track, params object[] details)
      { _Published.Add(new object[] { type, track }); }

    /// <summary>
    /// Detail values of the last event with that state; throws NullReferenceException if none was
    /// published.
    /// </summary>
    object[] Published(VoyageState state)
      { return _States.FindLast(s => s.Item1 == state).Item2; }
    IRoutePoint Point(int index)
      { return _Route.Point(index); }
    void MoveTo(double lat, double lon)
    {
      _NavSpace.Position = new GlobePoint(lat, lon);
      _NavSpace.GroundVector = new Vector(Angle.Deg(90), Speed.Knots(10));
      _Voyage.Update(_NavSpace.Position, _NavSpace.GroundVector);
    }
    string Traced()
      { _Listener.Flush(); return _Trace.ToString(); }

    [Fact]
    public void FollowSetsTheFirstLegAndItsChannels()
    {
      // Follow with a null point starts at the route's first point.
      _Voyage.Follow(_Route, _Origin, null);
      Assert.Equal(new object[] { _Route.ID }, Published(VoyageState.NewRoute));
      // LegChanged carries origin, waypoint position, route ID and route point ID, in that order.
      Assert.Equal(new object[] { _Origin, Point(0).Position, _Route.ID, Point(0).ID }, Published(VoyageState.LegChanged));
      Assert.Same(Point(0).Position, _Channels.LastWptPosition);
      // From (0,0) to Alpha at (0,1) is due east, 90 degrees, and back 270.
      Assert.Equal(90, _Channels.LastOrigToWptBearing.InDeg, 6);
      Assert.Equal(270, _Channels.LastWptToOrigBearing.InDeg, 6);
      // Alpha at index 0 shows as w1; the origin, which is not on the route, as bare w0.
      Assert.Equal("w1: Alpha", _Channels.LastWptName);
      Assert.Equal("w0", _Channels.LastPrevWptName);
    }

    [Fact]
    public void ArrivalAdvancesToTheNextLegAndIsResetAfterItsTime()
    {
      _Voyage.Follow(_Route, _Origin, null);
      // At 0.9 the vessel is about 6 NM short, outside the 1 NM range; at 0.99, about 0.6 NM
      // short, it arrives.
      MoveTo(0, 0.9);
      Assert.False(_Channels.LastArrived);
      MoveTo(0, 0.99);
      Assert.True(_Channels.LastArrived);
      // Arrival raises both arrived and passed, switches the leg to run from Alpha to Bravo,
      // traces the switch and reports the route not at its end.
      Assert.True(_Channels.LastPassed);
      Assert.Same(Point(0), _Voyage.OriginPoint());
      Assert.Same(Point(1), _Voyage.RoutePoint());
      Assert.Contains("Vessel.SwitchingToNextLeg next leg", Traced());
      Assert.Equal(new object[] { false }, Published(VoyageState.RouteNavigationAtEnd));
      // Both flags are cleared later, not within the update, so the test waits for them.
      Wait.For(() => !_Channels.LastArrived && !_Channels.LastPassed);
      Assert.False(_Channels.LastArrived || _Channels.LastPassed);
    }

    [Fact]
    public void MobRouteAdvancesWithoutArrivalReport()
    {
      // On a MOB route the leg still advances on arrival, but arrived and passed stay off.
      _Route.MOB = true;
      _Voyage.Follow(_Route, _Origin, null);
      MoveTo(0, 0.99);
      Assert.Same(Point(1), _Voyage.RoutePoint());
      Assert.False(_Channels.LastArrived || _Channels.LastPassed);
    }

    [Fact]
    public void EndOfRouteStopsNavigation()
    {
      // Following straight to Charlie, the last point, so arriving there ends the route.
      _Voyage.Follow(_Route, _Origin, Point(2));
      MoveTo(0, 2.99);
      // With StopNavigation, the end traces RouteEnd, publishes Ended, drops the route, marks it
      // stopped at -1 and clears the channels.
      Assert.Contains("Waypoint.RouteEnd", Traced());
      Assert.Equal(new object[] { _Route.ID }, Published(VoyageState.Ended));
      Assert.Null(_Voyage.Route);
      Assert.Equal(-1, _Route.StoppedAt);
      Assert.True(_NavSpace.NavigationChannelsCleared);
      // Data sources are unregistered only after the update has returned.
      Assert.DoesNotContain("unregistered", Traced());
      Wait.For(() => Traced().Contains("unregistered"));
      Assert.Contains("data sources unregistered", Traced());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void EndOfRouteReleasedKeepsNavigatingFromTheVessel(bool routeKeepsNavigating)
    {
      // Either the route's own KeepNavigating or the global ReleaseNavigation setting keeps
      // navigation going past the last point.
      if (routeKeepsNavigating)
        _Route.KeepNavigating = true;
      else
        GlobalProperties.Instance.NavigationAtEndOfRoute = AtEndOfRoute.ReleaseNavigation;
      _Voyage.Follow(_Route, _Origin, Point(2));
      MoveTo(0, 2.99);
      // At the end the route stays active, RouteNavigationAtEnd reports true, Beyond is published
      // and both bearings are cleared to null.
      Assert.Equal(new object[] { true }, Published(VoyageState.RouteNavigationAtEnd));
      Assert.NotNull(Published(VoyageState.RouteNavigationBeyond));
      Assert.Null(_Channels.LastOrigToWptBearing);
      Assert.Null(_Channels.LastWptToOrigBearing);
      Assert.Same(_Route, _Voyage.Route);
      // Past the end, each update moves the origin to the vessel's own position.
      MoveTo(0, 3.5);
      Assert.Same(_NavSpace.Position, _Voyage.OriginPoint());
    }

    [Fact]
    public void LegsChangeByHandWithinTheRoute()
    {
      _Voyage.Follow(_Route, _Origin, null);
      // From the first leg there is no previous point, so FollowPrevious returns false.
      Assert.False(_Voyage.FollowPrevious(_Origin));
      // With a null origin FollowNext starts the new leg from the point just left, Alpha; from
      // Charlie it returns false as no point follows.
      Assert.True(_Voyage.FollowNext(null));
      Assert.Same(Point(0), _Voyage.OriginPoint());
      Assert.Same(Point(1), _Voyage.RoutePoint());
      Assert.True(_Voyage.FollowNext(_Origin));
      Assert.False(_Voyage.FollowNext(_Origin));
      Assert.True(_Voyage.FollowPrevious(_Origin));
      Assert.Same(Point(1), _Voyage.RoutePoint());
      // Follow and SetLeg jump straight to any route point; GoFrom makes a route point the origin.
      _Voyage.Follow(_Origin, Point(2));
      Assert.Same(Point(2), _Voyage.RoutePoint());
      _Voyage.SetLeg(_Origin, Point(0));
      Assert.Same(Point(0), _Voyage.RoutePoint());
      _Voyage.GoFrom(Point(1));
      Assert.Same(Point(1), _Voyage.OriginPoint());
      // A point not in the active route is refused by both Follow and SetLeg.
      IRoutePoint stranger = new RoutePoint(new GlobePoint(1, 1), Guid.Empty);
      Assert.Throws<ArgumentException>(() => _Voyage.Follow(_Origin, stranger));
      Assert.Throws<ArgumentException>(() => _Voyage.SetLeg(_Origin, stranger));
      // An origin on the waypoint itself is replaced by the vessel's position
      _NavSpace.Position = new GlobePoint(0.1, 1.5);
      _Voyage.Follow(Point(1), Point(1));
      Assert.Same(_NavSpace.Position, _Voyage.OriginPoint());
    }

    [Fact]
    public void ReverseMirrorsTheIndexAndStartsFromTheVessel()
    {
      _Voyage.Follow(_Route, _Origin, null);
      _NavSpace.Position = new GlobePoint(0, 0.5);
      // Target Alpha at index 0 of 3 becomes index 3 - 1 - 0 = 2 after the list reverses, so the
      // same point stays the target and the new leg starts from the vessel at (0,0.5).
      _Voyage.Reverse();
      Assert.Same(_NavSpace.Position, _Voyage.OriginPoint());
      Assert.Same(_Route.Points[2], _Voyage.RoutePoint());
      Assert.Equal(new object[] { _Route.ID, 2 }, Published(VoyageState.RouteReversed));
    }

    [Fact]
    public void AbortStopsAndDeletesATemporaryRoute()
    {
      _Route.IsTemporary = true;
      _Voyage.Follow(_Route, _Origin, Point(1));
      // Aborting publishes Stopped with route and point IDs, records stopped index 1, deletes the
      // temporary route from the library and clears the active route.
      _Voyage.Abort();
      Assert.Equal(new object[] { _Route.ID, Point(1).ID }, Published(VoyageState.Stopped));
      Assert.Equal(1, _Route.StoppedAt);
      Assert.Empty(_NavSpace.Routes);
      Assert.Null(_Voyage.Route);
    }

    [Fact]
    public void WptArrivalDistRecreatesTheArrivalsAndResetArrivalRestoresTheDefault()
    {
      _Voyage.DefaultArrival = new ArrivalByRemainingATD(Distance.NM(0.1));
      _Voyage.Follow(_Route, _Origin, null);
      // Setting WptArrivalDist rebuilds the conditions with the new distance but keeps their kind,
      // here along-track.
      _Voyage.WptArrivalDist = Distance.NM(5);
      Assert.IsType<ArrivalByRemainingATD>(_Voyage.EndArrival);
      // At 0.93 the vessel is about 4.2 NM short of Alpha along the track and 6 NM off it: within
      // the 5 NM limit, so it arrives although far off the track.
      MoveTo(0.1, 0.93);
      Assert.Same(Point(1), _Voyage.RoutePoint());

      _Voyage.EndArrival = new ArriveManual();
      _States.Clear();
      // ResetArrival puts back DefaultArrival and publishes a fresh RouteNavigationAtEnd with
      // false.
      _Voyage.ResetArrival();
      Assert.Same(_Voyage.DefaultArrival, _Voyage.EndArrival);
      Assert.Equal(new object[] { false }, Published(VoyageState.RouteNavigationAtEnd));
    }

    [Fact]
    public void DirectionToSteerAimsBackToTheTrack()
    {
      Angle dts;
      GlobePoint vessel = new GlobePoint(-0.1, 0.5);
      // With no route followed there is nothing to steer by, so the call returns false.
      Assert.False(_Voyage.DirectionToSteer(Calc, vessel, Angle.Deg(90), out dts));
      _Voyage.Follow(_Route, _Origin, null);
      // The vessel is 0.1 degree, about 6 NM, south of the leg and heading east.
      Assert.True(_Voyage.DirectionToSteer(Calc, vessel, Angle.Deg(90), out dts));
      // Starboard of the track: toward the middle of what is left of it
      Angle expected = Calc.Course(vessel, new GlobePoint(0, 0.75));
      Assert.InRange(Angle.Diff(expected, dts).InDeg, 0, 0.5);
      // A heading of 270, against the leg's direction, gives false.
      Assert.False(_Voyage.DirectionToSteer(Calc, vessel, Angle.Deg(270), out dts));
      // Measured from the current waypoint Alpha to the last point Charlie, about 120.2 NM, not
      // from the vessel.
      Assert.Equal(Calc.Length(Point(0).Position, Point(2).Position).InNM,
                   _Voyage.DistanceCurrentToDestWpt().InNM, 6);
    }

    [Fact]
    public void StatusDescribesTheVoyage()
    {
      _Voyage.WptArrivalDist = Distance.NM(1);
      _Voyage.Follow(_Route, _Origin, Point(1));
      // Status gives IDs, the leg ends and arrival distance as the very objects set, and the track
      // with its recording flag.
      VoyageStatus s = _Voyage.GetStatus();
      Assert.Equal(_Route.ID, s.ActiveRoute);
      Assert.Equal(Point(1).ID, s.ActiveRoutePoint);
      Assert.Same(_Origin, s.LegW1);
      Assert.Same(Point(1).Position, s.LegW2);
      Assert.Equal(_Track.ID, s.ActiveTrack);
      // Recording is on without ever being switched on.
      Assert.True(s.IsTrackRecordingEnabled);
      Assert.Same(_Voyage.WptArrivalDist, s.WaypointArrivalDistance);
    }

    [Fact]
    public void UpdateRecordsTheTrackWhileRecordingIsEnabled()
    {
      // Each switch publishes DisabledChanged or EnabledChanged with the track ID; Update submits
      // a point with cause Default only while recording is on, and publishes it.
      _Voyage.TrackRecordingEnabled = false;
      MoveTo(0, 0.1);
      Assert.Empty(_Track.Points);
      _Voyage.TrackRecordingEnabled = true;
      MoveTo(0, 0.2);
      TrackPoint p = Assert.Single(_Track.Points);
      Assert.Same(_NavSpace.Position, p.Position);
      Assert.Same(_NavSpace.GroundVector, p.GroundVector);
      Assert.Equal(TrackPointCause.Default, p.Cause);
      Assert.Equal(new[] { new object[] { TrackEventType.DisabledChanged, _Track.ID },
                           new object[] { TrackEventType.EnabledChanged, _Track.ID }, new object[] { p } }, _Published);
      _Voyage.Track = null;
      // With no track, disabling still publishes, with an empty ID.
      _Voyage.TrackRecordingEnabled = false;
      Assert.Equal(new object[] { TrackEventType.DisabledChanged, Guid.Empty }, _Published[3]);
    }

    [Fact]
    public void ChartUnderwayEventsRecordStartAndStop()
    {
      // Only CHART events reach the track: on records a Started point, off a Stopped one, while
      // the VOYAGE event adds none.
      EventMediatorFacade.Publish(new UnderwayEventArgs("CHART", true));
      EventMediatorFacade.Publish(new UnderwayEventArgs("VOYAGE", true));
      EventMediatorFacade.Publish(new UnderwayEventArgs("CHART", false));
      Assert.Equal(new[] { TrackPointCause.Started, TrackPointCause.Stopped }, _Track.Points.ConvertAll(p => p.Cause));
    }

    [Fact]
    public void CrossTrackChangeGivesTheTrackAnXtdFilter()
    {
      // A cross-track change sets the track's filter to an XTD filter of that distance, with the
      // nav space as its factory.
      EventMediatorFacade.Publish(new TracksCrossTrackChangedEventArgs(Distance.NM(0.2)));
      TrackFilter filter = Assert.IsType<TrackFilter>(_Track.Filter);
      Assert.Equal("XTD", filter.Name);
      Assert.Equal(0.2, filter.Distance.InNM);
      Assert.Same(_NavSpace, filter.Factory);
    }

    [Fact]
    public void RouteUpdateReindexesTheWaypointNames()
    {
      _Voyage.Follow(_Route, _Origin, null);
      // Inserting a point ahead of Alpha moves it to index 1; an update for another route ID
      // changes nothing, one for the active route renames it w2.
      _Route.Points.Insert(0, new RoutePoint(new GlobePoint(0, 0.5), Guid.Empty));
      EventMediatorFacade.Publish(new RouteEventArgs(RouteEventType.Updated, Guid.NewGuid()));
      Assert.Equal("w1: Alpha", _Channels.LastWptName);
      EventMediatorFacade.Publish(new RouteEventArgs(RouteEventType.Updated, _Route.ID));
      Assert.Equal("w2: Alpha", _Channels.LastWptName);
      Assert.Equal("w0", _Channels.LastPrevWptName);
    }

    [Fact]
    public void WaypointIsFoundByIdOrForATemporaryRouteByPosition()
    {
      // A route point with an empty waypoint ID finds no waypoint, so its name shows as bare w1;
      // once the route is temporary, the lookup falls back to position.
      IRoutePoint unnamed = new RoutePoint(Point(0).Position, Guid.Empty);
      Route other = new Route(unnamed);
      _Voyage.Follow(other, _Origin, null);
      Assert.Null(_Voyage.Waypoint(unnamed));
      Assert.Equal("w1", _Channels.LastWptName);
      // Any point of the hosted route still finds its waypoint by ID.
      Assert.Same(_NavSpace.WayPoints[1], _Voyage.Waypoint(Point(1)));
      other.IsTemporary = true;
      Assert.Same(_NavSpace.WayPoints[0], _Voyage.Waypoint(unnamed));
    }

    [Fact]
    public void CleanUpStopsTheEvents()
    {
      // After CleanUp this voyage's track gets no filter from the later event, while the live
      // voyage's track does.
      Voyage cleaned = new Voyage(_Channels, _NavSpace);
      Track track = new Track();
      cleaned.Track = track;
      cleaned.CleanUp();
      EventMediatorFacade.Publish(new TracksCrossTrackChangedEventArgs(Distance.NM(0.2)));
      Assert.Null(track.Filter);
      Assert.NotNull(_Track.Filter);
    }
  }
}
