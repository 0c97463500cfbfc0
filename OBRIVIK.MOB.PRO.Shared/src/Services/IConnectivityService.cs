using System.Threading.Tasks;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    /// <summary>
    /// Network state of the device (platform).
    /// </summary>
    public interface IConnectivityService
    {
        Task<bool> IsConnected();
        string GetIpAddress(bool v4 = true);
    }
}
