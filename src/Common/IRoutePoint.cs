/*
 * A route position carrying its own ID and a waypoint ID.
 */
using System;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Common
{
  public interface IRoutePoint : IPosition
  {
    Guid ID { get; }
    Guid WayPointID { get; }
  }
}
