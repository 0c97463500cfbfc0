namespace OBRIVIK.MOB.PRO.Shared.Models.Enums
{
    /// <summary>
    /// Type of identifier, modifies the way we get the filter to show in the list
    /// </summary>
    public class IdentifierType {
        public ushort Identifier { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The public constructor serves deserialization; instances made this way are not the
        /// shared static ones.
        /// </summary>
        public IdentifierType() { }

        private IdentifierType(ushort identifier, string name) {
            Identifier = identifier;
            Name = name;
        }

        /// <summary>
        /// Name is read from AppResources once, when the type initializes, so a later culture
        /// change leaves it as it was. Instances compare by reference, so compare Identifier and
        /// not the objects. Setters are public, so changing a shared instance changes it for every
        /// user.
        /// </summary>
        public static readonly IdentifierType ByIdentifier = new IdentifierType(3, AppResources.SearchTypeIdentifier);
        public static readonly IdentifierType ByPlate = new IdentifierType(4, AppResources.SearchTypePlate);
        public static readonly IdentifierType ByChassis = new IdentifierType(5, AppResources.SearchTypeChassis);
    }
}
