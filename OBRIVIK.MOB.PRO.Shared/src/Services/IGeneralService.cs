/*
 * App and device identity values that can only be read, plus one action that opens the app's store
 * page.
 */
namespace OBRIVIK.MOB.PRO.Shared.Services
{
    public interface IGeneralService
    {
        string PackageName { get; }
        string AppVersion { get; }
        string AppBundle { get; }
        string DevicePlatform { get; }
        string DeviceBrandOrModel { get; }
        string DeviceSystemVersion { get; }

        void ShowAppInStore();
    }
}
