/*
 * Launches a target given as a URI string and returns a bool result.
 */
using System.Threading.Tasks;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    public interface IOpenAppService
    {
        Task<bool> Launch(string stringUri);
    }
}
