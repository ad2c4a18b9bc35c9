namespace CyneRex.OpenMetrics.Autorization
{
    /// <summary>
    /// Binds from the "Credentials" configuration section; both overrides may be left null.
    /// </summary>
    public class CredentialsOptions
    {
        public static string SectionName => "Credentials";
        public string LoginOverride { get; set; }
        public string PasswordHashOverride { get; set; }
    }
}
