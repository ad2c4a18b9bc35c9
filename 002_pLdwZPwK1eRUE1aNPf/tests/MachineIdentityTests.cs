using pLdwZPwK1eRUE1aNPf;
using Xunit;

/// <summary>
/// Machine identity. WMI, kernel32 and iphlpapi are absent here, so every hardware read is
/// empty. The byte format and the separators are hidden strings: the stand-in leaves "996" for
/// the two-digit format (so each byte prints as 996), "990" between groups and "2442" as the disk
/// reader's fallback.
/// </summary>
public class MachineIdentityTests
{
    [Fact]
    public void HostKeyIsFiveGroupsOfFourAndCached()
    {
        string key = LicenseCore.CipherState.BuildHostKey();
        Assert.Equal(string.Join("990", "9969", "9699", "6996", "9969", "9699"), key);
        Assert.Same(key, LicenseCore.CipherState.BuildHostKey());
        Assert.Same(key, LicenseCore.CipherState.CachedValue);
    }

    [Fact]
    public void HardwareReadsAreEmptyHere()
    {
        LicenseCore.CipherState.CollectSegments();
        Assert.Empty(LicenseCore.CipherState.AllowedSegments);
        Assert.Equal(new object[] { "996996" }, LicenseCore.CipherState.KnownSegments.ToArray());
        Assert.Equal("", LicenseCore.CipherState.GetDriveSerialValue());
        Assert.Equal("", LicenseCore.CipherState.GetFirstAdapterAddressValue());
        Assert.Equal("990990", LicenseCore.CipherState.GetCombinedIdentifierValue());
        Assert.Equal("", LicenseCore.GetCachedItem());
        Assert.Equal("", LicenseCore.GetRootItem());
        Assert.Equal("", LicenseCore.ResolveKeyMaterialO());
        Assert.Equal("", LicenseCore.ResolveKeyMaterialP());
        Assert.Empty(LicenseCore.NestedSource.GetAdapterAddresses());
        Assert.Equal("2442", LicenseCore.DiskSerialReader.ReadSerialNumber());
        Assert.Equal("2442", LicenseCore.GetPrimaryItem());
    }
}
