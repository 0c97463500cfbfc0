/*
 * Adds no members of its own, so it sends only what BaseRequest carries.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
    public class PermissionsRequest: BaseRequest
    {

    }
}
