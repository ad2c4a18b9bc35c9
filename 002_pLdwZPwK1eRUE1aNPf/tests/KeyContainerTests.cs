using System;
using System.IO;
using System.Linq;
using pLdwZPwK1eRUE1aNPf;
using Xunit;

/// <summary>
/// The key container. Its separator between key and XML is a hidden string: the stand-in
/// leaves "2460", where the readers split on '|'.
/// </summary>
public class KeyContainerTests
{
    [Fact]
    public void LoadsTheTextForms()
    {
        var container = new LicenseCore.ForwardingCalls();
        // Surrounding spaces are trimmed, and 32 ASCII characters are taken as the key bytes.
        container.LoadFromText(" abcdefghijklmnopqrstuvwxyz012345 ");
        Assert.Equal(System.Text.Encoding.ASCII.GetBytes("abcdefghijklmnopqrstuvwxyz012345"), container.GetKeyBytes());
        Assert.True(container.GetIsLoaded());

        byte[] loaded = container.GetKeyBytes();
        // Empty text leaves a 32-byte key other than the loaded one and clears the loaded flag.
        container.LoadFromText("");
        Assert.Equal(32, container.GetKeyBytes().Length);
        Assert.NotEqual(loaded, container.GetKeyBytes());
        Assert.False(container.GetIsLoaded());

        // 32 three-digit groups, 96 characters from "001" to "032", parse to the bytes 1 to 32.
        container.LoadFromText(string.Concat(Enumerable.Range(1, 32).Select(i => i.ToString("000"))));
        Assert.Equal(Enumerable.Range(1, 32).Select(i => (byte)i), container.GetKeyBytes());
        Assert.True(container.GetIsLoaded());

        // Text that does not parse replaces the key and clears the flag; the earlier key is not
        // kept.
        container.LoadFromText("not a key|<RSAKeyValue/>");
        Assert.Equal(32, container.GetKeyBytes().Length);
        Assert.NotEqual(Enumerable.Range(1, 32).Select(i => (byte)i), container.GetKeyBytes());
        Assert.False(container.GetIsLoaded());
    }

    [Fact]
    public void SavesAndLoadsFiles()
    {
        string path = Path.GetTempFileName();
        try
        {
            var container = new LicenseCore.ForwardingCalls();
            container.SaveToFile(path);
            // The saved form is the key in Base64 followed by the separator text, and ToString
            // gives the same text.
            Assert.Equal(Convert.ToBase64String(container.GetKeyBytes()) + "2460", File.ReadAllText(path));
            Assert.Equal(File.ReadAllText(path), container.ToString());

            // The saved text carries the stand-in separator, which the reader does not split on.
            var other = new LicenseCore.ForwardingCalls();
            byte[] own = other.GetKeyBytes();
            other.LoadFromFile(path);
            Assert.Equal(own, other.GetKeyBytes());
            Assert.False(other.GetIsLoaded());

            // A file of exactly 32 bytes is a raw key.
            File.WriteAllBytes(path, container.GetKeyBytes());
            // The 32 raw bytes become the key and mark the container loaded.
            other.LoadFromFile(path);
            Assert.Equal(container.GetKeyBytes(), other.GetKeyBytes());
            Assert.True(other.GetIsLoaded());
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void ProtectedStringCarriesNoPrivateKeyParts()
    {
        var container = new LicenseCore.ForwardingCalls();
        // Holds only the symmetric key in Base64, so RSA private parts such as <D> and <P> must
        // not appear.
        string text = container.ToProtectedString();
        Assert.Equal(Convert.ToBase64String(container.GetKeyBytes()), text);
        Assert.DoesNotContain("<D>", text);
        Assert.DoesNotContain("<P>", text);
    }
}
