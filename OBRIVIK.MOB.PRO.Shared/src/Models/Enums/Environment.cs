namespace OBRIVIK.MOB.PRO.Shared.Models.Enums
{
    /// <summary>
    /// Configuration environment; the name selects Config-{name}.json.
    /// </summary>
    public enum Environment
    {
        Prod
    }
}
