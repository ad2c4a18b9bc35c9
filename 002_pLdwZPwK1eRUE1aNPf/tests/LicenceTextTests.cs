using System.IO;
using pLdwZPwK1eRUE1aNPf;
using Xunit;

/// <summary>
/// The licence text format. The writer's section brackets, separators' padding and comment
/// padding are hidden strings: the stand-in leaves their ids, "3292", "3298" and "320".
/// </summary>
public class LicenceTextTests
{
    /// <summary>
    /// The header comment comes before any section. The "per site" line becomes an entry of First,
    /// and the blank line ends that section.
    /// </summary>
    private const string Text = "; header\n[First]\nname = alpha ; the name\ncount=2\n; per site\n\n[Second]\nflag = yes\n";

    [Fact]
    public void ReadsSectionsKeysAndComments()
    {
        var payload = new LicenseCore.CipherPayload(new StringReader(Text));
        var sections = payload.Sections();
        Assert.Equal(2, sections.Count);
        var first = sections.GetSection("First");
        Assert.Equal(new[] { "name", "count" }, first.GetKeys());
        Assert.Equal("alpha", first.GetValue("name"));
        Assert.Equal("the name", first.GetEntryAt(0).GetComment());
        Assert.Equal("2", first.GetValue("count"));
        Assert.Equal(LicenseCore.LineKind.Pseudo, first.GetEntryAt(2).GetKind());
        Assert.Equal("per site", first.GetEntryAt(2).GetComment());
        Assert.Equal("yes", sections.GetSectionAt(1).GetValue("flag"));
    }

    [Fact]
    public void EditedDocumentIsWrittenWithItsCommentsInPlaceAndTheStandInPlaceholders()
    {
        var payload = new LicenseCore.CipherPayload(new StringReader(Text));
        payload.Sections().GetSection("First").SetValue("count", "3", null);
        // The output shows that this replaces the value and drops the line's inline comment.
        payload.Sections().GetSection("First").AppendValue("name", "beta");
        // Removing Second drops its lines. Comments in First stay where they were.
        payload.Sections().RemoveSection("Second");
        var added = new LicenseCore.LicenseRecord("Third");
        added.SetValue("key", "value", "note");
        payload.Sections().AddSection(added);
        var output = new StringWriter { NewLine = "\n" };
        payload.WriteTo(output);
        Assert.Equal(
            ";320header\n" +
            "3292First3298320;320\n" +
            "name320=320beta\n" +
            "count320=3203\n" +
            ";320per site\n" +
            "3292Third3298\n" +
            "key320=320value320;320note\n",
            output.ToString());
    }

    [Fact]
    public void MalformedLineReportsItsLineAndColumn()
    {
        var error = Assert.Throws<LicenseCore.IniParseException>(
            () => new LicenseCore.CipherPayload(new StringReader("[First]\nbroken\n")));
        // Lines and columns count from 1. Column 7 is just past the six characters of "broken",
        // where '=' was expected.
        Assert.Equal(2, error.LineNumber());
        Assert.Equal(7, error.ColumnNumber());
    }
}
