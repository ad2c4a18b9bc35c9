using System;

namespace CyneRex.OpenMetrics.Autorization
{
    public class IdPOptions
    {
        /// <summary>
        /// Pooled handlers are recycled every two minutes, so connection and DNS changes take
        /// effect.
        /// </summary>
        internal TimeSpan handlerLifetime = TimeSpan.FromMinutes(2);

        /// <summary>
        /// Stays null until SetUri is called, and the client then has no base address.
        /// </summary>
        public Uri Uri { get; private set; }

        internal void SetUri(Uri uri) => Uri = uri;
    }
}
