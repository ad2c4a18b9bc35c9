using pLdwZPwK1eRUE1aNPf;
using Xunit;

/// <summary>
/// SettingsMap. Its split pattern, replace pattern, replacement and fallback are hidden
/// strings: the stand-in leaves "2646", "2678", "2716" and "2724", so the lines carry those.
/// </summary>
public class SettingsMapTests
{
    [Fact]
    public void ReadsTheThreeLineShapes()
    {
        var map = new LicenseCore.SettingsMap(new[]
        {
            "2646alpha2646one2678",
            "stray",
            "2646alpha2646ignored",
            "2646beta",
            "two2678",
            "2646gamma",
            "2646delta",
        });
        Assert.Equal("one2716", map.GetValue("alpha"));
        Assert.Equal("two2716", map.GetValue("beta"));
        Assert.Equal("2724", map.GetValue("gamma"));
        Assert.Equal("2724", map.GetValue("delta"));
        Assert.Null(map.GetValue("stray"));
    }
}
