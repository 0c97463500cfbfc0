namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;
    /// <summary>
    /// Filter for the cost centre list.
    /// </summary>
    public class CenterCostFilterDTO
    {
        /// <summary>
        /// Var for Property ManagerIdentifier
        /// </summary>
        [JsonProperty("ManagerIdentification")]
        public int ManagerIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property PrimeCompanyIdentifier
        /// </summary>
        [JsonProperty("PrimeCompanyIdentification")]
        public int PrimeCompanyIdentifier
        { get; set; }

        /// <summary>
        /// Constructor by Default for CenterCostFilterDTO
        /// </summary>
        public CenterCostFilterDTO()
        { }

        /// <summary>
        /// Constructor for CenterCostFilterDTO
        /// </summary>
        /// <param name="account"></param>
        public CenterCostFilterDTO(Account account)
        {
            // A null account yields 0 for both identifiers instead of throwing, so the filter is
            // still built with zeros.
            ManagerIdentifier = account?.ManagerIdentifier ?? 0;
            PrimeCompanyIdentifier = account?.PrimeCompanyIdentifier ?? 0;
        }
    }

}
