/*
 * Tracks the active route and its current leg, which runs from an origin position to the route
 * point at _Index. Each position Update checks whether the active arrival condition is met, then
 * either advances to the next leg, keeps navigating beyond the final point, or ends the voyage.
 * Each change is published as a voyage state event and written to the calculated channels.
 * Follow(route, ...) must run first, because SetLeg, Follow(origin, point), FollowNext and
 * PublishLegChanged dereference _Route and _Leg. Two one-shot timers clear the arrival flags, and
 * after a route ends they unregister the channel data sources; track points are recorded
 * alongside.
 */
using System;
using System.Timers;


using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.EventMediator;
using Torrimex.Navsuite.EventMediatorInterface;
using Torrimex.Navsuite.EventMediatorPublishableEvents;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.AlarmManagement;
using Torrimex.Navsuite.ChannelManager;

using NsSetupProperties = Torrimex.Navsuite.SetupProperties;

namespace Torrimex.Navsuite.VoyageControl
{
  public class Voyage
  {
    /// <summary>
    /// Judges arrival at every point except the last. SetRoute copies it into _EndArrival, which
    /// judges the final point and is swapped for ArriveManual when navigation continues past the
    /// end.
    /// </summary>
    private IArrival _DefaultArrival;
    private IArrival _EndArrival;
    private Distance _WptArrivalDist;
    private IRoute _Route;
    private ITrack _Track;
    private bool _TrackRecordingEnabled;
    private Leg _Leg;
    /// <summary>
    /// Index within _Route of the leg's destination point (_Leg.W2). SetLeg and each Follow variant
    /// keep it in step with W2.
    /// </summary>
    private Int32 _Index;
    private UnderwayRules _UnderwayRulesForVoyage;
    private UnderwayRules _UnderwayRulesForChart;
    private Speed _AverageSpeed;
    private ICalculatedChannels _CalculatedChannels;
    private INavSpace _NavSpace;
    private System.Timers.Timer _ResetArrivalTimer;
    private System.Timers.Timer _RouteEndTimer;

    /// <summary>
    /// Used only in SetRoute and RouteEndTimerElapsed. The timer handler runs on a pool thread, so
    /// the lock keeps it from seeing _Route while it is being replaced.
    /// </summary>
    private object _Sync = new object();

    public Voyage( ICalculatedChannels calcChannels, INavSpace navSpace )
    {
      _CalculatedChannels = calcChannels;
      _NavSpace = navSpace;

      // Set up default underway rules.
      _UnderwayRulesForVoyage = new UnderwayRules(
          "VOYAGE",
          Duration.Seconds( 30 ), Speed.Knots( 1.0 ),
          Duration.Seconds( 120 ), Speed.Knots( 1.0 ) );
      // Only these CHART rules feed the Underway channel in Update and produce track-point causes
      // in OnUnderwayEvent; the VOYAGE rules are only reported through GetStatus.
      _UnderwayRulesForChart = new UnderwayRules(
          "CHART",
          Duration.Seconds( 3 ), Speed.Knots( 1.0 ),
          Duration.Seconds( 2 ), Speed.Knots( 1.0 ) );

      _ResetArrivalTimer = new System.Timers.Timer( AppSettingsHelper.ArrivalTimerReset );
      _ResetArrivalTimer.Elapsed += ResetArrivalTimerElapsed;
      _RouteEndTimer = new System.Timers.Timer( AppSettingsHelper.ArrivalTimerReset + 1500 ); // Delay a little longer than _ResetArrivalTimer
      _RouteEndTimer.Elapsed += RouteEndTimerElapsed;

      _TrackRecordingEnabled = NsSetupProperties.GlobalProperties.Instance.TracksRecordVesselTracks;

      EventMediatorFacade.Subscribe( this );
    }

    private void ResetArrivalTimerElapsed( object sender, ElapsedEventArgs e )
    {
      // System.Timers.Timer repeats by default, so stopping it here makes each Start produce a
      // single Elapsed. On a MOB route the flags are left as they are, and Update never sets them
      // for MOB routes anyway.
      _ResetArrivalTimer.Stop();
      
      if( _Route == null || !_Route.MOB )
      {
        // Reset the Arrival calculated channels
        _CalculatedChannels.Arrived( false );
        _CalculatedChannels.Passed( false );
      }
    }

    private void RouteEndTimerElapsed( object sender, ElapsedEventArgs e )
    {
      lock ( _Sync )
      {
        _RouteEndTimer.Stop();

        // Unregister the datasource for the Location channels. This is done when a route additional time
        // elapses after it ended - see the Voyage SetRoute method.
        if( _Route == null )
        {
          // If a new route was followed during the delay, _Route is set again and the data sources
          // stay registered.
          ChannelManager.ChannelManager.Instance.UnregisterCalculatedChannelDataSources();
        }
      }
    }

    public void CleanUp()
    {
      // Counterpart to the constructor. It drops the event subscription and releases both timers,
      // after which the timer fields are null.
      EventMediatorFacade.Unsubscribe( this );
      _ResetArrivalTimer.Stop();
      _ResetArrivalTimer.Dispose();
      _ResetArrivalTimer = null;

      _RouteEndTimer.Stop();
      _RouteEndTimer.Dispose();
      _RouteEndTimer = null;
    }

    public IArrival DefaultArrival
    {
      get
      {
        return _DefaultArrival;
      }
      set
      {
        _DefaultArrival = value;
      }
    }

    public IArrival EndArrival
    {
      get
      {
        return _EndArrival;
      }
      set
      {
        _EndArrival = value;
      }
    }

    public Distance WptArrivalDist
    {
      get
      {
        return _WptArrivalDist;
      }
      set
      {
        _WptArrivalDist = value;

        // Recreate this arrival method with different parameters
        if( _DefaultArrival is ArrivalConditions.ArrivalByRemainingATD )
        {
          _DefaultArrival = new ArrivalConditions.ArrivalByRemainingATD( value );
        }
        else if( _DefaultArrival is ArrivalConditions.ArrivalInWaypointRange )
        {
          _DefaultArrival = new ArrivalConditions.ArrivalInWaypointRange( value );
        }

        if( _EndArrival is ArrivalConditions.ArrivalByRemainingATD )
        {
          _EndArrival = new ArrivalConditions.ArrivalByRemainingATD( value );
        }
        else if( _EndArrival is ArrivalConditions.ArrivalInWaypointRange )
        {
          _EndArrival = new ArrivalConditions.ArrivalInWaypointRange( value );
        }
      }
    }

    public UnderwayRules UnderwayRulesForVoyage
    {
      get
      {
        return _UnderwayRulesForVoyage;
      }
      set
      {
        _UnderwayRulesForVoyage = value;
      }
    }

    public UnderwayRules UnderwayRulesForChart
    {
      get
      {
        return _UnderwayRulesForChart;
      }
      set
      {
        _UnderwayRulesForChart = value;
      }
    }

    public Speed AverageSpeed
    {
      get
      {
        return _AverageSpeed;
      }
      set
      {
        _AverageSpeed = value;
      }
    }

    public void Follow( IRoute route, IPosition originPoint, IRoutePoint routePoint )
    {
      // Following the same route towards the same point publishes nothing. Because this check
      // comes before the null test, Follow(null, x, null) with no route and no leg returns
      // silently, since null equals null on both sides.
      if( route == _Route && routePoint == RoutePoint() )
        return;
      if( route == null )
        throw new ArgumentException();

      // Abort publishes Stopped for the previous route and clears it through SetRoute(null) before
      // the new route is installed. As a result, the end-of-route cleanup branch in SetRoute runs
      // for every route replaced here.
      Abort();
      SetRoute( route );

      // Publish a VoyageStateEvent to reflect the new route (may have nothing in it)
      EventMediatorFacade.Publish( new VoyageStateEventArgs( VoyageState.NewRoute, _Route.ID ) );

      // A null route point starts the voyage at the first point, index 0.
      if( routePoint == null )
      {
        routePoint = _Route.Point( 0 );
      }

      SetLeg( originPoint, routePoint );
    }

    public IRoute Route
    {
      get
      {
        return _Route;
      }
    }

    private void SetRoute( IRoute route )
    {
      lock ( _Sync )
      {
        // Both name channels stay empty until PublishLegChanged fills them through
        // UpdateWaypointNameChannels.
        _CalculatedChannels.WptName( null );
        _CalculatedChannels.PrevWptName( null );

        // Cleanup old
        if( _Route != null )
        {
          // Runs only when the route is cleared, not when one route is replaced by another. It
          // resets KeepNavigating, arms the end timer and clears the navigation channels.
          if( route == null )
          {
            _Route.KeepNavigating = false;

            // Delay unregistering the Location channel datasources longer than _ResetArrivalTimer so 
            // the indicator will display 'Passed Waypoint' at the end of a route. See the 
            // RouteEndTimerElapsed method.
            _RouteEndTimer.Start();

            // Remove the navigation channels
            _NavSpace.ClearNavigationChannels();
          }

          // Discard  the previous temporary route
          if( _Route.IsTemporary && _Route != route )
          {
            _NavSpace.RouteLib.Delete( _Route.ID, /*cloud*/false );
          }
        }

        // Apply new
        _Route = route;
        if( _Route != null )
        {
          _CalculatedChannels.Arrived( false );
          _CalculatedChannels.Passed( false );
        }
        // Any ArriveManual installed for navigating beyond the end is discarded here, so the final
        // point is judged by the default condition again.
        _EndArrival = _DefaultArrival;
      }
    }

    /// <summary>
    /// Restoring the default end condition makes NavigatingBeyond false, so the next Update
    /// evaluates arrival at the final point again instead of just moving the origin.
    /// </summary>
    public void ResetArrival()
    {
      // Going to the end of the route.
      _EndArrival = _DefaultArrival;

      // Tell toolbars that 'go to end of route' is active.
      EventMediatorFacade.Publish( new VoyageStateEventArgs( VoyageState.RouteNavigationAtEnd, false ) );
    }

    public ITrack Track
    {
      get
      {
        return _Track;
      }
      set
      {
        _Track = value;
      }
    }

    public bool TrackRecordingEnabled
    {
      get
      {
        return _TrackRecordingEnabled;
      }
      set
      {
        // An event is published only on a real change, and it carries Guid.Empty when no track is
        // set.
        if( _TrackRecordingEnabled == value )
          return;
        _TrackRecordingEnabled = value;

        TrackEventType eventType = _TrackRecordingEnabled ? TrackEventType.EnabledChanged : TrackEventType.DisabledChanged;
        EventMediatorFacade.Publish( new TrackEventArgs( eventType, _Track != null ? _Track.ID : Guid.Empty, null ) );
      }
    }

    public IPosition OriginPoint()
    {
      if( _Leg != null )
      {
        return _Leg.W1;
      }
      else
      {
        return null;
      }
    }

    public IRoutePoint RoutePoint()
    {
      if( _Leg != null )
      {
        // Every assignment to W2 in this class uses a route point, which is what makes this cast
        // hold.
        return (IRoutePoint)_Leg.W2;
      }
      else
      {
        return null;
      }
    }

    public Leg Calc
    {
      get
      {
        return _Leg;
      }
    }

    public void SetLeg( IPosition originPoint, IRoutePoint routePoint )
    {
      // Needs _Route to be set already, and rejects a point that is not in the route.
      int index = _Route.Index( routePoint );
      if( index == -1 )
        throw new ArgumentException();

      _Index = index;
      _Leg = new Leg( originPoint, routePoint );

      PublishLegChanged(); // in voyage SetLeg
    }

    public void Abort()
    {
      if( _Route != null )
      {
        // Records the destination index when the voyage is stopped early, whereas End records -1.
        _Route.StoppedAt = _Index;

        EventMediatorFacade.Publish( new VoyageStateEventArgs( VoyageState.Stopped, _Route.ID, RoutePoint().ID ) );
        SetRoute( null );
      }

      _Leg = null;
    }

    private void End()
    {
      if( _Route != null )
      {
        _Route.StoppedAt = -1;

        EventMediatorFacade.Publish( new VoyageStateEventArgs( VoyageState.Ended, _Route.ID ) );
        SetRoute( null );
      }	  

      _Leg = null;
    }

    public void PublishLegChanged()
    {
      EventMediatorFacade.Publish( new VoyageStateEventArgs( VoyageState.LegChanged, OriginPoint().Position, RoutePoint().Position, _Route.ID, RoutePoint().ID ) );
      
      // check to see if we are heading to a non-existant waypoint (hold position)
      // if so, we want to reset the From & to bearing calc channels to 0 because we don't want them to be used to escape the HOLD condition.
      if( NavigatingBeyond() == false )
      {
        Angle orig2WptBearing = _Leg.BearingTo;
        Angle wpt2OrigBearing = _Leg.BearingFrom;

        // Make sure the bearings are 0 - 360
        orig2WptBearing.To360();
        wpt2OrigBearing.To360();

        _CalculatedChannels.OrigToWptBearing( orig2WptBearing );
        _CalculatedChannels.WptToOrigBearing( wpt2OrigBearing );
      }

      _CalculatedChannels.WptPosition( RoutePoint().Position );
      UpdateWaypointNameChannels();
    }

    public void UpdateWaypointNameChannels()
    {
      if( _Route == null )
        return;

      IRoutePoint routePoint = RoutePoint();
      // Names are 1-based: heading to index 2 gives "w3: Name", and the origin, named with _Index,
      // gives "w2". Without a waypoint the name is just "w3".
      string name = GetWaypointName( routePoint, _Index + 1 ); // ORDINAL 'friendly' index
      _CalculatedChannels.WptName( name );
      name = GetPreviousWaypointName( OriginPoint() );
      _CalculatedChannels.PrevWptName( name );
    }

    private string GetPreviousWaypointName( IPosition op )
    {
      // The origin is matched to a route point by position. When the origin is the vessel position
      // and not a route point, the lookup finds nothing and the name falls back to "w0".
      IRoutePoint routePoint = _Route.Point( op.Position );
      if( routePoint == null ) // common, if the index was -1
      {
        return "w0";
      }
      return GetWaypointName( routePoint, _Index ); // ORDINAL 'friendly' index
    }

    private string GetWaypointName( IRoutePoint rp, Int32 index )
    {
      string name;
      IWayPoint wp = Waypoint( rp );
      if( wp != null )
      {
        name = string.Format( "w{0}: {1}", index, wp.Name );
      }
      else
      {
        name = "w" + index;
      }
      return name;
    }

    public IWayPoint Waypoint( IRoutePoint rp )
    {
      if( rp == null )
        return null;

      // A route point with no linked waypoint ID is looked up by position, but only on temporary
      // routes; otherwise it has no waypoint.
      if( rp.WayPointID == Guid.Empty )
      {
        if( !_Route.IsTemporary )
          return null;
        return _NavSpace.UserObjectManager.Find( rp.Position ) as IWayPoint;
      }
      else
      {
        return _NavSpace.UserObjectManager.Find( rp.WayPointID ) as IWayPoint;
      }
    }

    private bool HasArrived( GlobePoint vesselPos )
    {
      // The last point is judged by _EndArrival with no following leg. Any other point is judged
      // by _DefaultArrival together with the next leg. For example, with 5 points, _Index 4 uses
      // the end condition, while _Index 2 builds a leg from point 2 to point 3.
      if( _Index >= _Route.Count - 1 )
      {
        return _EndArrival.HasArrived( _Leg, null, vesselPos );
      }
      else
      {
        Leg next = new Leg( _Leg.W2, _Route.Point( _Index + 1 ) );
        return _DefaultArrival.HasArrived( _Leg, next, vesselPos );
      }
    }

    public bool NavigatingBeyond()
    {
      // True only after the route end was reached with navigation kept on: ArriveManual is
      // installed and the destination is the last point. In that state Update just moves the
      // origin to the vessel.
      return _Route != null && _EndArrival is ArrivalConditions.ArriveManual && _Index == _Route.Count - 1;
    }

    public void GoFrom( IPosition originPoint )
    {
      _Leg.W1 = originPoint;
      PublishLegChanged(); // in voyage goFrom
    }

    public void Follow( IPosition originPoint, IRoutePoint routePoint )
    {
      int index = _Route.Index( routePoint );
      if( index == -1 )
        throw new ArgumentException();

      _Index = index;
      // Changes the existing leg in place, so a leg must already exist from Follow(route, ...).
      _Leg.W1 = originPoint;
      _Leg.W2 = routePoint;
      CheckOriginPoint();
      PublishLegChanged(); // in voyage follow

      RaiseAlarm( "Vessel.SwitchingToNextLeg", "other leg" );
    }

    public bool FollowPrevious( IPosition originPoint )
    {
      if( _Index <= 0 )
      {
        return false;
      }

      _Leg.W1 = originPoint;
      // The index is decremented before the lookup, so with _Index 3 the new destination is point
      // 2.
      _Leg.W2 = _Route.Point( --_Index );
      CheckOriginPoint();
      PublishLegChanged(); // in voyage followPrev

      RaiseAlarm( "Vessel.SwitchingToNextLeg", "prev leg" );

      return true;
    }

    public bool FollowNext( IPosition originPoint )
    {
      if( _Index >= _Route.Count - 1 )
      {
        return false;
      }

      // With a null origin, the old destination (the point at the not-yet-incremented index)
      // becomes the new origin. Update passes _Leg.W2, which is that same point.
      _Leg.W1 = originPoint != null ? originPoint : _Route.Point( _Index );
      _Leg.W2 = _Route.Point( ++_Index );
      CheckOriginPoint();
      PublishLegChanged(); // in voyage followNext

      RaiseAlarm( "Vessel.SwitchingToNextLeg", "next leg" );

      return true;
    }

    public void Reverse()
    {
      _Route.Reverse();
      if( _Leg != null )
      {
        // Mirrors the index across the route: with 5 points, index 1 becomes 3. W2 itself is
        // unchanged, and the origin moves to the vessel through GoFrom.
        _Index = _Route.Count - _Index - 1;
        GoFrom( _NavSpace.Vessel.Position );
      }
      else
      {
        _Index = 0;
      }

      EventMediatorFacade.Publish( new VoyageStateEventArgs( VoyageState.RouteReversed, _Route.ID, _Index ) );
    }

    private void CheckOriginPoint()
    {
      // Avoid pretty useless point-point legs on start of navigation
      if( _Leg.W1.Position.ExactlyEquals( _Leg.W2.Position ) )
      {
        _Leg.W1 = _NavSpace.Vessel.Position;
      }
    }

    /// <summary>
    /// Aims at the point on the track halfway between the vessel's abeam point and the waypoint. A
    /// is the angle between the perpendicular to the track and the line to the waypoint, h is half
    /// the along-track distance, and asin(h/r) is the angle to that midpoint, so w is the turn from
    /// the waypoint bearing to the midpoint. Example: d = 3 and an along-track distance of 8 give C
    /// ≈ 8.544, h = 4, r = 5, A ≈ 69.44° and w ≈ 16.31°. The sign of d chooses the side.
    /// </summary>
    public bool DirectionToSteer( IGlobeCalc calc, GlobePoint v, Angle cog, out Angle dts )
    {
      dts = cog;
      if( _Route == null )
        return false;

      GlobePoint wpos = RoutePoint().Position;

      double C = calc.Length( v, wpos ).InNM;
      Angle theta = calc.Course( v, wpos );
      double d = _Leg.CrossTrackDistance( v ).InNM;

      Angle A = Angle.Rad( Math.Acos( Math.Abs( d ) / C ) );
      double h = Math.Sqrt( C * C - d * d ) / 2;
      double r = Math.Sqrt( d * d + h * h );
      Angle w = Angle.Rad( A.InRad - Math.Asin( h / r ) );

      dts = d < 0 ? theta + w : theta - w;
      dts.To360();

      // If the result differs from the course over ground by more than 90°, dts is still set, but
      // false is returned.
      double diffAngle = Angle.Diff( cog, dts ).InDeg;
      if( diffAngle > 90 )
      {
        // Steering away from the next WP, do not show anything.
        return false;
      }

      return true;
    }

    public Distance DistanceCurrentToDestWpt()
    {
      IRoutePoint wp = RoutePoint();
      Int32 index = _Route.Index( wp );
      return _Route.PartialDistance( wp.Position, index );
    }

    public void Update( GlobePoint position, Vector groundVector )
    {
      // The Underway channel is refreshed on every update, whether or not a route is active.
      _CalculatedChannels.Underway( _UnderwayRulesForChart.IsUnderway );

      // Prevent to act if no active route
      if( _Route != null )
      {
        if( NavigatingBeyond() )
        {
          GoFrom( position );
        }
        else if( HasArrived( position ) )
        {
          // No special arrival report for a MOB wp
          if( !_Route.MOB )
          {
            _CalculatedChannels.Arrived( true );
            _CalculatedChannels.Passed( true );
          }

          // Advance or end the voyage
          bool followedNext = FollowNext( _Leg.W2 );
          // Started whether the voyage advances or ends, so Arrived and Passed stay true only
          // until the timer fires.
          _ResetArrivalTimer.Start();
          if( followedNext )
          {
            // Prepare the leg for steering
            Calc.TrackDistance( position, out _, out _ );

            EventMediatorFacade.Publish( new VoyageStateEventArgs( VoyageState.RouteNavigationAtEnd, false ) );
          }
          else
          {
            // Check to see if we are in release mode.
            bool nav = (_Route.KeepNavigating || 
              NsSetupProperties.GlobalProperties.Instance.NavigationAtEndOfRoute == AtEndOfRoute.ReleaseNavigation);

            EventMediatorFacade.Publish(new VoyageStateEventArgs(VoyageState.RouteNavigationAtEnd, nav));

            // No special arrival report for a MOB wp
            if (_Route.MOB == false)
            {
              // RouteEnded
              RaiseAlarm("Waypoint.RouteEnd");
            }

            if( nav )
            {
              _Route.KeepNavigating = true;
              _EndArrival = new ArrivalConditions.ArriveManual();

              EventMediatorFacade.Publish( new VoyageStateEventArgs( VoyageState.RouteNavigationBeyond ) );
              _CalculatedChannels.OrigToWptBearing( null );
              _CalculatedChannels.WptToOrigBearing( null );
            }
            else
            {
              End();
            }
          }
        }
      }

      // The track point is submitted after any route handling, including when no route is active.
      SubmitCurrentPosition( TrackPointCause.Default );
    }

    public VoyageStatus GetStatus()
    {
      VoyageStatus s = new VoyageStatus();
      s.IsUnderwayForChart = _UnderwayRulesForChart.IsUnderway;
      s.IsUnderwayForVoyage = _UnderwayRulesForVoyage.IsUnderway;
      s.AverageSpeed = _AverageSpeed;
      s.WaypointArrivalDistance = _WptArrivalDist;
      if( _Route != null )
      {
        s.ActiveRoute = _Route.ID;
        // Reads the destination through _Index, which matches RoutePoint() while a leg exists.
        s.ActiveRoutePoint = _Route.Point( _Index ).ID;
        s.LegW1 = _Leg.W1.Position;
        s.LegW2 = _Leg.W2.Position;
      }
      if( _Track != null )
      {
        s.ActiveTrack = _Track.ID;
      }
      s.IsTrackRecordingEnabled = _TrackRecordingEnabled;
      return s;
    }

    private void RaiseAlarm( string id, params string[] args )
    {
      if( AppSettingsHelper.AlarmManagerOn )
      {
        AlarmManager.Instance.RaiseAlarm( id, args );
      }
    }

    [EventHandlerAttribute( typeof( RouteEventArgs ) )]
    public void OnRouteEvent( RouteEventType type, Guid route, params object[] details )
    {
      if( type == RouteEventType.Updated && _Route != null && _Route.ID == route )
      {
        // Route edits can shift point positions, so the index is derived again from the current
        // destination.
        _Index = _Route.Index( RoutePoint() );
        UpdateWaypointNameChannels();
      }
    }

    [EventHandlerAttribute( typeof( TracksCrossTrackChangedEventArgs ) )]
    public void OnCrossTrackChangedEvent( Distance xtd )
    {
      if( _Track != null )
      {
        // Every cross-track change replaces the track's filter with a new XTD filter built from
        // the new distance.
        _Track.Filter = _NavSpace.TrackFilterFactory.CreateTrackFilter( "XTD", xtd );
        _Track.Filter.SetFactory( _NavSpace.TrackFactory );
      }
    }

    [EventHandlerAttribute( typeof( UnderwayEventArgs ) )]
    public void OnUnderwayEvent( string id, bool isUnderway )
    {
      // Only look for 'CHART' underway resolve updates.
      if( id == "CHART" )
      {
        TrackPointCause cause;
        if ( isUnderway )
          cause = TrackPointCause.Started;
        else
          cause = TrackPointCause.Stopped;

        SubmitCurrentPosition( cause );
      }
    }

    public void SubmitCurrentPosition( TrackPointCause cause )
    {
      // Submit can return null, and in that case nothing is published.
      if( _TrackRecordingEnabled && _Track != null )
      {
        ITrackPoint tp = _Track.Submit( _NavSpace.Vessel.Position, _NavSpace.Vessel.GroundVector, cause );
        if( tp != null )
        {
          EventMediatorFacade.Publish( new RecordedTrackPoint( tp ) );
        }
      }
    }
  }
}
