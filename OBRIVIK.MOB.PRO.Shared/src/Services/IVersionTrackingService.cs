/*
 * Gives the store listing URL and fetches the store's current version string, wrapped in Attempt.
 */
using System.Threading.Tasks;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    public interface IVersionTrackingService
    {
        string MarketURL { get; }

        Task<Attempt<string>> GetCurrentStoreVersion();
    }
}
