/*
 * Parameterless marker attribute that carries no data of its own.
 */
using System;

namespace OBRIVIK.MOB.COM.Rest.Abstractions
{
    public class RestRequiredAttribute : Attribute
    {
        public RestRequiredAttribute()
        {
        }
    }
}
