/*
 * Sends a rating with a comment and reads back the user's existing rating. Both calls take a
 * cancellation source and a showProgress flag that defaults to true.
 */
using System.Threading;
using System.Threading.Tasks;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    public interface IRateAppService
    {
        Task<Attempt<bool>> RateAppAsync(int rating, string comment, CancellationTokenSource cancellationTokenSource, bool showProgress = true);
        Task<Attempt<RatingExistsDTO>> GetUserAppRateAsync(CancellationTokenSource cancellationTokenSource, bool showProgress = true);
    }
}
