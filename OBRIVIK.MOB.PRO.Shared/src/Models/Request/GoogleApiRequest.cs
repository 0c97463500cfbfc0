namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
    using OBRIVIK.MOB.PRO.Shared.Models.Objects;

    /// <summary>
    /// Start and end points of a route. Both stay null until they are set.
    /// </summary>
    public class GoogleApiRequest
    {
        /// <summary>
        /// Var for Property InitialPosition
        /// </summary>
        public LocationDTO InitialPosition
        { get; set; }

        /// <summary>
        /// Var for Property FinalPosition
        /// </summary>
        public LocationDTO FinalPosition
        { get; set; }
    }
}
