using System;

namespace Torrimex.Navsuite.EventMediatorInterface
{
  // Marks a method that handles the published events of the given type
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
  public class EventHandlerAttribute : Attribute
  {
    private Type _EventType;

    public EventHandlerAttribute(Type eventType)
      { _EventType = eventType; }
    public Type EventType
      { get { return _EventType; } }
  }
}
