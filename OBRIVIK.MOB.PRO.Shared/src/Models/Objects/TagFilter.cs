/*
 * Pairs a property name with a value to filter on; the constructor sets both.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    public class TagFilter
    {
        public string PropertyName { get; set; }
        public string Value { get; set; }

        public TagFilter(string prop, string value)
        {
            PropertyName = prop;
            Value = value;
        }
    }
}
