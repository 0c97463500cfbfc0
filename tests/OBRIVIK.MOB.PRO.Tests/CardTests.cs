/*
 * Drives the card screens through the device stub against the replacement server, then checks both
 * the screen text and the server's state. Identifier and List log in and reach the card detail or
 * the card list from Home. AddCards and AddSecondPage add to Server.State.Cards, so a test calls
 * them before List or Identifier loads the cards. Rows reduces a list screen to its comma-joined
 * first column, so searches and orderings compare as one string. Until polls while the app's
 * timers run, for results that appear later.
 */
using System;
using System.Linq;
using Android.App;
using Newtonsoft.Json;
using OBRIVIK.MOB.PRO.Droid.Activities;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Stubs;
using Xunit;

namespace OBRIVIK.MOB.PRO.Tests
{
    public class CardTests : DeviceTest
    {
        /// <summary>
        /// Reads the server's copy on each call, so it shows what the app's requests changed. First
        /// throws, failing the test, when no card has that identifier.
        /// </summary>
        CardDTO Card(string identifier) => Server.State.Cards.First(c => c.IdentifierNumber == identifier);

        /// <summary>
        /// Account 101's balance as the server holds it now; tests compare it before and after an
        /// action to prove whether a request was sent.
        /// </summary>
        double Account => Server.State.Accounts.First(a => a.CorporateLevelIdentifier == 101).CorporateLevelAvailableBalance;

        /// <summary>
        /// Home, account 101, search by the vehicle identifier.
        /// </summary>
        string Identifier(string identifier)
        {
            LogIn();
            // Do returns only the screen after the last command. Here that is the screen after the
            // results tap: the card detail when one card matches, or the pre-filter screen with
            // its message when none does.
            return Do("item accountListView 0", $"type vehicleIdentifier {identifier}", "tap seeResultsButtonsText");
        }

        /// <summary>
        /// Home, account 101, search by status row and cost centre row: the card list.
        /// </summary>
        string List(int status, int costCenter = 0)
        {
            LogIn();
            // status and costCenter are row positions in the two lists, not status or cost centre
            // identifiers. The server's data decides what each row means.
            return Do("item accountListView 0", "item searchCriteriaList 1", $"item filteredCostCenterList {costCenter}", $"item cardStatusList {status}", "tap seeResultsButtonsText");
        }

        /// <summary>
        /// More active cards in FLOTA NORTE, copies of ECO-01.
        /// </summary>
        void AddCards(params (string Identifier, string Number, string Plate, double Balance)[] cards)
        {
            foreach (var (identifier, number, plate, balance) in cards)
            {
                // The JSON round trip gives a new object, so setting the four fields below leaves
                // ECO-01 unchanged. The copy keeps ECO-01's other fields, such as its status and
                // cost centre.
                var card = JsonConvert.DeserializeObject<CardDTO>(JsonConvert.SerializeObject(Card("ECO-01")));
                (card.IdentifierNumber, card.CardNumber, card.VehicleTag, card.AvailableBalance) = (identifier, number, plate, balance);
                // Only cards in server state before the list loads are listed, so this runs before
                // List.
                Server.State.Cards.Add(card);
            }
        }

        /// <summary>
        /// 251 more, so the list takes a second page.
        /// </summary>
        void AddSecondPage() => AddCards(Enumerable.Range(0, 251).Select(i => ($"P-{i:000}", $"50621199{i:00000000}", $"PL-{i:000}", 1.0)).ToArray());

        /// <summary>
        /// A card the server fails on whenever it is sent.
        /// </summary>
        class Unsendable : CardDTO
        {
            /// <summary>
            /// Newtonsoft reads public getters when it serializes, so any attempt to serialize this
            /// card throws. A response that includes it fails on every try.
            /// </summary>
            public string Fault => throw new InvalidOperationException("not sent");
        }

        /// <summary>
        /// Two more: each ordering gives its own sequence.
        /// </summary>
        void AddCards() => AddCards(("ECO-07", "5062110000000003", "ZZZ-0001", 9000.0), ("ECO-08", "5062110000000100", "AAA-1111", 3000.0));

        /// <summary>
        /// The screen once it shows the text, while the app's own timers run (at most 5 s).
        /// </summary>
        string Until(string text)
        {
            var screen = Device.Screen();
            // At most 50 waits of 100 ms, about 5 s. The last screen is returned even if the text
            // never appeared, so the caller's assert reports the failure.
            for (var i = 0; i < 50 && !screen.Contains(text); i++)
            {
                screen = Do("wait 100");
            }

            return screen;
        }

        /// <summary>
        /// Keeps lines that start with four spaces and "[" and contain " | ", then takes the text
        /// between "] " and the first " | ". For example, "    [0] ECO-01 | ..." gives "ECO-01".
        /// </summary>
        static string Rows(string screen) => string.Join(",", screen.Split('\n').Where(l => l.StartsWith("    [") && l.Contains(" | ")).Select(l => l.Split(" | ")[0].Split("] ")[1]));

        [Fact]
        public void IdentifierOfOneCardOpensItsDetail()
        {
            var screen = Identifier("ECO-01");

            Assert.StartsWith("== CardDetailActivity", screen);
            // The card number is shown in groups of four, joined to the plate by " | ".
            Assert.Contains("cardTagTextView TextView \"5062 1100 0000 0011 | ABC-1234\"", screen);
            Assert.Contains("balanceCentsTextView TextView \"1,500.00 \"", screen);
        }

        [Fact]
        public void IdentifierOfNoCardShowsTheMessage()
        {
            var screen = Identifier("ECO-99");

            Assert.StartsWith("== PreCardFilterActivity", screen);
            Assert.Matches("noRecordsFound TextView \"[^\"]+\"", screen);
            // With nothing found, the results button stays disabled, so the user cannot leave for
            // an empty list.
            Assert.Contains("seeResultsButtonsText Button \"Ver resultados\" disabled", screen);
        }

        /// <summary>
        /// Each case gives the status row, the cost centre row and the expected first column. For
        /// status row 2 that column holds the text Cancelada, not an identifier.
        /// </summary>
        [Theory]
        [InlineData(0, 0, "ECO-01")]
        [InlineData(1, 0, "ECO-03")]
        [InlineData(2, 0, "Cancelada")]
        [InlineData(3, 1, "ECO-06")]
        public void StatusAndCostCentreListTheCardsOfThatStatus(int status, int costCenter, string rows)
        {
            var screen = List(status, costCenter);

            Assert.Equal(rows, Rows(screen));
            // Each status and cost centre pair in these cases matches exactly one card.
            Assert.Contains("\"1 resultados\"", screen);
        }

        /// <summary>
        /// "zzz" matches only ECO-07's plate ZZZ-0001, whatever the case. "0100" matches only
        /// ECO-08's number ending 0100. "eco-0" matches all three identifiers, listed in ascending
        /// balance order: 1,500, 3,000 and 9,000.
        /// </summary>
        [Theory]
        [InlineData("zzz", "ECO-07")]
        [InlineData("0100", "ECO-08")]
        [InlineData("eco-0", "ECO-01,ECO-08,ECO-07")]
        public void SearchMatchesNameNumberOrPlate(string text, string rows)
        {
            AddCards();
            List(0);

            Assert.Equal(rows, Rows(Do($"type cardListSetSearchEditText {text}")));
        }

        /// <summary>
        /// Traced expectations: balances are 1,500 (ECO-01), 3,000 (ECO-08) and 9,000 (ECO-07).
        /// Card numbers ending ...003, ...011 and ...100 give ECO-07, ECO-01, ECO-08. Plates AAA,
        /// ABC and ZZZ give ECO-08, ECO-01, ECO-07.
        /// </summary>
        [Theory]
        [InlineData(0, "Saldo menor a mayor", "ECO-01,ECO-08,ECO-07")]
        [InlineData(1, "Saldo mayor a menor", "ECO-07,ECO-08,ECO-01")]
        [InlineData(2, "Identificador", "ECO-01,ECO-07,ECO-08")]
        [InlineData(3, "Número de tarjeta", "ECO-07,ECO-01,ECO-08")]
        [InlineData(4, "Placa", "ECO-08,ECO-01,ECO-07")]
        public void EachOrderingSortsTheList(int choice, string text, string rows)
        {
            AddCards();
            List(0);

            // Opens the ordering dialog, picks the row for choice and confirms with buttonText.
            var screen = Do("tap cardListResultOrderBy", $"item optionList {choice}", "tap buttonText");

            Assert.StartsWith("== CardListActivity", screen);
            Assert.Contains($"cardListResultOrderTextView TextView \"{text}\"", screen);
            Assert.Equal(rows, Rows(screen));
        }

        [Fact]
        public void FilterByPlateAsksTheServerAndShowsTheTag()
        {
            AddCards();
            List(0);

            var screen = Do("menu ihm_filter", "type plateNumber abc", "tap filterButtonText");

            Assert.Equal("ECO-01", Rows(screen));
            // The filter text stays on screen as a tag row, so the user can see the filter is
            // active.
            Assert.Contains("[1] abc", screen);
        }

        [Fact]
        public void AFilterAfterAnOrderingLoadsEveryPage()
        {
            AddSecondPage();
            List(0);

            // All 251 added plates start with "PL-" and ECO-01's does not. A count of 251
            // therefore shows that the filter loaded every page after the ordering, not only the
            // first.
            var screen = Do("tap cardListResultOrderBy", "item optionList 1", "tap buttonText", "menu ihm_filter", "type plateNumber PL-", "tap filterButtonText");

            Assert.Contains("\"251 resultados\"", screen);
            // Opening the first row proves the list is usable once loading ends.
            Assert.StartsWith("== CardDetailActivity", Do("item cardListViewList 0"));
        }

        [Fact]
        public void TwoLoadsAtOnceListEachCardOnceAndEndLoading()
        {
            AddSecondPage();
            // The counter line is saved before the double load; seeing it unchanged later shows no
            // card was counted twice.
            var counter = List(0).Split('\n').First(l => l.Contains("resultados"));
            var list = ((CardListActivity)Host.CurrentActivity).ViewModel;

            // Both refreshes start inside one Host.Act, so the second begins before the first
            // finishes.
            Host.Act(() =>
            {
                list.OnRefreshCardList();
                list.OnRefreshCardList();
            });

            Assert.Contains(counter, Device.Screen());
            Assert.StartsWith("== CardDetailActivity", Do("item cardListViewList 0"));
        }

        [Fact]
        public void APageThatKeepsFailingIsToldAndTheCardsHeldStayUsable()
        {
            AddSecondPage();
            // A second card copied from P-250 but typed as Unsendable. The page that holds it can
            // never be served, while the other pages can.
            Server.State.Cards.Add(JsonConvert.DeserializeObject<Unsendable>(JsonConvert.SerializeObject(Card("P-250"))));
            List(0);

            // The error appears only after the app's own timers run, so the test polls for it
            // rather than reading the screen once.
            Assert.Contains("Ocurrió un error", Until("Ocurrió un error"));
            Do("tap btnAccept");
            // After the error is accepted, the cards already loaded still open their detail.
            Assert.StartsWith("== CardDetailActivity", Do("item cardListViewList 0"));
        }

        [Fact]
        public void LockingAnActiveCardBlocksItOnTheServerAndDropsItFromTheActiveList()
        {
            List(0);
            // In row 0 the only active card is ECO-01, so the first row is the card locked here.
            Do("item cardListViewList 0", "tap switchImageView", "tap spinnerContent");
            // Reason row 1 reaches the server as reason 12, as the assert below checks.
            Do("item spinnerListContent 1", "tap blockCardButton");
            var screen = Until("switchTextView TextView \"Tarjeta bloqueada\"");

            Assert.Equal((int)CardStatus.Blocked, Card("ECO-01").StatusIdentifier);
            Assert.Equal(12, Card("ECO-01").CardStatusReasonIdentifier);
            Assert.Contains("cardStatusTextView TextView \"Bloqueada\"", screen);
            // Going back reloads the active list. ECO-01 is now blocked, so the list is empty and
            // its plate is gone.
            screen = Do("back");
            Assert.Contains("Sin resultados", screen);
            Assert.DoesNotContain("ABC-1234", screen);
        }

        [Fact]
        public void UnlockingABlockedCardMakesItActiveAgain()
        {
            // The same switch, reason and button steps as for locking, here applied to a blocked
            // card.
            Identifier("ECO-03");
            Do("tap switchImageView", "tap spinnerContent");
            Do("item spinnerListContent 1", "tap blockCardButton");
            var screen = Until("switchTextView TextView \"Tarjeta activa\"");

            Assert.Equal((int)CardStatus.Ok, Card("ECO-03").StatusIdentifier);
            Assert.Contains("cardStatusTextView TextView \"Disponible\"", screen);
        }

        /// <summary>
        /// The card changed on the server after it was opened, so the server refuses.
        /// </summary>
        [Theory]
        [InlineData(CardStatus.Cancelled, "tap switchImageView|tap spinnerContent|item spinnerListContent 1|tap blockCardButton", "correctamente")]
        [InlineData(CardStatus.Blocked, "tap assignCardButton|type assignBalanceEditText 25050|tap assignButton|tap btnAccept", "SuccessButton")]
        public void WhatTheServerRefusesIsNotShownAsDone(CardStatus status, string commands, string done)
        {
            // The detail is opened first, and then the server's status is changed, so the app
            // still holds the old state when it sends.
            Identifier("ECO-01");
            Card("ECO-01").StatusIdentifier = (int)status;
            var screen = Do(commands.Split('|'));

            Assert.DoesNotContain(done, screen);
            // The balance is still ECO-01's 1,500.00, so a refused assignment does not change the
            // shown balance.
            Assert.Contains("balanceCentsTextView TextView \"1,500.00 \"", screen);
        }

        [Fact]
        public void MasterLockCannotBeUndone()
        {
            Identifier("ECO-04");
            // A master-locked card offers only a dialog that names the administrador, with no
            // block button.
            var screen = Do("tap switchImageView");

            Assert.Contains("-- dialog", screen);
            Assert.Contains("administrador", screen);
            Assert.DoesNotContain("blockCardButton", screen);
        }

        [Fact]
        public void ACancelledCardShownCompleteKeepsTheDetailWithItsBalance()
        {
            LogIn();
            // Set between LogIn and the search; Identifier would log in and search in one call,
            // leaving no point to set it.
            ThemingHelper.CurrentTheme.Settings.CompleteCancelledCard = true;
            var screen = Do("item accountListView 0", "type vehicleIdentifier ECO-05", "tap seeResultsButtonsText");

            Assert.Contains("cardStatusTextView TextView \"Cancelada\"", screen);
            Assert.Contains("balanceCentsTextView TextView \"0.00 \"", screen);
            Assert.Contains("switchImageView", screen);
            // With the setting on, the cancelled card shows its detail and switch instead of the
            // description text.
            Assert.DoesNotContain("descriptionCardTextView", screen);
        }

        [Fact]
        public void AssigningToAnAccumulativeCardAddsToItAndTakesFromTheAccountUpToHome()
        {
            List(0);
            // The amount is typed in cents: 25050 is 250.50.
            Do("item cardListViewList 0", "back", "item cardListViewList 0", "tap assignCardButton", "type assignBalanceEditText 25050");
            Assert.Contains("$250.50 MXN", Do("tap assignButton"));
            var screen = Do("tap btnAccept");

            // The card accumulates, so 1,500 + 250.50 = 1,750.5, and account 101 falls from 50,000
            // to 49,749.5.
            Assert.Equal(1750.5, Card("ECO-01").AvailableBalance);
            Assert.Equal(49749.5, Account);
            Assert.Contains("balanceCentsTextView TextView \"1,750.50 \"", screen);
            Assert.Contains("SuccessButton", screen);
            Do("tap SuccessButton");
            // After the success button, the test waits for the detail again before going back to
            // the list and then to Home.
            Until("switchImageView");
            Assert.Contains("$1,750.50 MXN", Do("back"));
            Assert.Contains("$49,749.50 MXN", Do("back", "back"));
        }

        [Fact]
        public void AssignFlowOpensThePanelAndANonAccumulativeCardGetsItsNewBalance()
        {
            LogIn("norte", "Norte123");
            // This user reaches the card list through Home's assignButton shortcut.
            Do("tap assignButton", "item searchCriteriaList 1", "item filteredCostCenterList 0", "tap seeResultsButtonsText");
            var screen = Do("item cardListViewList 0", "type assignBalanceEditText 100000");
            // Typing 100000 asks for a new balance of 1,000.00. The app shows an assignment of
            // 400.00, the difference from the card's current balance.
            Assert.Contains("asignación de $400.00 MXN", screen);
            Assert.Contains("$400.00 MXN", Do("tap assignButton"));
            Do("tap btnAccept");

            // The card is set to 1,000, not increased by it. Account 201 is charged only the 400
            // difference, ending at 7,600.
            Assert.Equal(1000, Card("NTE-01").AvailableBalance);
            Assert.Equal(7600, Server.State.Accounts.First(a => a.CorporateLevelIdentifier == 201).CorporateLevelAvailableBalance);
        }

        /// <summary>
        /// Typed values are cents. 0.99 is refused and 1.00 accepted. With 50,000 in the account,
        /// 50,000.00 passes and 50,000.01 fails. With 300,000, 131,072.01 passes but 200,000.01
        /// fails. Without AccountBalance, 200,000.00 passes against a 1,000 account. For ECO-02 the
        /// limit sits at 50,800.00.
        /// </summary>
        [Theory]
        [InlineData("ECO-01", 50000, true, "99", false)]
        [InlineData("ECO-01", 50000, true, "100", true)]
        [InlineData("ECO-01", 50000, true, "5000000", true)]
        [InlineData("ECO-01", 50000, true, "5000001", false)]
        [InlineData("ECO-01", 300000, true, "20000001", false)]
        [InlineData("ECO-01", 300000, true, "13107201", true)]
        [InlineData("ECO-01", 1000, false, "20000000", true)]
        [InlineData("ECO-02", 50000, true, "5080000", true)]
        [InlineData("ECO-02", 50000, true, "5080001", false)]
        public void AmountsOutsideTheLimitsAreRefusedBeforeSending(string card, double account, bool accountBalance, string typed, bool accepted)
        {
            Server.State.Accounts.First(a => a.CorporateLevelIdentifier == 101).CorporateLevelAvailableBalance = account;
            if (!accountBalance)
            {
                // Removing the permission turns off the check against the account balance, as the
                // case with only 1,000 in the account shows.
                Server.State.Roles.First(r => r.RoleIdentification == 10).Permissions.Remove(UserPermission.AccountBalance);
            }
            Identifier(card);
            // For example, "13107201" becomes "$131,072.01 MXN".
            var amount = $"${double.Parse(typed) / 100:#,##0.00} MXN";

            var screen = Do("tap assignCardButton", $"type assignBalanceEditText {typed}", "enter assignBalanceEditText");

            Assert.Equal(accepted, screen.Contains("-- dialog"));
            Assert.Equal(accepted, !screen.Contains("assignButton Button \"ASIGNAR SALDO\" disabled"));
            // The dialog amount is checked only for ECO-01, whose amount shown equals the amount
            // typed.
            if (accepted && card == "ECO-01")
            {
                Assert.Contains(amount, screen);
            }
            // Entering an amount only confirms it in a dialog, so the account is never charged
            // here.
            Assert.Equal(account, Account);
        }

        [Fact]
        public void TransactionsOfTheCardAreShownAndSearched()
        {
            for (var i = 0; i < 10; i++)
            {
                // Ten transactions on ECO-01's card number, dated 3 to 12 days back.
                Server.State.Transactions.Add(new TransactionEntry { CardNumber = "5062110000000011", AuthorizationRequestIdentifier = 910000 + i, TransactionAmount = 10 + i, TransactionTime = DateTime.UtcNow.AddDays(-3 - i) });
            }
            Identifier("ECO-01");

            var screen = Do("tap transactionsTextView");
            Assert.Contains("-$650.00 MXN", screen);
            // The detail shows only part of the history; the full list has entries it leaves out.
            Assert.DoesNotContain("-$300.00 MXN", screen);

            screen = Do("tap allTransactionsButton");
            Assert.StartsWith("== TransactionListActivity", screen);
            Assert.Contains("-$1,200.00 MXN", screen);
            screen = Do("type transactionSearchEditText 650");
            Assert.Contains("-$650.00 MXN", screen);
            Assert.DoesNotContain("-$420.50 MXN", screen);
            // Back from the full transaction list returns to the card detail.
            Assert.StartsWith("== CardDetailActivity", Do("back"));
        }
    }
}
