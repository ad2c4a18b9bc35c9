/*
 * Reads and writes a sectioned key/value text format inside LicenseCore, and reports parse
 * failures with the reader's position. ReadEntry builds an IniLineReader configured for a
 * ParseState, and ParseLine drains that reader into two shared fields: scanner, which holds the
 * sections, and items, which holds comment lines seen before the first section header. WriteTo and
 * Save emit the same structure back in stored order. IniParseException carries the failing reader
 * so its message can include column and line.
 */
namespace pLdwZPwK1eRUE1aNPf
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Threading;

    internal sealed partial class LicenseCore
    {
        [Serializable]
        internal sealed partial class IniParseException : SystemException
        {
            /// <summary>
            /// Set only by the (line, message) constructor; while it is null, LineNumber and
            /// ColumnNumber return 0 and Message falls back to reason.
            /// </summary>
            private IniLineReader failedLine;
            private string reason = "";

            public int LineNumber()
            {
                if (this.failedLine != null)
                {
                    return LineNumberOf(this.failedLine);
                }
                return 0;
            }

            public int ColumnNumber()
            {
                if (this.failedLine != null)
                {
                    return ColumnNumberOf(this.failedLine);
                }
                return 0;
            }

            public override string Message
            {
                get
                {
                    if (this.failedLine == null)
                    {
                        return this.reason;
                    }
                    // With a reader attached, the decoded format string receives the base message,
                    // then column, then line, in that argument order.
                    return string.Format(Thread.CurrentThread.CurrentCulture, dufOQLVV1RChLJ7BUS.ByteTransforms.DecodeString(2736), base.Message, this.ColumnNumber(), this.LineNumber());
                }
            }

            public IniParseException()
            {
                this.reason = dufOQLVV1RChLJ7BUS.ByteTransforms.DecodeString(2802);
            }

            public IniParseException(string message)
                : base(message)
            {
                this.reason = message;
            }

            /// <summary>
            /// Only the base state is restored here, so failedLine stays null and reason keeps its
            /// empty initializer; Message then returns that empty reason.
            /// </summary>
            protected IniParseException(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
            }

            public IniParseException(IniLineReader line, string message)
                : base(message)
            {
                this.failedLine = line;
                this.reason = message;
            }

            /// <summary>
            /// Takes object and casts, so passing anything other than an IniLineReader throws
            /// InvalidCastException.
            /// </summary>
            internal static int LineNumberOf(object line)
            {
                return ((IniLineReader)line).GetLineNumber();
            }

            internal static int ColumnNumberOf(object line)
            {
                return ((IniLineReader)line).GetColumnNumber();
            }
        }

        internal sealed partial class CipherPayload
        {
            public CipherPayload()
            {
                this.scanner = new IRecordVisitor();
                this.items = new ArrayList();
            }

            /// <summary>
            /// Both convenience constructors wrap their source in a StreamReader and chain to the
            /// constructor that takes a reader.
            /// </summary>
            public CipherPayload(Stream stream) : this(new StreamReader(stream))
            {
            }

            public CipherPayload(string path) : this(new StreamReader(path))
            {
            }

            /// <summary>
            /// Returns the live section collection, so changes made through it show up in the next
            /// WriteTo.
            /// </summary>
            public IRecordVisitor Sections()
            {
                return this.scanner;
            }

            /// <summary>
            /// Writes header comments first, then each section header followed by its entries and
            /// comment lines in stored order. Entry kinds other than Default and Pseudo are skipped.
            /// The wrapped writer is closed at the end.
            /// </summary>
            public void WriteTo(TextWriter textWriter)
            {
                IndentedWriter writer = new IndentedWriter(textWriter);
                foreach (string line in this.items)
                {
                    writer.WriteLine(line);
                }
                for (int i = 0; i < this.scanner.Count; i++)
                {
                    LicenseRecord section = (LicenseRecord) this.scanner.GetSectionAt(i);
                    writer.WriteAttribute(section.Name, section.GetDefaultValue());
                    for (int j = 0; j < section.GetEntryCount(); j++)
                    {
                        IniEntry entry = section.GetEntryAt(j);
                        switch (entry.GetKind())
                        {
                            case LineKind.Default:
                                writer.WriteKeyValueWithType(entry.Name, entry.GetValue(), entry.GetComment());
                                break;

                            case LineKind.Pseudo:
                                writer.WriteLine(entry.GetComment());
                                break;
                        }
                    }
                }
                writer.CloseWriter();
            }

            /// <summary>
            /// WriteTo already closes the writer through CloseWriter, and this Close runs after it
            /// returns.
            /// </summary>
            public void Save(string path)
            {
                StreamWriter writer = new StreamWriter(path);
                this.WriteTo(writer);
                writer.Close();
            }

            private void ParseLine(IniLineReader reader)
            {
                // Comment text must be kept, because Pseudo lines are stored and written back out
                // rather than dropped.
                reader.SetIgnoreTrailingComments(false);
                // Pseudo lines are routed on this flag: before any section header they go to the
                // header list, and afterwards they go to the current section.
                bool inSection = false;
                LicenseRecord section = null;
                while (reader.ReadName())
                {
                    switch (reader.GetCurrentKind())
                    {
                        case LineKind.Section:
                            inSection = true;
                            // A repeated section name replaces the earlier section as a whole
                            // instead of merging into it; for input "[a] x=1 [a] y=2", section a
                            // ends up holding only y.
                            if (this.scanner.GetSection(reader.Name) != null)
                            {
                                this.scanner.RemoveSection(reader.Name);
                            }
                            // The section's own value is what WriteTo later passes to
                            // WriteAttribute as the section default.
                            section = new LicenseRecord(reader.Name, reader.GetValue());
                            this.scanner.AddSection(section);
                            break;

                        case LineKind.Default:
                            // Precondition: a key/value line must come after a section header,
                            // since section is null until the first Section line.
                            section.SetValue(reader.Name, reader.GetValue(), reader.GetComment());
                            break;

                        case LineKind.Pseudo:
                            if (inSection)
                            {
                                section.LogUpdate(reader.GetComment());
                            }
                            else
                            {
                                this.items.Add(reader.GetComment());
                            }
                            break;
                    }
                }
                // The reader is closed here once input runs out, so a reader passed to ParseLine
                // cannot be reused afterwards.
                reader.CloseReader();
            }

            /// <summary>
            /// Only builds and configures the reader; nothing is read here. Extended turns
            /// SetCommentAfterValue off and SetLineContinuation on; ColonSeparated turns
            /// SetCommentAfterValue off and uses ':' as the only separator. Any other state keeps
            /// the reader's defaults.
            /// </summary>
            private IniLineReader ReadEntry(TextReader textReader, ParseState state)
            {
                IniLineReader reader = new IniLineReader(textReader);
                switch (state)
                {
                    case ParseState.Extended:
                        reader.SetCommentAfterValue(false);
                        reader.SetLineContinuation(true);
                        break;

                    case ParseState.ColonSeparated:
                        reader.SetCommentAfterValue(false);
                        reader.SetSeparators(new char[] { ':' });
                        break;
                }
                return reader;
            }
        }
    }
}
