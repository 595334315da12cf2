/*
 * Contracts for deleting a route by id, creating a named track filter with a distance, giving a
 * filter its factory, and naming a waypoint. ITrackFactory and ITrackPoint declare no members.
 */
using System;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Common
{
  // The one-member interfaces that the host implements
  public interface IRouteLib
  {
    void Delete(Guid id, bool cloud);
  }
  public interface ITrackFilterFactory
  {
    ITrackFilter CreateTrackFilter(string name, Distance distance);
  }
  public interface ITrackFactory {}
  public interface ITrackFilter
  {
    void SetFactory(ITrackFactory factory);
  }
  public interface IWayPoint
  {
    string Name { get; }
  }
  public interface ITrackPoint {}
}
