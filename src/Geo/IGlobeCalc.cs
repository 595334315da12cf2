/*
 * Globe math between points: length, course, travel from a point, positions between two points,
 * and cross-track and along-track distances of p from the line a to b.
 */
namespace Torrimex.Navsuite.Geo
{
  public interface IGlobeCalc
  {
    Distance Length(GlobePoint a, GlobePoint b);
    Angle Course(GlobePoint a, GlobePoint b);
    GlobePoint Travel(GlobePoint p, Angle course, Distance distance);
    GlobePoint[] IntermediatePositions(GlobePoint a, GlobePoint b, int count, bool withEnds);
    Distance CrossTrackDistance(GlobePoint a, GlobePoint b, GlobePoint p);
    void TrackDistance(GlobePoint a, GlobePoint b, GlobePoint p, out Distance xtd, out Distance atd);
  }
}
