/*
 * A leg's length, its end W2, and a position's along-track distance.
 */
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.VoyageControl
{
  public interface ILeg
  {
    Distance Distance { get; }
    Distance AlongTrackDistance(IPosition pos);
    IPosition W2 { get; }
  }
}
