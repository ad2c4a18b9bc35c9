using System.Threading.Tasks;

namespace CyneRex.OpenMetrics.Autorization
{
    /// <summary>
    /// Returns an access token string for outgoing telemetry requests.
    /// </summary>
    public interface ITokenGenerator
    {
        Task<string> GetToken();
    }
}
