/*
 * Adds an application identifier and a version name, both sent as headers through RestHeader, to
 * the token and configuration fields inherited from BaseRequest.
 */
using System;
using OBRIVIK.MOB.COM.Rest.Abstractions;

namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
    public class FaqRequest : BaseRequest
    {
        [RestHeader("application_identifier")]
        public string AppIdentifier { get; set; }
        [RestHeader("version_name")]
        public string Version
        {
            get;
            set;
        }
    }
}
