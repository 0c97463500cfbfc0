namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using OBRIVIK.MOB.PRO.Shared.Helpers;

    /// <summary>
    /// Account used across requests. Acronym and AmountString are recomputed from Name and Amount
    /// on each read. Identifier is sent as the corporate level in CardFilterDTO. ContractNumberWem
    /// is sent as the customer contract in CardFilterDTO and LockCardRequest. These fields must
    /// therefore hold the back-end values.
    /// </summary>
    public class Account
    {
        /// <summary>
        /// Var for Property Identifier
        /// </summary>
        public int Identifier
        { get; set; }

        /// <summary>
        /// Var for Property UserIdentifier
        /// </summary>
        public int UserIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property Name
        /// </summary>
        public string Name
        { get; set; }

        /// <summary>
        /// Var for Property Amount
        /// </summary>
        public double Amount
        { get; set; }

        /// <summary>
        /// Var for Property Acronym
        /// </summary>
        public string Acronym
        { get { return Extensions.GetAcronym(Name); } }

        /// <summary>
        /// Var for Property AmountString
        /// </summary>
        public string AmountString
        { get { return Extensions.ToAmountString(Amount); } }

        /// <summary>
        /// Var for Property ContractNumberWem
        /// </summary>
        public int ContractNumberWem
        { get; set; }

        /// <summary>
        /// Var for Property ManagerIdentifier
        /// </summary>
        public int ManagerIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property PrimeCompanyIdentifier
        /// </summary>
        public int PrimeCompanyIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CustomerIdentifier
        /// </summary>
        public int CustomerIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CustomerContractCorporateLevelAccountIdentifier
        /// </summary>
        public int CustomerContractCorporateLevelAccountIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CustomerManagerIdentifier
        /// </summary>
        public int CustomerManagerIdentifier
        { get; set; }

        /// <summary>
        /// Constructor by default for Account
        /// </summary>
        public Account()
        { }       
    }
}
