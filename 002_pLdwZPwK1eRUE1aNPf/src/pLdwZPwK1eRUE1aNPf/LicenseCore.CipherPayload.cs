/*
 * Builds a payload by creating a fresh IRecordVisitor and an empty ArrayList, registering the
 * instance with InitializeInstance, then passing the input to ParseLine; TextReader input is first
 * turned into an entry by ReadEntry with a ParseState, and the one-argument TextReader constructor
 * supplies default(ParseState).
 */
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;

namespace pLdwZPwK1eRUE1aNPf {
internal sealed partial class LicenseCore {
    internal sealed partial class CipherPayload {
        private IRecordVisitor scanner;
        private ArrayList items;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CipherPayload(TextReader reader) : this(reader, default(ParseState)) {
            // Runs only after the chained constructor has already parsed the input.
            ReportFailure();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CipherPayload(TextReader reader, ParseState style) {
            AppInitializer.Startup.Initialize();
            scanner = new IRecordVisitor();
            items = new ArrayList();
            InitializeInstance(this);
            ParseLine(ReadEntry(reader, style));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CipherPayload(IniLineReader reader) {
            ReportFailure();
            scanner = new IRecordVisitor();
            items = new ArrayList();
            InitializeInstance(this);
            ParseLine(reader);
        }
    }
}
}
