/*
 * Logs in through DeviceTest and checks Home's account tab, balances and refresh, the per-user
 * configuration times, both rating flows, the progress indicator and logout. Many tests change
 * Server.State after login and then refresh or navigate, to show when the app reloads; those
 * changes are made under a lock on Server.State. Storage resolves the app's storage service, so
 * tests can read or set times directly.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using Xunit;

namespace OBRIVIK.MOB.PRO.Tests
{
    public class HomeTests : DeviceTest
    {
        /// <summary>
        /// Resolved on every read from the running app's locator, so it reflects the current user's
        /// settings.
        /// </summary>
        private static IStorageService Storage => App.Instance.ServiceLocator.Get<IStorageService>();

        [Fact]
        public void HomeShowsTheAccountsTabsAndBalancesTheServerHolds()
        {
            var screen = LogIn();

            Assert.StartsWith("== HomeActivity \"Inicio\"", screen);
            Assert.Contains("tabLayout TabLayout *Cuentas | Estaciones | Más", screen);
            Assert.Contains("[0] TD | TRANSPORTES DEL VALLE | $50,000.00 MXN", screen);
            Assert.Contains("[1] TD | TRANSPORTES DEL VALLE REPARTO | $12,500.50 MXN", screen);
            Assert.Contains("noAccounts TextView \"No tienes cuentas\" hidden", screen);

            Assert.Contains("== HomeActivity \"Más\"", Do("item viewPager 2"));
            Assert.Contains("tabLayout TabLayout Cuentas | Estaciones | *Más", Device.Screen());
            Assert.Contains("logoutButton Button \"Cerrar sesión\"", Device.Screen());
            Assert.Contains("== HomeActivity \"Inicio\"", Do("item tabLayout 0"));
        }

        [Fact]
        public void PullToRefreshShowsABalanceChangedOnTheServer()
        {
            LogIn();
            // The app may be reading server state at the same time, so the change is made under
            // the lock.
            lock (Server.State)
            {
                Server.State.Accounts.First(a => a.CorporateLevelIdentifier == 101).CorporateLevelAvailableBalance = 41000.25;
            }

            Assert.Contains("TRANSPORTES DEL VALLE | $41,000.25 MXN", Do("refresh swipeRefreshLayout"));
        }

        [Fact]
        public void RefreshWithoutTheServerKeepsTheAccounts()
        {
            LogIn();
            Server.Stop();

            // A refresh with the server stopped shows the offline message and keeps the accounts
            // already loaded. The server restarts before the asserts.
            var screen = Do("refresh swipeRefreshLayout");
            Server.Start();

            Assert.Contains("Sin conexión a internet", screen);
            Assert.Contains("[1] TD | TRANSPORTES DEL VALLE REPARTO | $12,500.50 MXN", screen);
        }

        /// <summary>
        /// Only when a card was locked does the return to Home reload the accounts and pick up the
        /// new 41,000.25 balance.
        /// </summary>
        [Theory]
        [InlineData(true, "$41,000.25")]
        [InlineData(false, "$50,000.00")]
        public void BackFromThePreCardFilterReloadsTheAccountsOnlyWhenACardChanged(bool changed, string balance)
        {
            LogIn();
            Do("item accountListView 0", "type vehicleIdentifier ECO-01", "tap seeResultsButtonsText");
            if (changed)
            {
                // The user locks the card; the success message closes after 3 s.
                Do("tap switchImageView", "tap spinnerContent", "item spinnerListContent 1", "tap blockCardButton", "wait 3100");
            }

            lock (Server.State)
            {
                Server.State.Accounts.First(a => a.CorporateLevelIdentifier == 101).CorporateLevelAvailableBalance = 41000.25;
            }

            // Two backs go from the card detail to the pre-filter screen and then to Home.
            var screen = Do("back", "back");

            Assert.StartsWith("== HomeActivity", screen);
            Assert.Contains($"TRANSPORTES DEL VALLE | {balance} MXN", screen);
        }

        /// <summary>
        /// Cases: the number of accounts to keep, whether amounts are allowed, and whether the
        /// assign shortcut is expected. Only gerente with exactly one account gets it; consulta
        /// does not, even with one account.
        /// </summary>
        [Theory]
        [InlineData("gerente", "Gerente123", 2, true, false)]
        [InlineData("gerente", "Gerente123", 1, true, true)]
        [InlineData("gerente", "Gerente123", 0, true, false)]
        [InlineData("gerente", "Gerente123", 2, false, false)]
        [InlineData("consulta", "Consulta123", 1, true, false)]
        public void OneAccountWithBalanceAssignmentGetsTheShortcutAndAmountsNeedTheirPermission(string user, string password, int accounts, bool amounts, bool shortcut)
        {
            if (!amounts)
            {
                // Removed from every role before login, so the first Home load already lacks
                // amounts.
                Server.State.Roles.ForEach(r => r.Permissions.Remove(UserPermission.AccountListAccountAmount));
            }

            LogIn(user, password);
            lock (Server.State)
            {
                var kept = Server.State.Users.First(u => u.Login == user).Accounts;
                // Keeps the user's first accounts entries. For example, with 0 every account goes
                // and Home shows noAccounts; the refresh then shows the trimmed list.
                kept.RemoveRange(accounts, kept.Count - accounts);
            }

            var screen = Do("refresh swipeRefreshLayout");

            Assert.Equal(accounts, screen.Split('\n').Count(l => l.Contains("] TD | ")));
            Assert.Equal(shortcut, screen.Contains("Asignar saldo"));
            // MXN appears only when amounts are allowed and at least one account is listed.
            Assert.Equal(amounts && accounts > 0, screen.Contains("MXN"));
            Assert.Equal(accounts == 0, screen.Contains("noAccounts TextView \"No tienes cuentas\"\n"));
            if (shortcut)
            {
                Assert.StartsWith("== PreCardFilterActivity", Do("tap assignButton"));
            }
        }

        [Fact]
        public void ConfigurationKeepsBothTimes()
        {
            LogIn();
            var screen = Do("item tabLayout 2", "tap configurationLayout");
            Assert.StartsWith("== ConfigurationActivity \"Configuración\"", screen);
            // Both lists start at row 0: 3 minutes of inactivity and a 15-minute lock.
            Assert.Contains("[0] 3 minutos | radiobutton_active", screen);
            Assert.Contains("[0] 15 minutos | radiobutton_active", screen);

            // Row 1 of inactivity and row 2 of the lock are chosen; reopening shows 5 and 60
            // minutes kept.
            Do("item settingsInactivityDataLinearLayout 1", "item settingsSessionLockDataLinearLayout 2", "back");
            screen = Do("tap configurationLayout");

            Assert.Contains("[1] 5 minutos | radiobutton_active", screen);
            Assert.Contains("[2] 60 minutos | radiobutton_active", screen);
            Assert.Contains("[0] 3 minutos | radiobutton_inactive", screen);
        }

        [Fact]
        public void ChosenMinutesReachTheInactivityTimerAndTheLoginLock()
        {
            LogIn();
            Do("item tabLayout 2", "tap configurationLayout", "item settingsInactivityDataLinearLayout 1", "item settingsSessionLockDataLinearLayout 1");
            // Inactivity row 1 is 5 minutes.
            Assert.Equal(5, Storage.InactivityTime);

            // Together with the tap below, this is three failed logins in a row. The lock message
            // then uses the chosen lock row of 30 minutes.
            Do("back", "tap logoutButton", "type txt_user gerente", "type txt_password wrong", "tap cmd_login", "tap cmd_login");
            var screen = Do("tap cmd_login");

            Assert.Contains("Tu cuenta se bloqueó por 30 minutos.", screen);
        }

        [Fact]
        public void TimesAreKeptPerUser()
        {
            LogIn();
            // Row 2 is chosen for gerente only; the next user starts from the default.
            Do("item tabLayout 2", "tap configurationLayout", "item settingsInactivityDataLinearLayout 2", "back", "tap logoutButton");

            Do("type txt_user consulta", "type txt_password Consulta123", "tap cmd_login", "finger ok");
            Assert.Equal(3, Storage.InactivityTime);
            Assert.Contains("[0] 3 minutos | radiobutton_active", Do("item tabLayout 2", "tap configurationLayout"));

            Do("back", "tap logoutButton", "type txt_user gerente", "type txt_password Gerente123", "tap cmd_login", "finger ok");
            // gerente's row 2 comes back as 10 minutes after consulta's session.
            Assert.Equal(10, Storage.InactivityTime);
        }

        [Fact]
        public void RateAppSendsStarsAndCommentToTheServerAndShowsTheRatingGiven()
        {
            LogIn();
            var screen = Do("item tabLayout 2", "tap rateAppLayout");
            Assert.StartsWith("== RateAppActivity", screen);
            Assert.Contains("sendButtonText Button \"Enviar\" disabled", screen);
            // Sending before any star is chosen does nothing, because the button is disabled.
            Assert.Contains("is disabled", Do("tap sendButtonText"));

            // Row 3 is the fourth star, so the server records a rating of 4.
            Assert.Contains("subtitle TextView \"¡Excelente!\"", Do("item stars 3"));
            screen = Do("type commentsText Muy útil", "tap sendButtonText");

            var rating = Server.State.Ratings.Single();
            Assert.Equal(4, rating.Rate);
            Assert.Equal("Muy útil", rating.Comments);
            Assert.Contains("storeSection LinearLayout\n", screen);
            // Skipping the store step shows the rated version.
            Assert.Contains("appVersion TextView \"Versión calificada 1.0.0\"", Do("tap skipStoreButtonText"));

            screen = Do("back", "tap rateAppLayout");
            Assert.Contains("ratingSection LinearLayout\n", screen);
            Assert.Contains("appVersion TextView \"Versión calificada 1.0.0\"", screen);
            Assert.Contains("ratedComment TextView \"Muy útil\"", screen);
        }

        [Theory]
        [InlineData(1, "Lo sentimos")]
        [InlineData(3, "Podemos mejorar")]
        public void ALowRatingThanksWithoutAskingForTheStore(int stars, string subtitle)
        {
            LogIn();
            Do("item tabLayout 2", "tap rateAppLayout");

            // Star rows start at 0, so stars - 1 picks the star.
            Assert.Contains($"subtitle TextView \"{subtitle}\"", Do($"item stars {stars - 1}"));
            var screen = Do("tap sendButtonText");

            Assert.Equal(stars, Server.State.Ratings.Single().Rate);
            Assert.Contains("ratingSection LinearLayout\n", screen);
            Assert.Contains("storeSection LinearLayout hidden", screen);
            Assert.Contains("¡Gracias por tu calificación!", screen);
            // A low rating opens no store dialog later, even after the 3 s the thanks stay up.
            Assert.DoesNotContain("-- dialog", Do("wait 3100"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RateDialogShowsOnHomeAfterTheCardListUntilRatedOrSkipped(bool rate)
        {
            LogIn();
            // Set after login, so only visiting the card list and coming back to Home triggers the
            // dialog.
            App.Instance.NeedShowRateModal = true;

            var screen = Do("item accountListView 0", "back");
            Assert.Contains("txtTitle TextView \"¿Te gusta la app?\"", screen);
            Assert.Contains("btnAccept Button \"Enviar\" disabled", screen);

            if (rate)
            {
                Do("item ll_Stars 4", "type txtEditText Excelente servicio", "tap btnAccept");
                // The second accept opens the store page for the app.
                Assert.Contains("details?id=com.obrivik.mob.pro", Do("tap btnAccept"));
                var rating = Server.State.Ratings.Single();
                Assert.Equal(5, rating.Rate);
                Assert.Equal("Excelente servicio", rating.Comments);
            }
            else
            {
                Do("tap btnCancel");
                Assert.Empty(Server.State.Ratings);
            }

            // After rating or skipping, the same visit no longer shows the dialog.
            Assert.DoesNotContain("-- dialog", Do("item accountListView 0", "back"));
        }

        [Fact]
        public void SendingFromTheRateDialogEndsItsTask()
        {
            LogIn();
            Task rating = null;
            // The task is captured inside Host.Run so the test can check that sending completes
            // it.
            Host.Run(() => rating = App.Instance.ServiceLocator.Get<IHudService>().ShowRatingDialogAsync());

            Do("item ll_Stars 0", "tap btnAccept");

            Assert.True(rating.IsCompleted);
        }

        [Fact]
        public void ProgressHiddenWhileItsScreenClosesShowsAgainOnTheNext()
        {
            LogIn();
            Do("item accountListView 0");
            var hud = App.Instance.ServiceLocator.Get<IHudService>();
            Host.Run(() =>
            {
                // The progress is hidden while the card screen is closing, so it has to show again
                // on Home, the next screen.
                hud.ShowProgressAsync();
                App.Instance.NavigationService.PopAsync<HomeViewModel>();
                hud.HideProgressAsync();
            });

            Host.Run(() => hud.ShowProgressAsync());

            var screen = Device.Screen();
            Assert.StartsWith("== HomeActivity", screen);
            Assert.Contains("lav_ProgressIndicator", screen);
        }

        [Fact]
        public void LogoutReturnsToLoginWithoutTheFingerprintAndClearsHome()
        {
            LogIn();

            var screen = Do("item tabLayout 2", "tap logoutButton");

            Assert.StartsWith("== LoginActivity", screen);
            Assert.DoesNotContain("-- fingerprint", screen);

            // No inactivity logout once logged out, however short the time.
            Storage.InactivityTime = 0;
            Assert.DoesNotContain("inactividad", Do("type txt_user gerente", "wait 300"));
            // Back from login after logout does not return to Home.
            Assert.DoesNotContain("HomeActivity", Do("back"));
        }
    }
}
