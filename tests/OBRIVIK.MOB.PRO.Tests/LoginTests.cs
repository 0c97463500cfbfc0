/*
 * Drives a simulated device through the login flows by text commands and checks the screen dump
 * that each command returns. Device.Start launches the app and returns the first screen. Do runs
 * commands in order and returns the screen after them. So the order of commands in a test is the
 * scenario itself. Server.State and App.Instance are changed between commands to set up store
 * versions, stored dates and the inactivity timer.
 */
using System;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Services;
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
            // Filling only the user field still leaves the button disabled.
            Assert.Contains("cmd_login Button \"Iniciar sesión\" disabled", Do("type txt_user gerente"));
            // The label is followed directly by a newline, so no "disabled" suffix is left once
            // both fields hold text.
            Assert.Contains("cmd_login Button \"Iniciar sesión\"\n", Do("type txt_password x"));
        }

        [Fact]
        public void PasswordLoginReachesHomeAndKeepsTheUserForAFingerprintLoginNextStart()
        {
            var screen = LogIn();

            Assert.StartsWith("== HomeActivity", screen);
            Assert.Contains("TRANSPORTES DEL VALLE | $50,000.00 MXN", screen);

            // Restarting after a password login offers a fingerprint prompt. A failed fingerprint
            // falls back to the login form, and a fresh start with a good fingerprint reaches
            // Home.
            Device.Start();
            Assert.Contains("-- fingerprint", Device.Screen());
            Assert.StartsWith("== LoginActivity", Do("finger fail"));
            Device.Start();
            Assert.StartsWith("== HomeActivity", Do("finger ok"));
        }

        [Fact]
        public void UserOfAnotherMaquilaIsRefreshedThroughSplash()
        {
            LogIn("norte", "Norte123");
            // The wait lets the splash step finish before Home is checked for the other company's
            // balance.
            var screen = Do("wait 500");

            Assert.StartsWith("== HomeActivity", screen);
            Assert.Contains("LOGISTICA NORTE | $8,000.00 MXN", screen);
            Assert.DoesNotContain("!!", screen);
        }

        [Fact]
        public void ThreeDenialsLockTheUserAndAPasswordLoginClearsTheCounterWhateverTheCase()
        {
            Device.Start();
            // The capitalised user name checks that the denial counter matches users whatever the
            // letter case.
            Do("type txt_user Gerente", "type txt_password wrong");
            Assert.Contains("intento 1 de 3", Do("tap cmd_login"));
            Assert.Contains("intento 2 de 3", Do("tap cmd_login"));

            // The right password after two denials logs in, which must reset the counter, so the
            // next round starts again at "intento 1 de 3".
            Do("type txt_password Gerente123", "tap cmd_login", "finger ok");
            Device.Start();
            // "finger fail" leaves the fingerprint prompt shown on restart and returns to the
            // password form.
            Do("finger fail", "type txt_user Gerente", "type txt_password wrong");
            Assert.Contains("intento 1 de 3", Do("tap cmd_login"));
            Do("tap cmd_login");
            // The third denial in a row locks the user and shows a dialog instead of a fourth
            // attempt.
            var screen = Do("tap cmd_login");
            Assert.Contains("-- dialog", screen);
            Assert.Contains("bloquead", screen);

            // Once locked, even the right password stays on LoginActivity and adds no server
            // session, which the count taken here proves.
            var sessions = Server.State.Sessions.Count;
            Do("tap btnAccept", "type txt_password Gerente123", "tap cmd_login");
            Assert.StartsWith("== LoginActivity", Device.Screen());
            Assert.Equal(sessions, Server.State.Sessions.Count);
        }

        [Fact]
        public void InactivityReturnsToLoginWithTheInactivityMessage()
        {
            LogIn();

            // Restarting the inactivity timer with 0 makes the following wait of 300 long enough
            // to expire it.
            App.Instance.InitTimer(0);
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

            // Expected cases are that "1.1.0" and "101" prompt an update and "1.0.0" does not.
            Assert.Equal(asks, screen.Contains("btnAccept Button \"Actualizar\""));
        }

        [Fact]
        public void UpdateOpensTheStoreAndNoSkipIsOfferedAfterTheSkipWindow()
        {
            Server.State.StoreVersion = "1.1.0";

            Assert.Contains("btnCancel Button \"Omitir\"", Device.Start());
            Assert.Contains("details?id=com.obrivik.mob.pro", Do("tap btnAccept"));

            // Storing a skip date seven days back puts it outside the skip window, so the next
            // start offers only "Actualizar".
            App.Instance.ServiceLocator.Get<IStorageService>().SetDateTime(DateTime.Now.AddDays(-7), Constants.KEY_DATETIME_SKIP_UPDATE);
            var screen = Device.Start();
            Assert.Contains("btnAccept Button \"Actualizar\"", screen);
            Assert.DoesNotContain("Omitir", screen);
        }
    }
}
