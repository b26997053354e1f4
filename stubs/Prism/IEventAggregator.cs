// Stand-in for Prism.Events.IEventAggregator (Prism is not served here); the code calls none of its members.
namespace Prism.Events
{
    /// <summary>
    /// The event hub that screens and view models share.
    /// </summary>
    public interface IEventAggregator
    {
    }
}
