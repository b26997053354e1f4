using System.Threading.Tasks;
using Weltador.Uma.UI.Controls.Input;

namespace Weltador.Uma.UI.Services
{
    /// <summary>
    /// Opens a lookup list for a pick-from-list field and returns the picked item or a cancel.
    /// </summary>
    public interface ILookupService
    {
        Task<LookupResult<T>> OpenLookup<T>(LookupRequest<T> request);
    }
}
