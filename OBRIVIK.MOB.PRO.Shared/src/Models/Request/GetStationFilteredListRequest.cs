namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
    using OBRIVIK.MOB.PRO.Shared.Models.Objects;

    /// <summary>
    /// Station search over a map region. Security and Paging are rebuilt on every read, and paging
    /// is always PagingDTO(0, 50, 0, false).
    /// </summary>
    public class GetStationFilteredListRequest
    {
        /// <summary>
        /// Var for Property Location
        /// </summary>
        public LocationRegionDTO StationRequest
        { get; set; }

        /// <summary>
        /// Var for Property Security
        /// </summary>
        public SecurityDTO Security
        { get { return new SecurityDTO(); } }

        /// <summary>
        /// Var for Property Paging
        /// </summary>
        public PagingDTO Paging
        { get { return new PagingDTO(0,50,0,false); } }

        /// <summary>
        /// Constructor by default for GetStationFilteredListRequest
        /// </summary>
        /// <param name="location"></param>
        public GetStationFilteredListRequest(LocationRegionDTO location)
        {
            StationRequest = location;
        }
    }
}
