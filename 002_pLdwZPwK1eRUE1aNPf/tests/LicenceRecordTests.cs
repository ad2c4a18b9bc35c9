using System;
using System.Collections;
using System.IO;
using System.Text;
using pLdwZPwK1eRUE1aNPf;
using Xunit;

/// <summary>
/// The licence record and its signature check. Section and key names are hidden
/// strings: the stand-in leaves their ids, so the record's section is "12018" and its keys are
/// numbers too.
/// </summary>
public class LicenceRecordTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own empty folder, and
    /// Dispose removes it with all its files.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public LicenceRecordTests() { Directory.CreateDirectory(folder); }

    public void Dispose() { Directory.Delete(folder, true); }

    [Fact]
    public void BuiltRecordReadsBack()
    {
        var licence = new LicenseCore.CipherTransform
        {
            HasExpiry = true, HasTitle = true, AllowOffline = true, AllowOverwrite = true, IsDraft = true,
            IsSigned = true, Edition = 3, Revision = 7, Margin = 5, MaxDevices = 2, Author = "someone",
        };
        licence.Attributes["colour"] = "blue";
        licence.Attributes["size"] = "9";
        var back = new LicenseCore.CipherTransform();
        // CreatedOn is read before ReadLicense, so the check below shows that reading a document
        // leaves the date as it was.
        DateTime created = back.CreatedOn;
        back.ReadLicense(licence.BuildDocument());

        Assert.True(back.HasExpiry && back.HasTitle && back.AllowOffline && back.AllowOverwrite && back.IsDraft && back.IsSigned);
        // These flags were never set on the source, so they must come back false; this catches a
        // reader that turns every flag on.
        Assert.False(back.IncludeHeaders || back.AllowExport || back.IsCompressed || back.Pmo4qRAmct);
        Assert.Equal(new[] { 3, 7, 5, 2 }, new[] { back.Edition, back.Revision, back.Margin, back.MaxDevices });
        Assert.Equal("someone", back.Author);
        Assert.Equal(licence.Payload, back.Payload);
        Assert.Equal("blue", back.Attributes["colour"]);
        Assert.Equal("9", back.Attributes["size"]);
        // The date and the key bytes are written with hidden formats ("1640", "1648", "1632"):
        // the stand-in's text does not cut back into a date, nor into the key.
        Assert.Equal(created, back.CreatedOn);
        Assert.NotEqual(licence.Handle.GetKeyBytes(), back.Handle.GetKeyBytes());
    }

    [Fact]
    public void SetPathsReadsATextRecordAndResolvesItsPaths()
    {
        var text = new StringBuilder("[12018]\n");
        // Every key the section holds is given a line, including those with empty values.
        foreach (int key in new[] { 8842, 10058, 12054, 12102, 11974, 9056, 10220, 10260 })
            text.Append(key + " =\n");
        foreach (int key in new[] { 10016, 11070, 9860, 9898, 9936, 9978, 11120, 10856, 10918, 10990 })
            text.Append(key + " = False\n");
        foreach (int key in new[] { 11174, 11224, 10546, 10594 })
            text.Append(key + " = 4\n");
        // The text after ';' is a comment, not part of the value. A value starting with '<' is
        // left unresolved.
        text.Append("10100 = data.bin\n10140 = /abs/title.txt\n10180 = <author\n10300 = content/x.txt ; resolved\n");
        string path = Path.Combine(folder, "licence.txt");
        File.WriteAllText(path, text.ToString());

        var licence = new LicenseCore.CipherTransform();
        licence.SetPaths(path);

        Assert.Equal(4, licence.MaxDevices);
        // The relative value is joined to the licence file's folder with a backslash, whatever the
        // platform separator is.
        Assert.Equal(folder + "\\data.bin", licence.DataPath);
        Assert.Equal("/abs/title.txt", licence.Title);
        Assert.Equal("<author", licence.Author2);
        // A key written with nothing after '=' reads as an empty string, not null.
        Assert.Equal("", licence.BackupPath);
        Assert.Equal(folder + "\\content/x.txt", licence.Content);
    }

    [Fact]
    public void SaveAsTextWritesRelativePathsAndKeepsTheRecordsOwn()
    {
        string path = Path.Combine(folder, "licence.txt");
        var licence = new LicenseCore.CipherTransform { DataPath = Path.Combine(folder, "data.bin"), Author = "someone" };
        // With false the record is written as text, which is why the file is read back line by
        // line below.
        licence.Save(path, false);

        string[] lines = File.ReadAllLines(path);
        Assert.Equal("3292120183298", lines[0]);
        Assert.Contains("11974320=320someone320;320", lines);
        // The data path is written relative to the licence's folder and keeps its leading slash.
        Assert.Contains("10100320=320/data.bin320;320", lines);
        // Saving converts only the written text; the object's own path stays absolute.
        Assert.Equal(Path.Combine(folder, "data.bin"), licence.DataPath);
    }

    [Fact]
    public void PathsAreCombinedWithAndMadeRelativeToTheBase()
    {
        var licence = new LicenseCore.CipherTransform();
        Assert.Equal("/abs/a.bin", licence.CombineWithBase("/base/licence.txt", "/abs/a.bin"));
        Assert.Equal("/base\\rel/a.bin", licence.CombineWithBase("/base/licence.txt", "rel/a.bin"));
        Assert.Equal("<kept", licence.CombineWithBase("/base/licence.txt", "<kept"));
        // Only a path under the base folder is shortened. Any other path is returned unchanged.
        Assert.Equal("/a.bin", licence.MakeRelativeToBase("/base/licence.txt", "/base/a.bin"));
        Assert.Equal("rel/a.bin", licence.MakeRelativeToBase("/base/licence.txt", "rel/a.bin"));
        Assert.Equal("<kept", licence.MakeRelativeToBase("/base/licence.txt", "<kept"));
    }

    [Fact]
    public void LicenceThatFailsIsRefusedAndTheHandleReset()
    {
        var owner = new LicenseCore.CipherTransform();
        var licence = new LicenseCore.CipherTransform();
        string saved = Path.Combine(folder, "licence.lic");
        // A licence saved by the code itself; its encryption keys are hidden strings, so the
        // saved bytes do not decrypt here.
        owner.SaveToFile(saved);
        // Four ways to fail: bytes that do not decrypt, a missing file, bytes that are not a
        // licence, and the saved bytes loaded with false. Each one must reset the handle.
        AssertRefused(licence, () => licence.LoadFromFile(saved, true, owner));
        AssertRefused(licence, () => licence.LoadFromFile(Path.Combine(folder, "missing.lic"), true, owner));
        AssertRefused(licence, () => licence.TryLoadBytes(Encoding.ASCII.GetBytes("not a licence"), true, owner));
        AssertRefused(licence, () => licence.TryLoadBytes(File.ReadAllBytes(saved), false, owner));
    }

    [Fact]
    public void OwnersKeyRefusesSignatures()
    {
        var owner = new LicenseCore.CipherTransform();
        byte[] data = Encoding.ASCII.GetBytes("inner licence");
        Assert.False(LicenseCore.CipherTransform.VerifyData(owner.Handle.GetRsaProvider(), data, new byte[128]));
        // A 16-byte signature must also give false, not throw.
        Assert.False(LicenseCore.CipherTransform.VerifyData(owner.Handle.GetRsaProvider(), data, new byte[16]));
    }

    /// <summary>
    /// A refused load must leave a new, unloaded handle with different key bytes. Nothing from the
    /// old handle or the failed load may survive.
    /// </summary>
    private static void AssertRefused(LicenseCore.CipherTransform licence, Action load)
    {
        LicenseCore.ForwardingCalls before = licence.Handle;
        byte[] key = before.GetKeyBytes();
        load();
        Assert.NotSame(before, licence.Handle);
        Assert.NotEqual(key, licence.Handle.GetKeyBytes());
        Assert.False(licence.Handle.GetIsLoaded());
    }
}
