namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using OBRIVIK.MOB.PRO.Shared.Models.Enums;
    using Newtonsoft.Json;

    /// <summary>
    /// Card part of LockCardRequest.
    /// </summary>
    public class LockCardDTO
    {
        /// <summary>
        /// Var  for Poperty CardNumber
        /// </summary>
        public string CardNumber
        { get; set; }

        /// <summary>
        /// Var for Property CardTypeIdentifier
        /// </summary>
        [JsonProperty("CardTypeIdentification")]
        public int CardTypeIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property IsStockCard
        /// </summary>
        public bool IsStockCard
        { get; set; }

        /// <summary>
        /// Var for Property StatusIdentifier
        /// </summary>
        [JsonProperty("StatusIdentification")]
        public int StatusIdentifier
        { get; set; }

        [JsonProperty("CardStatusReasonIdentification")]
        public int CardStatusReasonIdentifier { get; set; }

        [JsonProperty("CardStatusReasonTypeIdentification")]
        public int CardStatusReasonTypeIdentifier { get; set; }


        /// <summary>
        /// Has no JsonProperty, so it goes out as CardOperationClass, as the enum's number by
        /// default. BlockingReasonDTO ignores this value in JSON, so it only ever comes from code.
        /// </summary>
        public CardOperation CardOperationClass { get; set; }
    }
}
