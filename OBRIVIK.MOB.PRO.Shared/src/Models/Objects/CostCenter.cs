namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    /// <summary>
    /// App-side cost centre, also used for card groups. The parameterless constructor leaves Name
    /// null and Identifier 0. Card(CardDTO) always uses the two-argument constructor.
    /// </summary>
    public class CostCenter
    {
        /// <summary>
        /// Var for Property Code
        /// </summary>
        public int Identifier
        { get; set; }

        /// <summary>
        /// Var for Property Name
        /// </summary>
        public string Name
        { get; set; }

        /// <summary>
        /// Constructor by Default for CostCenter
        /// </summary>
        public CostCenter()
        { }

        /// <summary>
        /// Constructor for CostCenter
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="name"></param>
        public CostCenter(int identifier, string name)
        {
            Identifier = identifier;
            Name = name;
        }
    }
}
