namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;
    public class LocationDTO
    {
        /// <summary>
        /// Var for Property Latitude
        /// </summary>
        [JsonProperty("latitude")]
        public double Latitude
        { get; set; }

        /// <summary>
        /// Var for Property Longitude
        /// </summary>
        [JsonProperty("longitude")]
        public double Longitude
        { get; set; }


        /// <summary>
        /// This is the only constructor, so Newtonsoft deserialises through it, matching latitude
        /// and longitude by name. No range check is made.
        /// </summary>
        public LocationDTO(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
    }
}
