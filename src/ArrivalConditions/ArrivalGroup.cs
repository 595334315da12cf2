/*
 * Combines several arrival conditions into one: an And group reports arrival when every member
 * does, an Or group when any member does. Because a group is itself an IArrival, groups can nest
 * inside each other and can be used wherever a single condition is expected.
 */
using System;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.VoyageControl.ArrivalConditions
{
  public class ArrivalGroup : IArrival
  {
    private IArrival[] _Group;
    private Boolean _And;

    public static ArrivalGroup And( params IArrival[] arrivals )
    {
      return new ArrivalGroup( true, arrivals );
    }

    public static ArrivalGroup Or( params IArrival[] arrivals )
    {
      return new ArrivalGroup( false, arrivals );
    }

    private ArrivalGroup( Boolean and, params IArrival[] arrivals )
    {
      _And = and;
      _Group = arrivals;
    }

    #region IArrival Members

    public Boolean HasArrived( ILeg current, ILeg next, GlobePoint pos )
    {
      // Members are checked in array order and checking stops early: And at the first false, Or at
      // the first true. An empty And group always reports arrived, while an empty Or group never
      // does.
      if( _And )
      {
        foreach( IArrival arrival in _Group )
        {
          if( !arrival.HasArrived( current, next, pos ) )
          {
            return false;
          }
        }
        return true;
      }
      else
      {
        foreach( IArrival arrival in _Group )
        {
          if( arrival.HasArrived( current, next, pos ) )
          {
            return true;
          }
        }
        return false;
      }
    }

    #endregion
  }
}
