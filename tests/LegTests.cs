/*
 * Checks Leg's geometry against known values: ellipsoidal distance and bearings for a reference
 * pair of points, signed cross-track and along-track distances, evenly spaced intermediate
 * positions, travel time, offset positions, reversal, and refusal of a null origin. Near and
 * NearBearing compare within a tolerance.
 */
using System;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.VoyageControl;
using Xunit;

namespace Torrimex.Navsuite.Tests
{
  public class LegTests
  {
    static GlobePoint Flinders = new GlobePoint(-(37 + 57 / 60.0 + 3.72030 / 3600), 144 + 25 / 60.0 + 29.52440 / 3600);
    static GlobePoint Buninyong = new GlobePoint(-(37 + 39 / 60.0 + 10.15610 / 3600), 143 + 55 / 60.0 + 35.38390 / 3600);
    static Leg Equator = new Leg(new GlobePoint(0, 0), new GlobePoint(0, 1));

    static void Near(double expected, double actual, double tolerance)
      { Assert.InRange(actual, expected - tolerance, expected + tolerance); }
    /// <summary>
    /// Passes when Angle.Diff between actual and expected is at most 0.01 degree.
    /// </summary>
    static void NearBearing(double expectedDeg, Angle actual)
      { Assert.InRange(Angle.Diff(actual, Angle.Deg(expectedDeg)).InDeg, 0, 0.01); }

    [Fact]
    public void DistanceAndBearingsMatchTheReferenceGeodesics()
    {
      Leg leg = new Leg(Flinders, Buninyong);
      // Distance is turned into metres at 1852 m per NM and must fall within 3 m.
      Near(54972.271, leg.Distance.InNM * 1852, 3);
      NearBearing(306 + 52 / 60.0 + 5.37 / 3600, leg.BearingTo);
      // The two bearings are not exact opposites, since the course changes along a geodesic.
      NearBearing(127 + 10 / 60.0 + 25.07 / 3600, leg.BearingFrom);
      // One degree of longitude on the equator is about 111319 m, or 60.1 NM.
      Near(111319.491, Equator.Distance.InNM * 1852, 3);
    }

    [Fact]
    public void TrackDistancesAreSignedToStarboardAndGrowPastTheEnd()
    {
      Distance xtd, atd;
      // (-0.1, 0.5) lies south of the eastbound leg, to starboard, so its XTD is positive: 0.1
      // degree is about 6 NM, and halfway along gives about 30 NM ATD.
      Equator.TrackDistance(new GlobePoint(-0.1, 0.5), out xtd, out atd);
      Near(5.97, xtd.InNM, 0.05);
      Near(30.05, atd.InNM, 0.05);
      // North of the leg, to port, the same offset turns negative.
      Near(-5.97, Equator.CrossTrackDistance(new GlobePoint(0.1, 0.5)).InNM, 0.05);
      // Half a degree past W2 the ATD keeps growing past the 60.1 NM leg to about 90.2 NM; half a
      // degree before W1 it goes negative.
      Near(90.16, Equator.AlongTrackDistance(new GlobePoint(0, 1.5)).InNM, 0.05);
      Near(-30.05, Equator.AlongTrackDistance(new GlobePoint(0, -0.5)).InNM, 0.05);
    }

    [Fact]
    public void LongLegHasEvenlySpacedIntermediatePositions()
    {
      // This leg gets two intermediate positions, each on the track at one third and two thirds of
      // its length, while the one-degree equator leg gets none.
      Leg leg = new Leg(new GlobePoint(10, 0), new GlobePoint(14, 3));
      GlobePoint[] points = leg.IntermediatePositions;
      Assert.Equal(2, points.Length);
      for (int i = 0; i < points.Length; i++)
      {
        Near(0, leg.CrossTrackDistance(points[i]).InNM, 0.01);
        Near(leg.Distance.InNM * (i + 1) / 3, leg.AlongTrackDistance(points[i]).InNM, 0.01);
      }
      Assert.Empty(Equator.IntermediatePositions);
    }

    [Fact]
    public void TimeAtSpeed()
      { Near(Equator.Distance.InNM / 12 * 3600, Equator.Time(Speed.Knots(12)).InSeconds, 1e-6); }

    [Fact]
    public void OffsetPositionsLieAtTheCrossTrackDistanceOnBothSides()
    {
      // Offsets come in the order W1 and W2 at 2 NM to starboard, then W1 and W2 at 2 NM to port.
      GlobePoint[] offsets = Equator.CalculateOffsetPositions(Distance.NM(2));
      double[] expectedXtd = { 2, 2, -2, -2 };
      double[] expectedAtd = { 0, Equator.Distance.InNM, 0, Equator.Distance.InNM };
      for (int i = 0; i < 4; i++)
      {
        Near(expectedXtd[i], Equator.CrossTrackDistance(offsets[i]).InNM, 0.01);
        Near(expectedAtd[i], Equator.AlongTrackDistance(offsets[i]).InNM, 0.01);
      }
    }

    [Fact]
    public void ReverseSwapsTheEnds()
    {
      Leg leg = new Leg(Flinders, Buninyong);
      Angle from = leg.BearingFrom;
      // Reverse swaps the ends by reference, and the new BearingTo matches the old BearingFrom.
      leg.Reverse();
      Assert.Same(Buninyong, leg.W1);
      Assert.Same(Flinders, leg.W2);
      NearBearing(from.InDeg, leg.BearingTo);
    }

    [Fact]
    public void MissingOriginIsRefused()
      { Assert.Throws<ArgumentException>(() => new Leg(null, Flinders)); }
  }
}
