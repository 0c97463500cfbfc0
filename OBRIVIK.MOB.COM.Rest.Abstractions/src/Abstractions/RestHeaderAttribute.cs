/*
 * Named marker that ShouldSerializeContractResolver keeps out of serialized JSON.
 */
namespace OBRIVIK.MOB.COM.Rest.Abstractions
{
    public class RestHeaderAttribute: BaseAttribute
    {
        public RestHeaderAttribute(string name) : base(name)
        {

        }
    }
}
