/*
 * Opens the contact and FAQ screens from the login screen without logging in. It checks the
 * intents the device stub records as "->" lines and the FAQ page the server provides. The last
 * test changes the server's application identifier before start-up to show that the FAQ link
 * depends on the server.
 */
using Android.App;
using Android.Webkit;
using Xunit;

namespace OBRIVIK.MOB.PRO.Tests
{
    public class ContactFaqTests : DeviceTest
    {
        [Fact]
        public void ContactWritesAndCallsOnlyOnceTheCallIsAllowed()
        {
            Device.Start();
            var screen = Do("tap cmd_contact");
            Assert.StartsWith("== ContactActivity \"Contacto\"", screen);
            Assert.Contains("mail TextView \"contacto@obrivik.mx\"", screen);
            Assert.Contains("phoneNumber TextView \"800 000 0000\"", screen);

            Assert.Contains("-> android.intent.action.SENDTO mailto:contacto@obrivik.mx\n", Do("tap mail"));

            screen = Do("tap phoneNumber");
            Assert.Contains("btnAccept Button \"Permitir\"", screen);
            // Cancelling the permission dialog sends no intent, neither when the dialog opens nor
            // after it closes.
            Assert.DoesNotContain("->", screen + Do("tap btnCancel"));
            // The call goes out only after the user allows it, with the number as shown.
            Assert.Contains("-> android.intent.action.CALL tel:800 000 0000\n", Do("tap phoneNumber", "tap btnAccept"));

            Assert.StartsWith("== LoginActivity", Do("back"));
        }

        [Fact]
        public void FaqShowsTheServersPageAndItsMenuOpensCopiesAndSharesIt()
        {
            Device.Start();
            var screen = Do("tap cmd_faqButton");
            // The page address comes from the server's base URL, so the assertions hold for any
            // port the server picks.
            var url = Server.BaseUrl + "faq";
            Assert.StartsWith("== FaqActivity \"Preguntas frecuentes\"", screen);
            Assert.Contains($"webView WebView {url} ", screen);
            Assert.Contains("¿Cómo bloqueo una tarjeta?", screen);

            // Menu rows 0, 1 and 2 open, copy and share the same page address.
            Assert.Contains($"-> android.intent.action.VIEW {url}\n", Do("menu 0"));
            Assert.Contains($"-> clipboard \"{url}\"", Do("menu 1"));
            Assert.Contains($"-> android.intent.action.SEND {url}\n", Do("menu 2"));

            Assert.StartsWith("== LoginActivity", Do("back"));
        }

        [Fact]
        public void BackReturnsThroughTheFaqPagesBeforeLeaving()
        {
            Device.Start();
            Do("tap cmd_faqButton");
            // FollowLink runs inside Host.Act to move the web view to another page as a link
            // would.
            Host.Act(() => ((WebView)Device.Find("webView")).FollowLink(Server.BaseUrl + "store"));
            Assert.Contains($"webView WebView {Server.BaseUrl}store ", Device.Screen());

            // The first back steps back within the web view; only the second leaves the FAQ.
            var screen = Do("back");
            Assert.StartsWith("== FaqActivity", screen);
            Assert.Contains("¿Cómo bloqueo una tarjeta?", screen);
            Assert.StartsWith("== LoginActivity", Do("back"));
        }

        [Fact]
        public void FaqLinkIsHiddenWhenTheServerHasNoPageForTheApp()
        {
            // Set before Device.Start, so the server has no page for this identifier when the app
            // asks.
            Server.Settings.ApplicationIdentifier = "OTRA";

            var screen = Device.Start();

            Assert.Contains("cmd_faqButton TextView \"Preguntas frecuentes\" hidden", screen);
            // The line ends right after the text, so the contact link is not hidden.
            Assert.Contains("cmd_contact TextView \"Contacto\"\n", screen);
        }
    }
}
