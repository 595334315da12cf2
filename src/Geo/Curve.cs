/*
 * The earth models GlobeCalc.Instance accepts; it returns the same calculator for every value.
 */
namespace Torrimex.Navsuite.Geo
{
  public enum Curve { Ellipsoid }
}
