using System;
using System.Configuration;
using System.Globalization;

namespace Torrimex.Navsuite.Common
{
  // Settings read from the host program's appSettings
  public static class AppSettingsHelper
  {
    // Milliseconds before the arrival channels are reset; 2000 when absent
    public static double ArrivalTimerReset
      { get { string s = ConfigurationManager.AppSettings["ArrivalTimerReset"];
              return s == null ? 2000 : Double.Parse(s, CultureInfo.InvariantCulture); } }
    // Whether alarms are raised; true when absent
    public static bool AlarmManagerOn
      { get { string s = ConfigurationManager.AppSettings["AlarmManagerOn"];
              return s == null || Boolean.Parse(s); } }
  }
}
