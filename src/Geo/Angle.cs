/*
 * Stores a direction in degrees and converts to radians on demand. Addition, subtraction and
 * Opposite return new angles without normalising them, for example Opposite of 270 gives 450.
 * To360 normalises in place, and Diff combines subtraction with normalisation.
 */
using System;

namespace Torrimex.Navsuite.Geo
{
  public class Angle
  {
    private double _Deg;

    private Angle(double deg)
      { _Deg = deg; }
    public static Angle Deg(double d)
      { return new Angle(d); }
    public static Angle Rad(double r)
      { return new Angle(r * 180 / Math.PI); }

    public double InDeg
      { get { return _Deg; } }
    public double InRad
      { get { return _Deg * Math.PI / 180; } }

    public static Angle operator +(Angle a, Angle b)
      { return new Angle(a._Deg + b._Deg); }
    public static Angle operator -(Angle a, Angle b)
      { return new Angle(a._Deg - b._Deg); }

    public Angle Opposite()
      { return new Angle(_Deg + 180); }
    /// <summary>
    /// Changes this instance: -90 becomes ((-90 % 360) + 360) % 360 = 270, and 725 becomes 5.
    /// </summary>
    public void To360()
      { _Deg = ((_Deg % 360) + 360) % 360; }

    // The smallest difference between two directions, 0..180
    public static Angle Diff(Angle a, Angle b)
    {
      // The subtraction yields a new Angle, so normalising d leaves a and b untouched. For a=10
      // and b=350, d=-340 normalises to 20; for a=350 and b=10, d=340 becomes 360-340=20.
      Angle d = a - b;
      d.To360();
      return d._Deg > 180 ? new Angle(360 - d._Deg) : d;
    }
  }
}
