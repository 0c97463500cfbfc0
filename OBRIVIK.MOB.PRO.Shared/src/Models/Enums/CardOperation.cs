namespace OBRIVIK.MOB.PRO.Shared.Models.Enums
{
    /// <summary>
    /// Operation sent with a lock request (CardOperationClass).
    /// </summary>
    public enum CardOperation
    {
        Lock = 1,
        Unlock = 2
    }
}
