/*
 * Subscribe reflects over a subscriber's public methods and records one entry per [EventHandler]
 * attribute. Publish selects the entries whose event type exactly equals the event's runtime type,
 * so subclasses are not matched. It then invokes each entry with the event's Values as positional
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Torrimex.Navsuite.EventMediatorInterface;

namespace Torrimex.Navsuite.EventMediator
{
  // Calls the subscribers' [EventHandler] methods at once, on the publishing thread
  public static class EventMediatorFacade
  {
    private static List<Tuple<object, MethodInfo, Type>> _Handlers = new List<Tuple<object, MethodInfo, Type>>();

    /// <summary>
    /// Subscribing the same object twice adds duplicate entries, so each of its handlers runs twice
    /// per event; Unsubscribe removes them all by reference.
    /// </summary>
    public static void Subscribe(object subscriber)
    {
      lock (_Handlers)
        foreach (MethodInfo method in subscriber.GetType().GetMethods())
          foreach (EventHandlerAttribute a in method.GetCustomAttributes(typeof(EventHandlerAttribute), true))
            _Handlers.Add(Tuple.Create(subscriber, method, a.EventType));
    }

    public static void Unsubscribe(object subscriber)
    {
      lock (_Handlers)
        _Handlers.RemoveAll(h => h.Item1 == subscriber);
    }

    public static void Publish(PublishableEvent e)
    {
      Tuple<object, MethodInfo, Type>[] handlers;
      // Copied under the lock and called outside it, so a handler that subscribes or unsubscribes
      // does not disturb the list being walked.
      lock (_Handlers)
        handlers = _Handlers.FindAll(h => h.Item3 == e.GetType()).ToArray();
      foreach (Tuple<object, MethodInfo, Type> h in handlers)
        h.Item2.Invoke(h.Item1, e.Values);
    }
  }
}
