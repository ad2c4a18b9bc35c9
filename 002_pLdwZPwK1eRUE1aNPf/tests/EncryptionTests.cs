using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using pLdwZPwK1eRUE1aNPf;
using Xunit;

/// <summary>
/// Symmetric encryption. The configured keys and IVs are hidden strings; the stand-in's
/// text for them is no valid key, so those calls take their error paths.
/// </summary>
public class EncryptionTests
{
    [Fact]
    public void BytesWithAGivenKeyComeBackThroughTheKeyPath()
    {
        var core = new LicenseCore();
        byte[] key = new LicenseCore.ForwardingCalls().GetKeyBytes();
        // DecryptBytes takes the key's first 16 bytes as its IV, so encryption must use the same.
        byte[] iv = new byte[16];
        System.Array.Copy(key, iv, 16);
        byte[] data = Encoding.UTF8.GetBytes("licence text to keep");
        byte[] encrypted = core.EncryptBytes(data, iv, key);
        Assert.NotEqual(data, encrypted);
        // A three-byte IV is rejected, and EncryptBytes rethrows.
        Assert.Throws<CryptographicException>(() => core.EncryptBytes(data, new byte[3], key));
        string path = Path.GetTempFileName();
        try
        {
            File.WriteAllBytes(path, encrypted);
            Assert.Equal(data, core.DecryptFileWithKey(path, key));
            // One byte short is no longer whole blocks, so decryption throws.
            File.WriteAllBytes(path, encrypted.Take(encrypted.Length - 1).ToArray());
            Assert.Throws<CryptographicException>(() => core.DecryptFileWithKey(path, key));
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
        // The methods that swallow errors return new byte[1], and the ones that rethrow surface
        // CryptographicException.
        Assert.Equal(new byte[1], core.EncryptStreamToBytes(new MemoryStream(data), true));
        Assert.Throws<CryptographicException>(() => core.DecryptStreamToBytes(new MemoryStream(data), false));
        Assert.Equal(new byte[1], core.EncryptWithConfiguredKey(data, false));
        Assert.Throws<CryptographicException>(() => core.EncryptStreamWithKey(new MemoryStream(data), key, true));
        // A random subfolder makes EncryptStringToFile create the directory, and the finally
        // removes it with the file.
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "secret.bin");
        try
        {
            core.EncryptStringToFile("secret", path);
            // The one-byte failure result is written to the file as is.
            Assert.Equal(new byte[1], File.ReadAllBytes(path));
            Assert.Equal(new byte[1], core.EncryptFile(path, false));
            Assert.Throws<CryptographicException>(() => core.DecryptFileToBytes(path, true));
        }
        finally
        {
            Directory.Delete(Path.GetDirectoryName(path), true);
        }
    }
}
