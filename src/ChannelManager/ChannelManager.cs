/*
 * Provides one shared ChannelManager whose only operation writes a trace line saying calculated
 * channel data sources were unregistered.
 */
using System.Diagnostics;

namespace Torrimex.Navsuite.ChannelManager
{
  public class ChannelManager
  {
    private static ChannelManager _Instance = new ChannelManager();

    public static ChannelManager Instance
      { get { return _Instance; } }
    public void UnregisterCalculatedChannelDataSources()
      { Trace.WriteLine("ChannelManager: calculated channel data sources unregistered"); }
  }
}
