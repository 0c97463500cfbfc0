/*
 * Json.NET contract resolver that drops from serialized output every member carrying
 * RestParameterAttribute or RestHeaderAttribute; other members keep their default contract.
 */
using OBRIVIK.MOB.COM.Rest.Abstractions;
using Newtonsoft.Json.Serialization;
using System.Reflection;

namespace OBRIVIK.MOB.COM.Rest.Helpers
{
    public class ShouldSerializeContractResolver : DefaultContractResolver
    {
        protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo member, Newtonsoft.Json.MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);

            var notIsRestParameter = member.GetCustomAttribute<RestParameterAttribute>() == null;
            var notIsRestHeader = member.GetCustomAttribute<RestHeaderAttribute>() == null;

            // Both attribute checks run once, when the property contract is built; this predicate
            // replaces any the base set and returns the captured result without inspecting the
            // instance.
            property.ShouldSerialize = instance =>
            {
                return notIsRestParameter & notIsRestHeader;
            };

            return property;
        }
    }
}
