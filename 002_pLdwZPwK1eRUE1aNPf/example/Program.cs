using System;
using System.IO;
using pLdwZPwK1eRUE1aNPf;

// Drives the licensing core on the files it is given:
//   pLdwZPwK1eRUE1aNPf.Example.exe <licence text file> <licence file> <text>
internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("usage: pLdwZPwK1eRUE1aNPf.Example.exe <licence text file> <licence file> <text>");
            // Exit code 2 means the argument count was wrong.
            return 2;
        }

        var payload = new LicenseCore.CipherPayload(new StreamReader(args[0]));
        var sections = payload.Sections();
        for (int i = 0; i < sections.Count; i++)
        {
            LicenseCore.LicenseRecord section = sections.GetSectionAt(i);
            Console.WriteLine("[" + section.Name + "]");
            foreach (string key in section.GetKeys())
            {
                Console.WriteLine("  " + key + " = " + section.GetValue(key));
            }
        }
        Console.WriteLine("written back (hidden brackets and separators show as their ids):");
        var written = new StringWriter();
        payload.WriteTo(written);
        Console.Write(written.ToString());

        var owner = new LicenseCore.CipherTransform();
        var licence = new LicenseCore.CipherTransform();
        // The handle is captured before loading. A refused licence replaces it, so reference
        // equality tells the outcome.
        LicenseCore.ForwardingCalls handle = licence.Handle;
        licence.LoadFromFile(args[1], true, owner);
        Console.WriteLine("licence " + args[1] + ": " + (ReferenceEquals(handle, licence.Handle) ? "loaded" : "refused, handle reset"));

        Console.WriteLine("host key: " + LicenseCore.CipherState.BuildHostKey());
        // The table must exist before ComputeAsciiHash runs.
        LicenseCore.Crc32.InitializeDefault();
        // The first four hash bytes are read in machine byte order and printed as 8 hex digits.
        Console.WriteLine("CRC-32 of \"" + args[2] + "\": " + BitConverter.ToUInt32(LicenseCore.Crc32.ComputeAsciiHash(args[2]), 0).ToString("X8"));
        return 0;
    }
}
