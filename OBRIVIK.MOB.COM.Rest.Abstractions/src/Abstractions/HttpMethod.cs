/*
 * Names the five HTTP verbs that IClient.Execute can take.
 */
namespace OBRIVIK.MOB.COM.Rest.Abstractions
{
    public enum HttpMethod
    {
        Delete,
        Get,
        Patch,
        Post,
        Put
    }
}
