namespace OBRIVIK.MOB.PRO.Shared.Models.Enums
{
    /// <summary>
    /// Outcome of a service call. Producers set Success; Ok and Good are the same value.
    /// </summary>
    public enum AttemptResult
    {
        Success,
        Ok = Success,
        Good = Success,
        NoInternet,
        Error,
        Failed,
        Canceled,
        InternalError
    }
}
