using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Services;
using Xunit;

namespace OBRIVIK.MOB.PRO.Tests
{
    /// <summary>
    /// Rules of 004 alone: the Prod configuration and the AES envelope. Crypter reads its keys
    /// through App.Instance, so these run in the "App" collection.
    /// </summary>
    [Collection("App")]
    public class SharedTests
    {
        private const string PLAIN = "{\"Sucess\":true}";

        private static ConfigurationService LoadProd()
        {
            var configuration = new ConfigurationService();
            configuration.SetEnvironment(OBRIVIK.MOB.PRO.Shared.Models.Enums.Environment.Prod);
            return configuration;
        }

        private static Crypter NewCrypter()
        {
            var locator = new ServiceLocator();
            locator.Register<IConfigurationService>(LoadProd());
            App.Instance.ServiceLocator = locator;
            return new Crypter();
        }

        [Fact]
        public void ConfigurationLoadsProdFile()
        {
            var configuration = LoadProd();
            Assert.Equal("http://127.0.0.1:5080/sso/", configuration.SSOURL);
            Assert.Equal("JvC0Tv8qSH0+vqO8rFwutA==", configuration.ServiceKey);
            Assert.Equal(7, configuration.DaySkipUpdateValue);
        }

        [Theory]
        [InlineData(false, "mFFkf0D4akMkHErqzfeYRw==")]
        [InlineData(true, "vRJMHYMcbjs7uw5Ww/tVcw==")]
        public void CrypterMatchesVectorAndRoundTrips(bool isFacade, string cipher)
        {
            ICrypter crypter = NewCrypter();
            Assert.Equal(cipher, crypter.Encrypt(PLAIN, isFacade));
            Assert.Equal(PLAIN, crypter.Decrypt(cipher, isFacade));
            Assert.Equal(string.Empty, crypter.Decrypt(cipher, !isFacade));
        }
    }
}
