/*
 * Describes an existing app rating as JSON. Three identifiers are renamed from the service's Id
 * keys; the rest use their own property names.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using System;

    using Newtonsoft.Json;

    public class RatingExistsDTO
    {
        /// <summary>
        /// Read from and written to the JSON key "RatingId".
        /// </summary>
        [JsonProperty("RatingId")]
        public int RatingIdentifier { get; set; }

        [JsonProperty("ApplicationId")]
        public int ApplicationIdentifier { get; set; }

        [JsonProperty("UserApplicationId")]
        public string UserApplicationIdentifier { get; set; }

        public int Rate { get; set; }
        public string Comments { get; set; }
        public DateTime DateRate { get; set; }
        public string VersionName { get; set; }
    }
}
