namespace OpenMetrics.Metrics
{
    /// <summary>
    /// Values differ from MetricEvent; convert these enums by name, never by integer cast.
    /// </summary>
    public enum MetricEventOtlp
    {
        HardwareInfo = 0,
        CreateComponent = 1,
        AddActionFromMenu = 2,
        RecordAction = 3,
        OpenTool = 4,
        BrowserToolClick = 5,
        OpenBlock = 6,
        OpenProject = 7,
        DebugProject = 8,
        SelectActionOption = 9,
        OpenSettingsPage = 10,
        KeepAlive = 11,
        OpenTaskSettings = 12,
        StartDebugProject = 13,
        ExecuteAction = 14,
    }
}
