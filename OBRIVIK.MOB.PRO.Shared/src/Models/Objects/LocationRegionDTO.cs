namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    /// <summary>
    /// Map region for the station search: a centre plus north-west and south-east corners. Nothing
    /// ties the centre to the corners or checks the order of the bounds.
    /// </summary>
    public class LocationRegionDTO
    {
        /// <summary>
        /// Var for Property CenterLatitude
        /// </summary>
        public double CenterLatitude
        { get; set; }

        /// <summary>
        /// Var for Property CenterLongitude
        /// </summary>
        public double CenterLongitude
        { get; set; }

        /// <summary>
        /// Var for Property NWBoundLatitude
        /// </summary>
        public double NWBoundLatitude
        { get; set; }

        /// <summary>
        /// Var for Property NWBoundLongitude
        /// </summary>
        public double NWBoundLongitude
        { get; set; }

        /// <summary>
        /// Var for Property SEBoundLatitude
        /// </summary>
        public double SEBoundLatitude
        { get; set; }

        /// <summary>
        /// Var for Property SEBoundLongitude
        /// </summary>
        public double SEBoundLongitude
        { get; set; }
    }
}
