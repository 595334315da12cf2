/*
 * One shared settings object: vessel tracks are recorded and navigation stops at the end of a
 * route unless the host changes these.
 */
using Torrimex.Navsuite.Common;

namespace Torrimex.Navsuite.SetupProperties
{
  // The settings that the host sets
  public class GlobalProperties
  {
    private static GlobalProperties _Instance = new GlobalProperties();

    public static GlobalProperties Instance
      { get { return _Instance; } }
    public bool TracksRecordVesselTracks { get; set; } = true;
    public AtEndOfRoute NavigationAtEndOfRoute { get; set; } = AtEndOfRoute.StopNavigation;
  }
}
