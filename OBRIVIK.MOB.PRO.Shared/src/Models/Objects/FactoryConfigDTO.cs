namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    /// <summary>
    /// Factory setting with a flag. Factory stays null when the payload omits it.
    /// </summary>
    public class FactoryConfigDTO
    {
        /// <summary>
        /// Var for Property AnyFactoryClient
        /// </summary>
        public bool AnyFactoryClient
        { get; set; }

        /// <summary>
        /// Var for Property Factory
        /// </summary>
        public FactoryDTO Factory
        { get; set; }
    }
}
