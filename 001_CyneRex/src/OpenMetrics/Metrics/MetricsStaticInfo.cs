using System;
using System.Text;

namespace OpenMetrics.Metrics
{
    /// <summary>
    /// Reads the user id once, when the singleton is constructed; later registry changes are not
    /// seen.
    /// </summary>
    public class MetricsStaticInfo : IMetricsStaticInfo
    {
        private readonly string _userId;

        public MetricsStaticInfo()
        {
            // The email output is read but discarded.
            if (Global.UserAuthInfo.GetAuthInfoFromRegistry(Encoding.ASCII.GetString(Convert.FromBase64String("VXNlcklkZw==")), out var userId, out var email))
            {
                // If the registry lookup fails, _userId stays null.
                _userId = userId;
            }
        }

        public string UserId => _userId;
    }
}
