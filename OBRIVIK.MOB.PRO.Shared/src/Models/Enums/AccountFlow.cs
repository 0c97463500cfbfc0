namespace OBRIVIK.MOB.PRO.Shared.Models.Enums
{
    /// <summary>
    /// Where the account flow goes after a card is chosen.
    /// </summary>
    public enum AccountFlow
    {
        Detail,
        AssignBalance
    }
}
