using System.Linq;
using Android.App;
using Xunit;

namespace OBRIVIK.MOB.PRO.Tests
{
    public class LoginTests : DeviceTest
    {
        [Fact]
        public void StartShowsTheLoginScreenWithLoginDisabledUntilBothFieldsAreFilled()
        {
            var screen = Device.Start();

            Assert.StartsWith("== LoginActivity", screen);
            Assert.Contains("txt_user EditText hint \"Usuario\"", screen);
            Assert.Contains("txt_password EditText hint \"Contraseña\"", screen);
            Assert.Contains("cmd_login Button \"Iniciar sesión\" disabled", screen);
            Assert.Contains("cmd_login Button \"Iniciar sesión\" disabled", Do("type txt_user gerente"));
            Assert.Contains("cmd_login Button \"Iniciar sesión\"\n", Do("type txt_password x"));
        }

        [Fact]
        public void PasswordLoginReachesHomeAndKeepsTheUserForAFingerprintLoginNextStart()
        {
            var screen = LogIn();

            Assert.StartsWith("== HomeActivity", screen);
            Assert.Contains("TRANSPORTES DEL VALLE | $50,000.00 MXN", screen);

            Device.Start();
            Assert.Contains("-- fingerprint", Device.Screen());
            Assert.StartsWith("== LoginActivity", Do("finger fail"));
            Device.Start();
            Assert.StartsWith("== HomeActivity", Do("finger ok"));
        }

        [Fact]
        public void UserOfAnotherMaquilaIsRefreshedThroughSplash()
        {
            var screen = LogIn("norte", "Norte123");

            Assert.StartsWith("== HomeActivity", Do("wait 500"));
            Assert.DoesNotContain("!!", screen);
            Assert.Equal(2, Shared.Helpers.ThemingHelper.CurrentMaquila);
        }

        [Fact]
        public void ThreeDenialsLockTheUserAndAPasswordLoginClearsTheCounterWhateverTheCase()
        {
            Device.Start();
            Do("type txt_user Gerente", "type txt_password wrong");
            Assert.Contains("intento 1 de 3", Do("tap cmd_login"));
            Assert.Contains("intento 2 de 3", Do("tap cmd_login"));

            Do("type txt_password Gerente123", "tap cmd_login", "finger ok");
            Device.Start();
            Do("finger fail", "type txt_user Gerente", "type txt_password wrong");
            Assert.Contains("intento 1 de 3", Do("tap cmd_login"));
            Do("tap cmd_login");
            var screen = Do("tap cmd_login");
            Assert.Contains("-- dialog", screen);
            Assert.Contains("bloquead", screen);

            var sessions = Server.State.Sessions.Count;
            Do("tap btnAccept", "type txt_password Gerente123", "tap cmd_login");
            Assert.StartsWith("== LoginActivity", Device.Screen());
            Assert.Equal(sessions, Server.State.Sessions.Count);
        }

        [Fact]
        public void InactivityReturnsToLoginWithTheInactivityMessage()
        {
            LogIn();

            Shared.App.Instance.InitTimer(0);
            var screen = Do("wait 300");

            Assert.StartsWith("== LoginActivity", screen);
            Assert.Contains("-- dialog", screen);
            Assert.Contains("inactividad", screen);
        }

        [Theory]
        [InlineData("1.1.0", true)]
        [InlineData("1.0.0", false)]
        [InlineData("101", true)]
        public void NewerStoreVersionAsksToUpdate(string storeVersion, bool asks)
        {
            Server.State.StoreVersion = storeVersion;

            var screen = Device.Start();

            Assert.Equal(asks, screen.Contains("btnAccept Button \"Actualizar\""));
        }

        [Fact]
        public void UpdateOpensTheStoreAndSkipIsRemembered()
        {
            Server.State.StoreVersion = "1.1.0";

            Device.Start();
            var intents = Host.StartedIntents.Count;
            Do("tap btnAccept");
            Assert.Contains("details?id=com.obrivik.mob.pro", string.Join(",", Host.StartedIntents.Select(i => i.Action + " " + i.Data)));

            Device.Start();
            Do("tap btnCancel");
            var screen = Device.Start();
            Assert.Contains("btnCancel Button \"Omitir\"", screen);
        }
    }
}
