using System.Threading.Tasks;

using Android.App;
using Android.Support.V4.Hardware.Fingerprint;

using OBRIVIK.MOB.PRO.Shared.Services;

namespace OBRIVIK.MOB.PRO.Droid.Services
{
    /// <summary>
    /// Fingerprint check on the fingerprint manager. Anything but a recognised finger (a rejected
    /// finger, an error, a cancel or a lockout) ends the check with false.
    /// </summary>
    public class BiometricsService : IBiometricsService
    {
        private FingerprintManagerCompat FingerprintManager => FingerprintManagerCompat.From(Application.Context);

        public bool IsSupported => FingerprintManager.IsHardwareDetected && FingerprintManager.HasEnrolledFingerprints;

        /// <summary>
        /// saveUser only tells the caller's purpose; the check is the same.
        /// </summary>
        public Task<bool> Authenticate(bool saveUser)
        {
            var tcs = new TaskCompletionSource<bool>();

            var callback = new FingerprintManagerAuthenticationCallback(
                () => tcs.TrySetResult(true),
                error => tcs.TrySetResult(false),
                () => tcs.TrySetResult(false),
                () => tcs.TrySetResult(false));

            FingerprintManager.Authenticate(null, 0, null, callback, null);

            return tcs.Task;
        }
    }
}
