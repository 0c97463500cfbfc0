using System.Threading.Tasks;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    /// <summary>
    /// Fingerprint check (platform). Authenticate(true) confirms saving the user after a password
    /// log-in; Authenticate(false) logs the saved user in.
    /// </summary>
    public interface IBiometricsService
    {
        bool IsSupported { get; }
        Task<bool> Authenticate(bool saveUser);
    }
}
