// Stand-in for Prism.Events.EventAggregator (Prism is not served here); the code calls none of its members.
namespace Prism.Events
{
    /// <summary>
    /// The default event hub.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
    }
}
