/*
 * Route contract: identity and flags, count and indexed points, lookup by position, index of a
 * point, partial distance from a position, and reversal.
 */
using System;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Common
{
  public interface IRoute
  {
    Guid ID { get; }
    bool MOB { get; }
    bool IsTemporary { get; }
    bool KeepNavigating { get; set; }
    int StoppedAt { set; }
    int Count { get; }
    IRoutePoint Point(int index);
    IRoutePoint Point(GlobePoint position);
    int Index(IRoutePoint point);
    Distance PartialDistance(GlobePoint position, int index);
    void Reverse();
  }
}
