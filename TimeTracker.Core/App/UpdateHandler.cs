using Weltador.Uma.Framework.Data;

namespace TimeTracker.Core
{
    /// <summary>
    /// The session's update handler, which the forms are injected with. It holds nothing: the
    /// data context's writes already mark each row for the session's next sync.
    /// </summary>
    public class UpdateHandler : IUpdateHandler
    {
    }
}
