using System;
using System.IO;
using Android.App;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Stubs;
using Xunit;

namespace OBRIVIK.MOB.PRO.Tests
{
    /// <summary>
    /// A fresh replacement server and an empty data folder, and the app started on the device as
    /// the README does it. The app and the host are one per process, so these tests run one at a time.
    /// </summary>
    [Collection("App")]
    public abstract class DeviceTest : IDisposable
    {
        protected readonly Server Server = new Server();
        protected readonly Device.Device Device = new Device.Device();

        protected DeviceTest()
        {
            Host.DataFolder = Path.Combine(Path.GetTempPath(), "obrivik-test-" + Guid.NewGuid());
            // Process-wide flags a restart of the app would clear.
            App.Instance.NeedShowRateModal = false;
            App.Instance.IsRateOmitted = false;
            Server.Start();
        }

        public void Dispose()
        {
            App.Instance.StopTimer();
            Server.Stop();
            if (Directory.Exists(Host.DataFolder))
            {
                Directory.Delete(Host.DataFolder, true);
            }
        }

        protected string Do(params string[] commands)
        {
            var screen = string.Empty;
            foreach (var command in commands)
            {
                screen = Device.Execute(command);
            }

            return screen;
        }

        /// <summary>
        /// Starts the app and logs in with a password, keeping the user with a finger: Home.
        /// </summary>
        protected string LogIn(string user = "gerente", string password = "Gerente123")
        {
            Device.Start();
            return Do($"type txt_user {user}", $"type txt_password {password}", "tap cmd_login", "finger ok");
        }
    }
}
