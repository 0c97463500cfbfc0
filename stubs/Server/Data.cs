// Stand-in for the back end's data: its settings and the state it serves, loaded from settings.json and seed.json.
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Stubs
{
    /// <summary>
    /// settings.json: the port, the AES keys and identifiers, all as in the app's Config-Prod.json.
    /// </summary>
    public class Settings
    {
        public int Port { get; set; }
        public string ServiceKey { get; set; }
        public string ServiceIV { get; set; }
        public string FacadeKey { get; set; }
        public string FacadeIV { get; set; }
        public int ClientIdentifier { get; set; }
        public string ClientSecret { get; set; }
        /// <summary>
        /// The app's ApplicationIdentifier (FAQ header) and ProductIdentifier (entity grants).
        /// </summary>
        public string ApplicationIdentifier { get; set; }
        public string ProductIdentifier { get; set; }
    }

    public class User
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public int UserIdentification { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// The maquila (factory) the user belongs to.
        /// </summary>
        public FactoryDTO Factory { get; set; }
        public int RoleIdentification { get; set; }
        /// <summary>
        /// CorporateLevelIdentification of every account the user may see.
        /// </summary>
        public List<int> Accounts { get; set; } = new List<int>();
    }

    /// <summary>
    /// A role and the permissions its options grant.
    /// </summary>
    public class Role
    {
        public int RoleIdentification { get; set; }
        public string RoleName { get; set; }
        public List<UserPermission> Permissions { get; set; } = new List<UserPermission>();
    }

    /// <summary>
    /// A cost centre and the manager/prime company that owns it.
    /// </summary>
    public class CostCenterEntry : CostCenterDTO
    {
        public int ManagerIdentification { get; set; }
        public int PrimeCompanyIdentification { get; set; }
    }

    public class ReasonEntry : BlockingReasonDTO
    {
        public string ReasonClass { get; set; }
        public bool IsReasonEnabled { get; set; }
    }

    /// <summary>
    /// A transaction dated DaysAgo before the server started, so the seed stays inside the app's window.
    /// </summary>
    public class TransactionEntry : TransactionDTO
    {
        public double DaysAgo { get; set; }
    }

    /// <summary>
    /// Everything the server holds while it runs: the seed, plus sessions and ratings.
    /// </summary>
    public class State
    {
        public List<Role> Roles { get; set; } = new List<Role>();
        public List<User> Users { get; set; } = new List<User>();
        /// <summary>
        /// Accounts (corporate levels); CorporateLevelAvailableBalance is the live balance.
        /// </summary>
        public List<UserEntityWemDTO> Accounts { get; set; } = new List<UserEntityWemDTO>();
        public List<CostCenterEntry> CostCenters { get; set; } = new List<CostCenterEntry>();
        public List<CardDTO> Cards { get; set; } = new List<CardDTO>();
        public List<ReasonEntry> Reasons { get; set; } = new List<ReasonEntry>();
        public List<TransactionEntry> Transactions { get; set; } = new List<TransactionEntry>();
        public List<StationDTO> Stations { get; set; } = new List<StationDTO>();
        public string StoreVersion { get; set; }
        public Dictionary<string, User> Sessions { get; } = new Dictionary<string, User>();
        public List<RatingExistsDTO> Ratings { get; } = new List<RatingExistsDTO>();
    }
}
