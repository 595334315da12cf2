/*
 * Immutable span of time held in seconds; the private constructor forces use of Seconds.
 */
namespace Torrimex.Navsuite.Geo
{
  public class Duration
  {
    private double _Seconds;

    private Duration(double s)
      { _Seconds = s; }
    public static Duration Seconds(double s)
      { return new Duration(s); }
    public double InSeconds
      { get { return _Seconds; } }
  }
}
