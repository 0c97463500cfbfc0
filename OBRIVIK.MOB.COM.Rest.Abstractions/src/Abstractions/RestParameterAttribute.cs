/*
 * Named marker that ShouldSerializeContractResolver also keeps out of serialized JSON.
 */
namespace OBRIVIK.MOB.COM.Rest.Abstractions
{
    public class RestParameterAttribute: BaseAttribute
    {
        public RestParameterAttribute(string name): base(name)
        {
            
        }
    }
}
