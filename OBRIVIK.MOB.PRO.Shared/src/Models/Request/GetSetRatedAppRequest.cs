namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
    using OBRIVIK.MOB.PRO.Shared.Models.Objects;
    using OBRIVIK.MOB.PRO.Shared.Services;
    using OBRIVIK.MOB.PRO.Shared.Models.Enums;
    using System;
    /// <summary>
    /// Rating request. Version and User are read from the running app each time they are accessed,
    /// so App.Instance must be set up before this is serialised. Languaje and Locale are always 0.
    /// </summary>
    public class GetSetRatedAppRequest
    {
        /// <summary>
        /// Operation to apply for GetSetRatedApp
        /// </summary>
        public int Operation
        { get; set; }

        /// <summary>
        /// Var for Property Rating
        /// </summary>
        public FacadeRatingDTO Rating
        { get; set; }

        /// <summary>
        /// Var for Property Language
        /// </summary>
        public int Languaje
        { get { return 0; } }

        /// <summary>
        /// Var for Property Locale
        /// </summary>
        public int Locale
        { get { return 0; } }

        /// <summary>
        /// Var for Property Version
        /// </summary>
        public string Version
        {
            get
            {
                return App.Instance.ServiceLocator.Get<IGeneralService>().AppVersion;
            }
        }

        /// <summary>
        /// Var for Property User
        /// </summary>
        public FacadeUserDTO User
        {
            get
            {
                return new FacadeUserDTO();
            }
        }

        /// <summary>
        /// Constructor by Default for GetSetRatedAppRequest
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="rating"></param>
        /// <param name="comments"></param>
        public GetSetRatedAppRequest(UserOperation operation, int rating = default(int), string comments = null)
        {
            // The cast to ushort truncates any operation value above 65535 before it is stored as
            // an int.
            Operation = (ushort)operation;
            // A null or empty comment becomes an empty string, so Comments is never null. The
            // rating defaults to 0.
            Rating = new FacadeRatingDTO()
            {
                Rate = rating,
                Comments = !String.IsNullOrEmpty(comments) ? comments : String.Empty
            };
        }
    }
}
