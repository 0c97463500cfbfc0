/*
 * Login calls: a FAQ availability check for a URL, a login request and a permissions fetch. Each
 * returns its result wrapped in Attempt.
 */
using System.Threading;
using System.Threading.Tasks;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Models.Response;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    public interface ILoginService
    {
		Task<Attempt<bool>> IsFAQAvailable(string url);
		Task<Attempt<LoginResponse>> Login(LoginRequest request);
        Task<Attempt<PermissionsResponse>> GetPermissions(CancellationTokenSource cancellationTokenSource);
	}
}
