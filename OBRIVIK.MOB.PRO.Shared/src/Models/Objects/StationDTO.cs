/*
 * Station location with address parts, a distance and coordinates.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;

    using OBRIVIK.MOB.PRO.Shared.Helpers;

    public class StationDTO
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public string CP { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Colony { get; set; }
        public double Distance { get; set; }
        /// <summary>
        /// Recomputed with ToDistanceString on every read, so it always follows Distance.
        /// </summary>
        public string DistanceString => Distance.ToDistanceString();

        /// <summary>
        /// The service sends longitude as XAxis and latitude as YAxis.
        /// </summary>
        [JsonProperty("XAxis")]
        public double Longitude { get; set; }

        [JsonProperty("YAxis")]
        public double Latitude { get; set; }
    }
}
