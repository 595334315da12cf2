namespace Torrimex.Navsuite.Geo
{
  public class Speed
  {
    private double _Knots;

    private Speed(double knots)
      { _Knots = knots; }
    public static Speed Knots(double k)
      { return new Speed(k); }
    public double InKnots
      { get { return _Knots; } }

    // Time to cover the distance at this speed
    public Duration Travel(Distance d)
      { return Duration.Seconds(d.InNM / _Knots * 3600); }
  }
}
