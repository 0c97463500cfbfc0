/*
 * Per-user session data: identifiers, e-mail, contract and corporate level, manager, permission
 * list, EDGToken and a Refreshing flag. It holds data only.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using System.Collections.Generic;

    using OBRIVIK.MOB.PRO.Shared.Models.Enums;

    public class Session
    {
        public int UserIdentifier { get; set; }
        public bool Refreshing { get; set; }
        public string UserEmail { get; set; }
        public int ContractNumberWem { get; set; }
        public int CorporateLevelIdentifier { get; set; }
        public int ManagerIdentifier { get; set; }
        public IList<UserPermission> PermissionList { get; set; }
        public string EDGToken { get; set; }
    }
}
