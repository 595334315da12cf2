/*
 * Anything that can report a GlobePoint; GlobePoint returns itself.
 */
namespace Torrimex.Navsuite.Geo
{
  public interface IPosition
  {
    GlobePoint Position { get; }
  }
}
