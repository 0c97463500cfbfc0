/*
 * Attribute base that stores a name given at construction, exposed through Name.
 */
using System;

namespace OBRIVIK.MOB.COM.Rest.Abstractions
{
    public class BaseAttribute: Attribute
    {
        readonly string name;
        public string Name => name;
        public BaseAttribute(string name)
        {
            this.name = name;
        }
    }
}
