/*
 * Each member receives one value for the host: arrival and passing flags, the target and previous
 * waypoint names, bearings both ways, waypoint position and the underway flag.
 */
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.ChannelManager
{
  // The calculated display channels that the host implements
  public interface ICalculatedChannels
  {
    void Arrived(bool arrived);
    void Passed(bool passed);
    void WptName(string name);
    void PrevWptName(string name);
    void OrigToWptBearing(Angle bearing);
    void WptToOrigBearing(Angle bearing);
    void WptPosition(GlobePoint position);
    void Underway(bool underway);
  }
}
