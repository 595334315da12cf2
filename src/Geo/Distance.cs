/*
 * Immutable distance held in nautical miles, created only through the NM factory.
 */
namespace Torrimex.Navsuite.Geo
{
  public class Distance
  {
    private double _NM;

    private Distance(double nm)
      { _NM = nm; }
    public static Distance NM(double d)
      { return new Distance(d); }
    public double InNM
      { get { return _NM; } }
  }
}
