namespace OBRIVIK.MOB.PRO.Shared.Models.Enums
{
    /// <summary>
    /// Permission of the signed-in user; the server names them the same way.
    /// </summary>
    public enum UserPermission
    {
        Login,
        AccountBalance,
        TransactionList,
        BalanceAssignment,
        AccountListAccountAmount,
        ValeActiva,
        ValeActivaCancelada
    }
}
