namespace OBRIVIK.MOB.PRO.Shared.Models.Enums
{
    /// <summary>
    /// Card status, the server's StatusIdentification. Active is the same value as Ok.
    /// </summary>
    public enum CardStatus
    {
        Ok = 1,
        Active = Ok,
        Blocked = 2,
        Cancelled = 3,
        Inactive = 4
    }
}
