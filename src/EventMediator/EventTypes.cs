/*
 * Enums naming the voyage state changes, track enable changes and route updates that events carry.
 */
namespace Torrimex.Navsuite.EventMediatorPublishableEvents
{
  public enum VoyageState { NewRoute, LegChanged, RouteNavigationAtEnd, RouteNavigationBeyond, RouteReversed,
                            Stopped, Ended }
  public enum TrackEventType { EnabledChanged, DisabledChanged }
  public enum RouteEventType { Updated }
}
