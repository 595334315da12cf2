/*
 * Runs a console simulation: it builds three waypoints, a route through them and a voyage with a
 * 0.3 NM arrival range, and subscribes its two handler methods. It then moves the position 0.3 NM
 * at a time toward the voyage's current route point and updates the voyage after each move,
 * stopping once the voyage has no route. Trace output is echoed to the console.
 */
using System;
using System.Diagnostics;
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.EventMediator;
using Torrimex.Navsuite.EventMediatorInterface;
using Torrimex.Navsuite.EventMediatorPublishableEvents;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.Host;
using Torrimex.Navsuite.VoyageControl;
using Torrimex.Navsuite.VoyageControl.ArrivalConditions;

namespace Torrimex.Navsuite.Example
{
  // Plays the Navsuite host: a vessel follows a route through three waypoints to its end
  public class Program
  {
    /// <summary>
    /// Receives the two values of a VoyageStateEventArgs. Reflection passes arguments as they are,
    /// so the details array fills the params parameter directly. Details may be null, and
    /// string.Join throws on a null array, hence the empty fallback.
    /// </summary>
    [EventHandler(typeof(VoyageStateEventArgs))]
    public void OnVoyageState(VoyageState state, params object[] details)
      { Console.WriteLine("Voyage: {0} {1}", state, string.Join(", ", details ?? new object[0])); }

    /// <summary>
    /// The cast to TrackPoint throws InvalidCastException for any other ITrackPoint implementation.
    /// </summary>
    [EventHandler(typeof(RecordedTrackPoint))]
    public void OnRecordedTrackPoint(ITrackPoint point)
      { Console.WriteLine("Track point: {0} {1}", ((TrackPoint)point).Position, ((TrackPoint)point).Cause); }

    public static void Main()
    {
      // Sends all Trace output, including the AlarmManager and ChannelManager lines, to the
      // console.
      Trace.Listeners.Add(new ConsoleTraceListener());
      // The curve argument is ignored; the same calculator comes back every time.
      IGlobeCalc calc = GlobeCalc.Instance(Curve.Ellipsoid);
      NavSpace navSpace = new NavSpace();
      navSpace.WayPoints.Add(new WayPoint("Fairway buoy", new GlobePoint(50.79, -1.10)));
      navSpace.WayPoints.Add(new WayPoint("Spit Sand", new GlobePoint(50.77, -1.09)));
      navSpace.WayPoints.Add(new WayPoint("Nab Tower", new GlobePoint(50.67, -0.95)));
      // Route points keep the waypoint list order: Fairway buoy, Spit Sand, Nab Tower.
      Route route = new Route(navSpace.WayPoints.ConvertAll(w => (IRoutePoint)new RoutePoint(w)).ToArray());
      navSpace.Routes.Add(route);

      CalculatedChannels channels = new CalculatedChannels();
      Voyage voyage = new Voyage(channels, navSpace);
      // The arrival radius equals one simulated step, 0.3 NM.
      voyage.DefaultArrival = new ArrivalInWaypointRange(Distance.NM(0.3));
      voyage.Track = new Track();
      // An instance is needed because the handlers are instance methods, which Subscribe finds
      // through their [EventHandler] attributes.
      EventMediatorFacade.Subscribe(new Program());

      Speed speed = Speed.Knots(12);
      // The start is about 0.7 NM north-west of the Fairway buoy. 0.01° of latitude is 0.6 NM and
      // 0.01° of longitude here is about 0.38 NM, so two 0.3 NM steps leave roughly 0.1 NM.
      navSpace.Position = new GlobePoint(50.80, -1.11);
      voyage.Follow(route, navSpace.Position, null);
      // The loop ends only when the voyage drops its route; the loop body never sets it directly.
      while (voyage.Route != null)
      {
        // A minute and a half's run toward the waypoint
        Angle course = calc.Course(navSpace.Position, voyage.RoutePoint().Position);
        navSpace.Position = calc.Travel(navSpace.Position, course, Distance.NM(0.3));
        navSpace.GroundVector = new Vector(course, speed);
        voyage.UnderwayRulesForChart.NewSpeed(speed);
        voyage.Update(navSpace.Position, navSpace.GroundVector);
        Console.WriteLine("At {0}: to {1}, from {2}", navSpace.Position, channels.LastWptName, channels.LastPrevWptName);
      }
      voyage.CleanUp();
    }
  }
}
