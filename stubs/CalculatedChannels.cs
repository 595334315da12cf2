// Stand-in for the Navsuite host program's calculated display channels: each keeps the last value given.
using Torrimex.Navsuite.ChannelManager;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Host
{
  public class CalculatedChannels : ICalculatedChannels
  {
    public volatile bool LastArrived, LastPassed, LastUnderway;
    public string LastWptName, LastPrevWptName;
    public Angle LastOrigToWptBearing, LastWptToOrigBearing;
    public GlobePoint LastWptPosition;

    public void Arrived(bool arrived) { LastArrived = arrived; }
    public void Passed(bool passed) { LastPassed = passed; }
    public void WptName(string name) { LastWptName = name; }
    public void PrevWptName(string name) { LastPrevWptName = name; }
    public void OrigToWptBearing(Angle bearing) { LastOrigToWptBearing = bearing; }
    public void WptToOrigBearing(Angle bearing) { LastWptToOrigBearing = bearing; }
    public void WptPosition(GlobePoint position) { LastWptPosition = position; }
    public void Underway(bool underway) { LastUnderway = underway; }
  }
}
