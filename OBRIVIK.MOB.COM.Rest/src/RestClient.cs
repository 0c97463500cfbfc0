/*
 * Exposes one lazily created IClient shared by the whole process, and the private constructor
 * leaves the static Instance as the only way to reach it.
 */
using OBRIVIK.MOB.COM.Rest.Abstractions;
using System;

namespace OBRIVIK.MOB.COM.Rest
{
    public class RestClient
    {
        private RestClient()
        {
        }

        /// <summary>
        /// With PublicationOnly, concurrent first reads may each run CreateClient, but only one
        /// result is stored and returned to all callers.
        /// </summary>
        private static Lazy<IClient> client = new Lazy<IClient>(() => CreateClient(), System.Threading.LazyThreadSafetyMode.PublicationOnly);

        public static IClient Instance
        {
            get
            {
                var ret = client.Value;
                if (ret == null)
                {
                    throw new NotImplementedException("This functionality is not implemented in the portable version of this assembly.  You should reference the NuGet package from your main application project in order to reference the platform-specific implementation.");
                }
                return ret;
            }
        }

        private static IClient CreateClient()
        {
            return new Client();
        }
    }
}
