/*
 * Decides whether a vessel is underway from its speed readings, using two speed thresholds with a
 * dead band between them. NewSpeed starts the timer when a reading passes the threshold opposite
 * the current state, and stops it when a reading falls back past the other threshold. When the
 * timer elapses, or at once if the detection time is zero, Signal flips the state and publishes it
 * with the id.
 */
using System;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.EventMediator;
using Torrimex.Navsuite.EventMediatorPublishableEvents;
using System.Timers;

namespace Torrimex.Navsuite.VoyageControl
{
  public class UnderwayRules
  {
    private string _ID;
    private bool _Underway;
    private Timer  _Timer;
    private double _UnderwaySpeed;
    private int    _UnderwayDetection;
    private double _StationarySpeed;
    private int    _StationaryDetection;
    
    public UnderwayRules(string id, Duration underwayDetection, Speed underwaySpeed, 
                          Duration stationaryDetection, Speed stationarySpeed)
    {
      _ID = id;
      // Equal thresholds are accepted; only an inverted band is rejected.
      if (underwaySpeed.InKnots < stationarySpeed.InKnots)
        throw new ApplicationException("UnderwayRules underwaySpeed must be >= stationarySpeed");

      // Seconds become milliseconds for Timer.Interval, so 2.5 s gives 2500.
      _UnderwayDetection   = (int)(underwayDetection.InSeconds   * 1000);
      _UnderwaySpeed       = underwaySpeed.InKnots;
      _StationaryDetection = (int)(stationaryDetection.InSeconds * 1000);
      _StationarySpeed     = stationarySpeed.InKnots;
      _Timer               = new Timer();
      _Timer.Elapsed      += TimeElapsed;
    }

    public bool IsUnderway      { get { return _Underway; } }
    /// <summary>
    /// A running timer means a state change is pending.
    /// </summary>
    public bool IsTransitional  { get { return _Timer.Enabled; } }
    public void NewSpeed(Speed speed)
    {
      // With limits of 5 and 2 knots, a reading of 3 matches neither branch, so a running timer
      // keeps counting.
      if (speed.InKnots > _UnderwaySpeed)
      {
        if (IsUnderway)
        {
          if (IsTransitional)
            _Timer.Stop();
        }
        else if (!IsTransitional)
        {
          if (_UnderwayDetection == 0)
            Signal();
          else
          {
            _Timer.Interval = _UnderwayDetection;
            _Timer.Start();
          }
        }
      }
      else if (speed.InKnots < _StationarySpeed)
      {
        if (IsUnderway)
        {
          if (!IsTransitional)
          {
            if (_StationaryDetection == 0)
              Signal();
            else
            {
              _Timer.Interval = _StationaryDetection;
              _Timer.Start();
            }
          }
        }
        else if (IsTransitional)
          _Timer.Stop();
      }
    }

    private void TimeElapsed(object sender, ElapsedEventArgs e)
    {
      // Stopping first keeps the auto-resetting timer from firing again and flipping the state
      // back.
      _Timer.Stop();
      Signal();
    }

    private void Signal()
    {
      _Underway = !_Underway;
      EventMediatorFacade.Publish(new UnderwayEventArgs(_ID, _Underway));
    }

  }
}
