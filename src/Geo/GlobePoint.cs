/*
 * Holds a latitude and longitude in degrees, readable only inside this assembly, and serves as its
 * own IPosition. ExactlyEquals is false for null and applies no tolerance. ToString prints five
 * invariant-culture decimals, such as "50.79000 -1.10000".
 */
using System;
using System.Globalization;

namespace Torrimex.Navsuite.Geo
{
  public class GlobePoint : IPosition
  {
    internal readonly double Lat, Lon;

    public GlobePoint(double lat, double lon)
      { Lat = lat; Lon = lon; }

    public GlobePoint Position
      { get { return this; } }
    public bool ExactlyEquals(GlobePoint p)
      { return p != null && p.Lat == Lat && p.Lon == Lon; }

    public override string ToString()
      { return String.Format(CultureInfo.InvariantCulture, "{0:F5} {1:F5}", Lat, Lon); }
  }
}
