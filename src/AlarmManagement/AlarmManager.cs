/*
 * Wraps alarm raising in one shared AlarmManager instance.
 */
using System.Diagnostics;

namespace Torrimex.Navsuite.AlarmManagement
{
  // Raised alarms are written to System.Diagnostics.Trace
  public class AlarmManager
  {
    private static AlarmManager _Instance = new AlarmManager();

    public static AlarmManager Instance
      { get { return _Instance; } }
    /// <summary>
    /// RaiseAlarm("X", "a", "b") writes "Alarm X a b"; with no args, the line ends in a space.
    /// </summary>
    public void RaiseAlarm(string id, params string[] args)
      { Trace.WriteLine("Alarm " + id + " " + string.Join(" ", args)); }
  }
}
