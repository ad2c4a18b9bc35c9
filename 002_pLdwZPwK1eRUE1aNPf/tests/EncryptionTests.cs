using System.IO;
using System.Text;
using pLdwZPwK1eRUE1aNPf;
using Xunit;

/// <summary>
/// Symmetric encryption (L6). The configured keys and IVs are hidden strings; the stand-in's
/// text for them is no valid key, so those calls take their error paths.
/// </summary>
public class EncryptionTests
{
    [Fact]
    public void BytesWithAGivenKeyComeBackThroughTheKeyPath()
    {
        var core = new LicenseCore();
        byte[] key = new LicenseCore.ForwardingCalls().GetKeyBytes();
        byte[] iv = new byte[16];
        System.Array.Copy(key, iv, 16);
        byte[] data = Encoding.UTF8.GetBytes("licence text to keep");
        byte[] encrypted = core.EncryptBytes(data, iv, key);
        Assert.NotEqual(data, encrypted);
        string path = Path.GetTempFileName();
        try
        {
            File.WriteAllBytes(path, encrypted);
            Assert.Equal(data, core.DecryptFileWithKey(path, key));
            Assert.Equal(new byte[1], core.DecryptFileWithKey(path, new LicenseCore.ForwardingCalls().GetKeyBytes()));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void ConfiguredKeysTakeTheErrorPaths()
    {
        var core = new LicenseCore();
        byte[] data = Encoding.UTF8.GetBytes("text");
        byte[] key = new LicenseCore.ForwardingCalls().GetKeyBytes();
        Assert.Equal(new byte[1], core.EncryptStreamToBytes(new MemoryStream(data), true));
        Assert.Equal(new byte[1], core.DecryptStreamToBytes(new MemoryStream(data), false));
        Assert.Equal(new byte[1], core.EncryptWithConfiguredKey(data, false));
        Assert.Equal(new byte[1], core.EncryptStreamWithKey(new MemoryStream(data), key, true));
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "secret.bin");
        try
        {
            core.EncryptStringToFile("secret", path);
            Assert.Equal(new byte[1], File.ReadAllBytes(path));
            Assert.Equal(new byte[1], core.EncryptFile(path, false));
            Assert.Equal(new byte[1], core.DecryptFileToBytes(path, true));
        }
        finally
        {
            Directory.Delete(Path.GetDirectoryName(path), true);
        }
    }
}
