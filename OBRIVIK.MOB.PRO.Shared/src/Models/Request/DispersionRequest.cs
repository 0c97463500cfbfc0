/*
 * Builds a balance dispersion request for one card: an order header taken from the account and the
 * current session, and a single-entry card list, both carrying the new amount.
 */
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
    public class DispersionRequest
    {
        public CardRequsitionDTO CardRequsitionDTO { get; set; }

        [JsonProperty("CardDTOList")]
        public IList<CardDispersionDTO> CardDispersionList { get; set; }

        /// <summary>
        /// Each request gets its own SecurityDTO, built with the parameterless constructor.
        /// </summary>
        public SecurityDTO Security = new SecurityDTO();

        public DispersionRequest(Account account, Card card, double newAmount)
        {
            // Order number and available expenses balance are sent as 0 and the service identifier
            // as a fixed 2; the login identification comes from the session, not from the account.
            CardRequsitionDTO = new CardRequsitionDTO
            {
                CorporateLevelIdentifier = account.Identifier,
                CustomerContractCorporateLevelAccountIdentifier = account.CustomerContractCorporateLevelAccountIdentifier,
                CustomerContractIdentifier = account.ContractNumberWem,
                CustomerManagerIdentifier = account.CustomerManagerIdentifier,
                OrderValue = newAmount,
                OrderNumber = 0,
                UserIdentifier = account.UserIdentifier,
                UserLoginIdentification = App.Instance.Session.UserIdentifier,
                ServiceIdentifier = 2,
                CorporateLevelAvailableExpensesBudgetBalance = 0
            };

            CardDispersionList = new List<CardDispersionDTO>
            {
                new CardDispersionDTO
                {
                    // Both the current and the new budget amount are set to newAmount, so
                    // newAmount 500 gives one entry with 500 in each field.
                    AccountIdentifier = card.AccountIdentifier,
                    CardHolderIdentifier = card.HolderIdentifier,
                    CardNumber = card.Number,
                    DistributionValueTypeIdentifier = card.DistributionValueTypeIdentifier,
                    ExpensesBudgetAmount = newAmount,
                    NewExpensesBudgetAmount = newAmount
                }
            };
        }
    }
}
