namespace Diagnostic.DataCollectors
{
    /// <summary>
    /// HardwareInfo is 14 here but 0 in MetricEventOtlp, and the last three kinds exist only here.
    /// </summary>
    public enum MetricEvent
    {
        CreateComponent = 0,
        AddActionFromMenu = 1,
        RecordAction = 2,
        OpenTool = 3,
        BrowserToolClick = 4,
        OpenBlock = 5,
        OpenProject = 6,
        DebugProject = 7,
        SelectActionOption = 8,
        OpenSettingsPage = 9,
        KeepAlive = 10,
        OpenTaskSettings = 11,
        StartDebugProject = 12,
        ExecuteAction = 13,
        HardwareInfo = 14,
        DeviceInfo = 15,
        HealthCheck = 16,
        ThreadInfo = 17,
    }
}
