/*
 * Represents a leg between two waypoints and lazily caches its ellipsoidal length, both bearings
 * and evenly spaced intermediate points. A bit field marks stale values. Reassigning a waypoint,
 * reversing or calling SetDirty marks all of them stale, and each getter recomputes only its own
 * value. Track distances and offset positions are computed fresh on each call.
 */
using System;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.VoyageControl
{
  public class Leg : ILeg
  {
    private IPosition _W1;
    private IPosition _W2;
    private Distance  _Dist;
    private Angle     _BearingTo;
    private Angle     _BearingFrom;
    private GlobePoint[] _Intermediate;
    /// <summary>
    /// Stale flags: 1 length, 2 BearingTo, 4 BearingFrom, 8 intermediate points; -1 sets every bit.
    /// </summary>
    private int _Dirty;
    private IGlobeCalc _Calc = GlobeCalc.Instance(Curve.Ellipsoid);
    /// <summary>
    /// Spacing in nautical miles; static, so it is shared by all legs.
    /// </summary>
    public static int IntermediatePositionNm = 100;

    public Leg(IPosition w1, IPosition w2)
    {
      SetOrigin(w1);
      _W2 = w2;
    }

    private void SetOrigin(IPosition w1)
    {
      if (w1 == null)
        throw new ArgumentException("Origin waypoint required", "w1");
      _W1 = w1;
      _Dirty = -1;
    }

    public void Reverse()
    {
      IPosition w = _W1;
      // SetOrigin marks every cache stale, which the swap needs because bearings and intermediate
      // points depend on direction.
      SetOrigin(_W2);
      _W2 = w;
    }

    public Distance Distance
      { get { if ((_Dirty & 1) != 0)
                _Dist = _Calc.Length(_W1.Position, _W2.Position); _Dirty &= ~1;
              return _Dist; } }
    public Angle BearingTo
      { get { if ((_Dirty & 2) != 0)
                _BearingTo = _Calc.Course(_W1.Position, _W2.Position); _Dirty &= ~2;
              return _BearingTo; } }
    public Angle BearingFrom
      { get { if ((_Dirty & 4) != 0)
                _BearingFrom = _Calc.Course(_W2.Position, _W1.Position); _Dirty &= ~4;
              return _BearingFrom; } }

    public GlobePoint[] IntermediatePositions
    {
      get {
        // Length over spacing, truncated: a 250 NM leg gives 2 points. Under 100 NM the empty
        // array returns before the cache bit is checked or cleared.
        int count = (int)(Distance.InNM/ IntermediatePositionNm);
        if (count == 0)
          return new GlobePoint[0];
        if ((_Dirty & 8) != 0)
          _Intermediate = _Calc.IntermediatePositions(_W1.Position, _W2.Position, count, false);
        _Dirty &= ~8;
        return _Intermediate;
      }
    }

    public Distance CrossTrackDistance(IPosition pos)
      { return _Calc.CrossTrackDistance(_W1.Position, _W2.Position, pos.Position); }
    public Distance AlongTrackDistance(IPosition pos)
      { Distance xtd, atd; _Calc.TrackDistance(_W1.Position, _W2.Position, pos.Position,
                                               out xtd, out atd); return atd; }
    public void TrackDistance(IPosition pos, out Distance xtd, out Distance atd)
      { _Calc.TrackDistance(_W1.Position, _W2.Position, pos.Position, out xtd, out atd); }

    public Duration Time(Speed averageSpeed)
      { return averageSpeed.Travel(Distance); }
    public IPosition W1
      { get { return _W1; }    
        set { SetOrigin(value); } }
    public IPosition W2
      { get { return _W2; }    
        set { _W2 = value; _Dirty = -1; } }
    /// <summary>
    /// Caches only notice reassignment of W1 or W2, not changes inside those waypoint objects.
    /// </summary>
    public void SetDirty()
      { _Dirty = -1; }

    public GlobePoint[] CalculateOffsetPositions(Distance xte)
    {
      GlobePoint[] result = new GlobePoint[4];
      // 4 offset positions line up along the leg at the XTE on both sides

      // 90 degree angles to starboard then port
      Angle heading = BearingTo;
      // The bearing at W1 serves both ends, so indexes 0–1 are W1 and W2 moved xte one way and
      // indexes 2–3 the opposite way.
      heading += Angle.Deg(90);
      result[0] = _Calc.Travel(W1.Position, heading, xte);
      result[1] = _Calc.Travel(W2.Position, heading, xte);
      heading = heading.Opposite();
      result[2] = _Calc.Travel(W1.Position, heading, xte);
      result[3] = _Calc.Travel(W2.Position, heading, xte);
      return result;
    }

    public override string ToString()
    {
      // Reads the cached fields without triggering calculation, so it shows whatever was last
      // computed.
      return
          String.Format("{0} -> {1} ({5}), {2} {3}<->{4} ",
            _W1.Position, _W2.Position, _Dist, _BearingTo, _BearingFrom,
            _Intermediate == null ? "null" : _Intermediate.Length.ToString());
    }
  }
}
