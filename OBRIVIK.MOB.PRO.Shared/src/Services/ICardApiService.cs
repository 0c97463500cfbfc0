/*
 * Card work for an account: reading its cards, a card's transactions and the lock or unlock
 * reasons, and changing a card's lock state or balance. Every call gives an Attempt, takes a
 * CancellationTokenSource, and shows progress unless showProgress is false.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Models.Request;
using OBRIVIK.MOB.PRO.Shared.Models.Response;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    public interface ICardApiService
    {
        Task<Attempt<GetCardListResponse>> GetListAsync(GetCardListRequest request, CancellationTokenSource cancellationTokenSource, bool showProgress = true);
        /// <summary>
        /// isUnlock chooses which reason list is read; LockOrUnlockCardAsync takes a
        /// BlockingReasonDTO, the type this list holds.
        /// </summary>
        Task<Attempt<IList<BlockingReasonDTO>>> GetLockOrUnlockReasonListAsync(bool isUnlock, CancellationTokenSource cancellationTokenSource, bool showProgress = true);
        Task<Attempt<IList<Transaction>>> GetTransactionListAsync(Account account, Card card, CancellationTokenSource cancellationTokenSource, bool showProgress = true);
        Task<Attempt<bool>> LockOrUnlockCardAsync(Account account, Card card, BlockingReasonDTO reason, CancellationTokenSource cancellationTokenSource, bool showProgress = true);
        /// <summary>
        /// The amount is a double in whatever unit the server takes for the card's balance.
        /// </summary>
        Task<Attempt<bool>> CardDispersionAsync(Account account, Card card, double amount, CancellationTokenSource cancellationTokenSource, bool showProgress = true);
    }
}
