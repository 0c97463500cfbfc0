/*
 * Transaction record as read from the service. Four identifiers are mapped from keys ending in
 * Identification; the other fields map by their own names, including two authorization strings,
 * the card number and a billable flag.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using System;

    using Newtonsoft.Json;

    public class TransactionDTO
    {
        public string Authorization { get; set; }
        public string Authorization2 { get; set; }

        [JsonProperty("CardAcceptorTerminalIdentification")]
        public string CardAcceptorTerminalIdentifier { get; set; }

        /// <summary>
        /// Stored as an int; if the key is missing from the JSON, it stays 0. The same holds for
        /// NonFinancialAuthorizationRequestIdentifier below.
        /// </summary>
        [JsonProperty("AuthorizationRequestIdentification")]
        public int AuthorizationRequestIdentifier { get; set; }
        public string CardNumber { get; set; }
        public bool IsBillable { get; set; }

        [JsonProperty("NonFinancialAuthorizationRequestIdentification")]
        public int NonFinancialAuthorizationRequestIdentifier { get; set; }

        [JsonProperty("PersonOrVehicleIdentification")]
        public string PersonOrVehicleIdentifier { get; set; }
        public string PhoneAuthorizationReasonDescription { get; set; }
        public double TransactionAmount { get; set; }
        /// <summary>
        /// Deserialized into a DateTime; this class does no time zone conversion.
        /// </summary>
        public DateTime TransactionTime { get; set; }
    }
}
