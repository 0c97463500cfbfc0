/*
 * Query body for one card's transactions. The constructor copies three identifiers and a user
 * identifier from an Account, takes the card number from a Card, fixes the status, and sets a time
 * window from two months ago up to now.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using System;

    using Newtonsoft.Json;

    public class TransactionFilteredDTO
    {
        /// <summary>
        /// A 24-hour pattern with no offset. The window is computed in UTC, but the formatted
        /// strings carry no zone marker.
        /// </summary>
        const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
        public string CardNumber { get; set; }

        [JsonProperty("CorporateLevelIdentification")]
        public int CorporateLevelIdentifier { get; set; }

        [JsonProperty("CustomerIdentification")]
        public int CustomerIdentifier { get; set; }

        [JsonProperty("PrimeCompanyIdentification")]
        public int PrimeCompanyIdentifier { get; set; }
        public int TransactionStatus { get; set; }
        public string TransactionTimeStart { get; set; }
        public string TransactionTimeEnd { get; set; }

        [JsonProperty("UserIdentification")]
        public int UserIdentifier { get; set; }

        /// <summary>
        /// Both arguments are dereferenced, so passing null for either throws a
        /// NullReferenceException.
        /// </summary>
        public TransactionFilteredDTO(Account account, Card card)
        {
            CardNumber = card.Number;
            CorporateLevelIdentifier = account.Identifier;
            CustomerIdentifier = account.CustomerIdentifier;
            PrimeCompanyIdentifier = account.PrimeCompanyIdentifier;
            // Always set to 1 here; callers can overwrite it after construction.
            TransactionStatus = 1;
            UserIdentifier = account.UserIdentifier;
            // AddMonths keeps the day of the month where it can and otherwise clamps it, so
            // starting from the 31st gives the last day of the month two months back. UtcNow is
            // read separately for the start and the end.
            TransactionTimeStart = DateTimeOffset.UtcNow.AddMonths(-2).ToString(DATE_FORMAT);
            TransactionTimeEnd = DateTimeOffset.UtcNow.ToString(DATE_FORMAT);
        }
    }
}
