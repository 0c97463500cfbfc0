namespace OBRIVIK.MOB.PRO.Shared.Models.Enums
{
    /// <summary>
    /// Card list order; the value is the position in the order spinner.
    /// </summary>
    public enum OrderCardListBy
    {
        BalanceAcendant,
        BalanceDecendent,
        Identifier,
        CardNumber,
        Plate
    }
}
