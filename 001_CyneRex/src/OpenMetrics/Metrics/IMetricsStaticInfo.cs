namespace OpenMetrics.Metrics
{
    /// <summary>
    /// UserId may be null when no signed-in user was found.
    /// </summary>
    public interface IMetricsStaticInfo
    {
        string UserId { get; }
    }
}
