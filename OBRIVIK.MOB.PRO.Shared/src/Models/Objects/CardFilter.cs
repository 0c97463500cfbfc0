namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    /// <summary>
    /// Search input entered in the app. CardFilterDTO turns a null CardOrTagNumber or Plate into an
    /// empty string and a null CostCenter into 0. Status is not carried over.
    /// </summary>
    public class CardFilter
    {
        /// <summary>
        /// Var for Property CardOrTagNumber
        /// </summary>
        public string CardOrTagNumber
        { get; set; }

        /// <summary>
        /// Var for Property ClientCode
        /// </summary>
        public CostCenter CostCenter
        { get; set; }

        /// <summary>
        /// Var for Property Identifier
        /// </summary>
        public string Identifier
        { get; set; }

        /// <summary>
        /// Var for Property NumberPlate
        /// </summary>
        public string Plate
        { get; set; }

        /// <summary>
        /// Var for Property Status
        /// </summary>
        public string Status
        { get; set; }
    }
}
