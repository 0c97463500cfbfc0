using System.Linq;
using Android.App;
using Android.Content;
using Android.Webkit;
using Xunit;

namespace OBRIVIK.MOB.PRO.Tests
{
    public class ContactFaqTests : DeviceTest
    {
        private static string LastIntent => Host.StartedIntents.LastOrDefault()?.ToString();

        [Fact]
        public void ContactWritesAndCallsOnlyOnceTheCallIsAllowed()
        {
            Device.Start();
            var screen = Do("tap cmd_contact");
            Assert.StartsWith("== ContactActivity \"Contacto\"", screen);
            Assert.Contains("mail TextView \"contacto@obrivik.mx\"", screen);
            Assert.Contains("phoneNumber TextView \"800 000 0000\"", screen);

            Do("tap mail");
            Assert.Equal("android.intent.action.SENDTO mailto:contacto@obrivik.mx", LastIntent);

            var intents = Host.StartedIntents.Count;
            Assert.Contains("btnAccept Button \"Permitir\"", Do("tap phoneNumber"));
            Do("tap btnCancel");
            Assert.Equal(intents, Host.StartedIntents.Count);
            Do("tap phoneNumber", "tap btnAccept");
            Assert.Equal("android.intent.action.CALL tel:800 000 0000", LastIntent);

            Assert.StartsWith("== LoginActivity", Do("back"));
        }

        [Fact]
        public void FaqShowsTheServersPageAndItsMenuOpensCopiesAndSharesIt()
        {
            Device.Start();
            var screen = Do("tap cmd_faqButton");
            var url = Server.BaseUrl + "faq";
            Assert.StartsWith("== FaqActivity \"Preguntas frecuentes\"", screen);
            Assert.Contains($"webView WebView {url} ", screen);
            Assert.Contains("¿Cómo bloqueo una tarjeta?", screen);

            Do("menu 0");
            Assert.Equal("android.intent.action.VIEW " + url, LastIntent);
            Do("menu 1");
            var clipboard = (ClipboardManager)Host.CurrentActivity.GetSystemService(Context.ClipboardService);
            Assert.Equal(url, clipboard.PrimaryClip.Text);
            Do("menu 2");
            var share = (Intent)Host.StartedIntents.Last().Extras[Intent.ExtraIntent];
            Assert.Equal("android.intent.action.SEND " + url, share.ToString());

            Assert.StartsWith("== LoginActivity", Do("back"));
        }

        [Fact]
        public void BackReturnsThroughTheFaqPagesBeforeLeaving()
        {
            Device.Start();
            Do("tap cmd_faqButton");
            Host.Act(() => ((WebView)Device.Find("webView")).FollowLink(Server.BaseUrl + "store"));
            Assert.Contains($"webView WebView {Server.BaseUrl}store ", Device.Screen());

            var screen = Do("back");
            Assert.StartsWith("== FaqActivity", screen);
            Assert.Contains("¿Cómo bloqueo una tarjeta?", screen);
            Assert.StartsWith("== LoginActivity", Do("back"));
        }

        [Fact]
        public void FaqLinkIsHiddenWhenTheServerHasNoPageForTheApp()
        {
            Server.Settings.ApplicationIdentifier = "OTRA";

            var screen = Device.Start();

            Assert.Contains("cmd_faqButton TextView \"Preguntas frecuentes\" hidden", screen);
            Assert.Contains("cmd_contact TextView \"Contacto\"\n", screen);
        }
    }
}
