namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;
    /// <summary>
    /// Budget change for one card. ExpensesBudgetAmount and NewExpensesBudgetAmount travel
    /// together. Identifiers use Identification keys, while CardNumber and the amounts keep their
    /// own names.
    /// </summary>
    public class CardDispersionDTO
    {
        /// <summary>
        /// Var for Property AccountIdentifier
        /// </summary>
        [JsonProperty("AccountIdentification")]
        public int AccountIdentifier
        { get; set; }

        /// <summary>
        /// Var for AccountCardIdentifier
        /// </summary>
        [JsonProperty("CardHolderIdentification")]
        public int CardHolderIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CardNumber
        /// </summary>
        public string CardNumber
        { get; set; }

        /// <summary>
        /// Var for Property DistribuiotnValueTypeIdentifier
        /// </summary>
        [JsonProperty("DistributionValueTypeIdentification")]
        public int DistributionValueTypeIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property ExpensesBudgetAmount
        /// </summary>
        public double ExpensesBudgetAmount
        { get; set; }

        /// <summary>
        /// Var for Property NewExpesnsesBudgetAmount
        /// </summary>
        public double NewExpensesBudgetAmount
        { get; set; }
    }
}
