/*
 * Tests the no-internet notice and the AES crypter directly, outside the simulated device. Each
 * test builds its own ServiceLocator with just the services it needs and assigns it to
 * App.Instance.ServiceLocator before creating the object under test.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using Xunit;

namespace OBRIVIK.MOB.PRO.Tests
{
    /// <summary>
    /// Rules of the shared logic alone: the AES envelope and the no-internet notice. Both read their services
    /// through App.Instance, so these run in the "App" collection.
    /// </summary>
    [Collection("App")]
    public class SharedTests
    {
        private const string PLAIN = "{\"Sucess\":true}";

        /// <summary>
        /// Expected Base64 output of Encrypt(PLAIN, false) under the Prod configuration.
        /// </summary>
        private const string CIPHER = "mFFkf0D4akMkHErqzfeYRw==";

        /// <summary>
        /// A HUD whose notices count their hiding; only ShowInfo is called.
        /// </summary>
        public class Hud : DispatchProxy
        {
            /// <summary>
            /// Incremented with Interlocked because the hide actions may run on other threads.
            /// </summary>
            public int Hidden;

            /// <summary>
            /// Every call on the proxy returns an Action whose invocation is the only thing
            /// counted, so Hidden tells how many returned notices were hidden.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args) => (Action)(() => Interlocked.Increment(ref Hidden));
        }

        class Online : IConnectivityService
        {
            /// <summary>
            /// Always reports a connection, so each notice should be hidden once its check runs.
            /// </summary>
            public Task<bool> IsConnected() => Task.FromResult(true);

            public string GetIpAddress(bool v4 = true) => string.Empty;
        }

        [Fact]
        public async Task EveryNoInternetNoticeIsHiddenWhenTheConnectionReturns()
        {
            var hud = DispatchProxy.Create<IHudService, Hud>();
            var locator = new ServiceLocator();
            locator.Register<IHudService>(hud);
            locator.Register<IConnectivityService>(new Online());
            App.Instance.ServiceLocator = locator;
            var viewModel = new BaseViewModel();

            viewModel.ShowNoInternetInfo();
            await Task.Delay(500);
            viewModel.ShowNoInternetInfo();
            // Two notices 500 apart, then 4000 of waiting, must give Hidden equal to 2, one hide
            // per notice.
            await Task.Delay(4000);

            // The cast goes through object because DispatchProxy.Create returns the interface
            // type.
            Assert.Equal(2, ((Hud)(object)hud).Hidden);
        }

        [Fact]
        public void CrypterMatchesVectorAndRoundTrips()
        {
            var configuration = new ConfigurationService();
            // Prod selects the configuration that the crypter reads through App.Instance, which
            // the vector depends on.
            configuration.SetEnvironment(OBRIVIK.MOB.PRO.Shared.Models.Enums.Environment.Prod);
            var locator = new ServiceLocator();
            locator.Register<IConfigurationService>(configuration);
            App.Instance.ServiceLocator = locator;
            ICrypter crypter = new Crypter();

            Assert.Equal(CIPHER, crypter.Encrypt(PLAIN, false));
            Assert.Equal(PLAIN, crypter.Decrypt(CIPHER, false));
            // With the flag set, the same cipher text does not decrypt and the result is empty
            // rather than an exception.
            Assert.Equal(string.Empty, crypter.Decrypt(CIPHER, true));
        }
    }
}
