using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Services;
using Xunit;

namespace OBRIVIK.MOB.PRO.Tests
{
    /// <summary>
    /// Rules of 004 alone: the AES envelope. Crypter reads its keys
    /// through App.Instance, so these run in the "App" collection.
    /// </summary>
    [Collection("App")]
    public class SharedTests
    {
        private const string PLAIN = "{\"Sucess\":true}";

        private const string CIPHER = "mFFkf0D4akMkHErqzfeYRw==";

        [Fact]
        public void CrypterMatchesVectorAndRoundTrips()
        {
            var configuration = new ConfigurationService();
            configuration.SetEnvironment(OBRIVIK.MOB.PRO.Shared.Models.Enums.Environment.Prod);
            var locator = new ServiceLocator();
            locator.Register<IConfigurationService>(configuration);
            App.Instance.ServiceLocator = locator;
            ICrypter crypter = new Crypter();

            Assert.Equal(CIPHER, crypter.Encrypt(PLAIN, false));
            Assert.Equal(PLAIN, crypter.Decrypt(CIPHER, false));
            Assert.Equal(string.Empty, crypter.Decrypt(CIPHER, true));
        }
    }
}
