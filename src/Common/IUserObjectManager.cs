/*
 * Looks up a user object either by its position or by its ID.
 */
using System;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Common
{
  public interface IUserObjectManager
  {
    object Find(GlobePoint position);
    object Find(Guid id);
  }
}
