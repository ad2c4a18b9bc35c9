namespace CyneRex.OpenMetrics.Amplitude
{
    /// <summary>
    /// Fixed per-process values attached to each analytics event.
    /// </summary>
    public interface IAmplitudeStaticInfo
    {
        string UserId { get; }
        string ProductId { get; }
        string ProductName { get; }
        string ProductLocale { get; }
        string AppVersion { get; }
        string Platform { get; }
        string OsName { get; }
        string OsVersion { get; }
        string Language { get; }
    }
}
