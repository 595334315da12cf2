/*
 * The vessel's current position and its ground vector of course and speed.
 */
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Common
{
  public interface IVessel
  {
    GlobePoint Position { get; }
    Vector GroundVector { get; }
  }
}
