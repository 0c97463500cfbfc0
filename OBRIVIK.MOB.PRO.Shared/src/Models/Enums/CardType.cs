namespace OBRIVIK.MOB.PRO.Shared.Models.Enums
{
    /// <summary>
    /// Card type, the server's CardTypeIdentification.
    /// </summary>
    public enum CardType
    {
        Student = 1,
        Senior = 2
    }
}
