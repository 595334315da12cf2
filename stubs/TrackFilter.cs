// Stand-in for the Navsuite host program's track filter: it keeps its name, distance and factory.
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Host
{
  public class TrackFilter : ITrackFilter
  {
    public TrackFilter(string name, Distance distance)
      { Name = name; Distance = distance; }
    public string Name { get; }
    public Distance Distance { get; }
    public ITrackFactory Factory { get; private set; }
    public void SetFactory(ITrackFactory factory)
      { Factory = factory; }
  }
}
