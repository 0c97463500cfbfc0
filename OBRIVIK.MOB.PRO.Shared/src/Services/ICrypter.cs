namespace OBRIVIK.MOB.PRO.Shared.Services
{
    /// <summary>
    /// AES encryption with the service keys, or the facade keys when isFacade is true.
    /// </summary>
    public interface ICrypter
    {
        string Encrypt<T>(T obj, bool isFacade = false);
        string Decrypt(string obj, bool isFacade = false);
    }
}
