/*
 * Enumerations for behaviour at the end of a route and for the cause attached to a track point.
 */
namespace Torrimex.Navsuite.Common
{
  public enum AtEndOfRoute { StopNavigation, ReleaseNavigation }
  public enum TrackPointCause { Default, Started, Stopped }
}
