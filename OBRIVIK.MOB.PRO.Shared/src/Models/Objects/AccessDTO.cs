namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using System;
    using Newtonsoft.Json;
    /// <summary>
    /// User profile with its per-entity grants. Without JsonProperty, the property name is the JSON
    /// key, so renaming FistName or EntityGrantListSesion changes the wire format. UserIdentifier
    /// maps to UserIdentification. BirthDate is kept as the raw string and is never parsed here.
    /// </summary>
    public class AccessDTO
    {
        /// <summary>
        /// Var for Property BirthDate
        /// </summary>
        public String BirthDate
        { get; set; }

        /// <summary>
        /// Var for Property Email
        /// </summary>
        public String Email
        { get; set; }

        /// <summary>
        /// Var for Property EntityGrantListSession
        /// </summary>
        public EntityGrantSessionDTO[] EntityGrantListSesion
        { get; set; }

        /// <summary>
        /// Var for Property FirstName
        /// </summary>
        public String FistName
        { get; set; }

        /// <summary>
        /// Var for Property FlagState
        /// </summary>
        public Boolean FlagState
        { get; set; }

        /// <summary>
        /// Var for Property Gender
        /// </summary>
        public int Gender
        { get; set; }

        /// <summary>
        /// Var for Property LastName
        /// </summary>
        public String LastName
        { get; set; }

        /// <summary>
        /// Var for Property Login
        /// </summary>
        public String Login
        { get; set; }

        /// <summary>
        /// Var for Property Phone
        /// </summary>
        public String Phone
        { get; set; }

        /// <summary>
        /// Var for Property Position
        /// </summary>
        public String Position
        { get; set; }

        /// <summary>
        /// Var for Property RFC
        /// </summary>
        public String RFC
        { get; set; }

        /// <summary>
        /// Var for Property UserIdentifier
        /// </summary>
        [JsonProperty("UserIdentification")]
        public String UserIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property WorkTime
        /// </summary>
        public String WorkTime
        { get; set; }
    }
}
