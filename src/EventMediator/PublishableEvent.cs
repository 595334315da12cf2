namespace Torrimex.Navsuite.EventMediatorInterface
{
  // An event carries the values that its handlers take, in their order
  public abstract class PublishableEvent
  {
    private object[] _Values;

    protected PublishableEvent(params object[] values)
      { _Values = values; }
    public object[] Values
      { get { return _Values; } }
  }
}
