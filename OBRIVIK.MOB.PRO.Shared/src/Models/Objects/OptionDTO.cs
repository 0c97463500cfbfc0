namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;
    /// <summary>
    /// Menu option. OptionList nests child options to any depth and may be null or empty at the
    /// leaves, so walk it recursively. ControlList and CustomControlList are untyped object arrays.
    /// Identifier uses the Identification key.
    /// </summary>
    public class OptionDTO
    {
        /// <summary>
        /// Var for Property ControlList
        /// </summary>
        public object[] ControlList
        { get; set; }

        /// <summary>
        /// Var for Property CustomControlList
        /// </summary>
        public object[] CustomControlList
        { get; set; }

        /// <summary>
        /// Var for Property Description
        /// </summary>
        public string Description
        { get; set; }

        /// <summary>
        /// Var for Property FlagIsMenu
        /// </summary>
        public bool FlagIsMenu
        { get; set; }

        /// <summary>
        /// Var for Property Identifier
        /// </summary>
        [JsonProperty("Identification")]
        public int Identifier
        { get; set; }

        /// <summary>
        /// Var for Property OptionList
        /// </summary>
        public OptionDTO[] OptionList
        { get; set; }

        /// <summary>
        /// Var for Property OrderOption
        /// </summary>
        public int OrderOption
        { get; set; }

        /// <summary>
        /// Var for Property Title
        /// </summary>
        public string Title
        { get; set; }
    }
}
