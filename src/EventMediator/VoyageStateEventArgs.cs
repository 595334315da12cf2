/*
 * Event whose handlers take a VoyageState and an object[] of details, as OnVoyageState does.
 */
using Torrimex.Navsuite.EventMediatorInterface;

namespace Torrimex.Navsuite.EventMediatorPublishableEvents
{
  public class VoyageStateEventArgs : PublishableEvent
  {
    public VoyageStateEventArgs(VoyageState state, params object[] details) : base(state, details) {}
  }
}
