/*
 * Checks how UnderwayRules turns speed samples into an underway state after a delay and publishes
 * each change through EventMediatorFacade. Each test's rules use 0.5 s delays, 5 knots to get
 * underway and 1 knot to stop, and the fixture subscribes itself so OnUnderway logs every
 * published change. The assembly attribute runs tests one at a time, so only one fixture's
 * subscription is live during a test.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Torrimex.Navsuite.EventMediator;
using Torrimex.Navsuite.EventMediatorInterface;
using Torrimex.Navsuite.EventMediatorPublishableEvents;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.VoyageControl;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torrimex.Navsuite.Tests
{
  public class UnderwayRulesTests : IDisposable
  {
    List<string> _Heard = new List<string>();
    /// <summary>
    /// Arguments are the id, a delay, the underway speed, a delay, and the stationary speed.
    /// </summary>
    UnderwayRules _Rules = new UnderwayRules("TEST", Duration.Seconds(0.5), Speed.Knots(5),
                                             Duration.Seconds(0.5), Speed.Knots(1));

    public UnderwayRulesTests()
      { EventMediatorFacade.Subscribe(this); }
    public void Dispose()
      { EventMediatorFacade.Unsubscribe(this); }

    [EventHandler(typeof(UnderwayEventArgs))]
    public void OnUnderway(string id, bool isUnderway)
      { lock (_Heard) _Heard.Add(id + " " + isUnderway); }

    [Fact]
    public void UnderwayThenStationaryAfterTheirDelays()
    {
      // 6 knots is above the 5 knot underway speed, so the rules turn transitional at once and
      // underway only after the delay.
      _Rules.NewSpeed(Speed.Knots(6));
      Assert.False(_Rules.IsUnderway);
      Assert.True(_Rules.IsTransitional);
      Wait.For(() => _Rules.IsUnderway);
      Assert.True(_Rules.IsUnderway);
      // 0.5 knot is below 1 knot, yet the state stays underway until the stationary delay runs
      // out.
      _Rules.NewSpeed(Speed.Knots(0.5));
      Assert.True(_Rules.IsUnderway);
      Wait.For(() => !_Rules.IsUnderway);
      Assert.False(_Rules.IsUnderway);
      // One event is heard for each real change, none for the transitional phase.
      Assert.Equal(new[] { "TEST True", "TEST False" }, _Heard);
    }

    [Fact]
    public void DropBelowStationarySpeedDuringTheDelayCancels()
    {
      _Rules.NewSpeed(Speed.Knots(6));
      // Dropping below the stationary speed while the underway delay runs ends the transitional
      // state, and after a second nothing has changed or been published.
      _Rules.NewSpeed(Speed.Knots(0.5));
      Assert.False(_Rules.IsTransitional);
      Thread.Sleep(1000);
      Assert.False(_Rules.IsUnderway);
      Assert.Empty(_Heard);
    }

    [Fact]
    public void ZeroDelayChangesAtOnce()
    {
      // Zero delays make NewSpeed change the state within the call.
      UnderwayRules rules = new UnderwayRules("TEST", Duration.Seconds(0), Speed.Knots(5),
                                              Duration.Seconds(0), Speed.Knots(1));
      rules.NewSpeed(Speed.Knots(6));
      Assert.True(rules.IsUnderway);
      rules.NewSpeed(Speed.Knots(0.5));
      Assert.False(rules.IsUnderway);
    }

    [Fact]
    public void UnderwaySpeedBelowStationarySpeedIsRefused()
    {
      // An underway speed of 1 knot below the stationary 2 knots makes the constructor throw.
      Assert.Throws<ApplicationException>(() => new UnderwayRules("TEST", Duration.Seconds(1), Speed.Knots(1),
                                                                  Duration.Seconds(1), Speed.Knots(2)));
    }
  }
}
