namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;

    /// <summary>
    /// Fixed reason filter: class CLIENTE, always enabled, with a reason type chosen by the
    /// constructor.
    /// </summary>
    public class BlockingDataDTO
    {
        #region Manual Constants

        private static readonly string REASON_CLASS = "CLIENTE";
        private static readonly bool REASON_ENABLED = true;

        private static readonly ushort REASON_LOCK = 1;
        private static readonly ushort REASON_UNLOCK = 4;

        #endregion

        /// <summary>
        /// Var for Property ReasonClass
        /// </summary>
        public string ReasonClass
        { get { return REASON_CLASS; } }

        /// <summary>
        /// Var for Property IsReasonEnabled
        /// </summary>
        public bool IsReasonEnabled
        { get { return REASON_ENABLED; } }

        /// <summary>
        /// Var for property EmergencyReasonType
        /// </summary>
        [JsonProperty("Reasontype")]
        public int ReasonType
        { get; private set; }

        /// <summary>
        /// Constructor by Default for BlockingDataDTO
        /// </summary>
        public BlockingDataDTO()
            : this(true)
        { }

        /// <summary>
        /// Constructor for BlockingDataDTO
        /// </summary>
        /// <param name="isUnlock"></param>
        public BlockingDataDTO(bool isUnlock)
        {
            // true yields ReasonType 4 and false yields 1. The parameterless constructor passes
            // true, so it yields 4. The value is sent as Reasontype.
            ReasonType = isUnlock ? REASON_UNLOCK : REASON_LOCK;
        }
    }
}
