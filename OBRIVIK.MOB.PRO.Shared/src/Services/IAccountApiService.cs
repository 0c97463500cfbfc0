/*
 * Reads the accounts of a list of user entities and the cost centres of one account; each call
 * gives an Attempt and takes a cancellable token source.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    public interface IAccountApiService
    {
        Task<Attempt<IList<Account>>> GetListAsync(IList<UserEntityWemDTO> userEntityList, CancellationTokenSource cancellationTokenSource);
        Task<Attempt<IList<CostCenter>>> GetCostCenterListAsync(Account account, CancellationTokenSource cancellationTokenSource, bool showProgress = true);
    }
}
