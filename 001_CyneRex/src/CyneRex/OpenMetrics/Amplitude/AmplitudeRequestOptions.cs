namespace CyneRex.OpenMetrics.Amplitude
{
    /// <summary>
    /// ApiKey stays null until UseAmplitudeApiKey runs during Configure.
    /// </summary>
    internal sealed class AmplitudeRequestOptions
    {
        public string ApiKey { get; private set; }

        internal void UseAmplitudeApiKey(string apiKey) => ApiKey = apiKey;
    }
}
