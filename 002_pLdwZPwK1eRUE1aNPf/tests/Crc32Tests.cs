using System;
using pLdwZPwK1eRUE1aNPf;
using Xunit;

/// <summary>
/// CRC-32.
/// </summary>
public class Crc32Tests
{
    [Fact]
    public void StandardCheckValue()
    {
        // The table must be built first. BitConverter reads the four result bytes in machine
        // order, which is little-endian on x86 and x64, giving the standard check value for
        // "123456789".
        LicenseCore.Crc32.InitializeDefault();
        Assert.Equal(0xCBF43926u, BitConverter.ToUInt32(LicenseCore.Crc32.ComputeAsciiHash("123456789"), 0));
    }

    [Fact]
    public void RefusesBeforeATableIsBuilt()
    {
        // The table is process-wide, so the check runs in a fresh application domain.
        AppDomain domain = AppDomain.CreateDomain("fresh", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            // DoCallBack needs a static method. The outcome comes back through domain data because
            // the callback runs in the other domain.
            domain.DoCallBack(HashWithoutTable);
            Assert.Equal("refused", domain.GetData("result"));
        }
        finally
        {
            AppDomain.Unload(domain);
        }
    }

    private static void HashWithoutTable()
    {
        try
        {
            LicenseCore.Crc32.ComputeHash(new byte[] { 1 });
            AppDomain.CurrentDomain.SetData("result", "hashed");
        }
        catch (InvalidOperationException)
        {
            AppDomain.CurrentDomain.SetData("result", "refused");
        }
    }
}
