namespace OBRIVIK.MOB.PRO.Shared.Models.Enums
{
    /// <summary>
    /// Facade operation code of a rating request.
    /// </summary>
    public enum UserOperation
    {
        AddRating = 1,
        GetRatingExists = 2
    }
}
