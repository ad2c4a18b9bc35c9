/*
 * Writes delimited key/value lines to an underlying writer, guarding each write with a state
 * field. WritePair and WriteTriple pass through EnsureOpen before formatting, while EndRecord and
 * WriteComment check only ThrowIfClosed and move BeforeStart to AfterStart. Every line goes
 * through WriteLine and then WriteRaw, which add the newline and a prefix. Dispose closes the
 * writer and stream once.
 */
using System;

namespace App.Reporting
{
    internal sealed partial class CsvSupport
    {
        internal partial class CsvWriter : IDisposable
        {
            // Methods
            public void WritePair(string key, string value)
            {
                this.EnsureOpen();
                // The line is the key, a looked-up separator string, the delimiter, the same
                // separator again, then the value after QuoteField.
                this.WriteLine(key + StringTable.StringLookup.c1xF64inI(320) + this.delimiter + StringTable.StringLookup.c1xF64inI(320) + this.QuoteField(value));
            }

            public void WriteTriple(string key, string value, string comment)
            {
                this.EnsureOpen();
                // Same layout as WritePair plus the comment suffix. A null comment adds nothing,
                // so the output then matches WritePair.
                this.WriteLine(key + StringTable.StringLookup.c1xF64inI(320) + this.delimiter + StringTable.StringLookup.c1xF64inI(320) + this.QuoteField(value) + this.BuildFieldText(comment));
            }

            public void EndRecord()
            {
                this.ThrowIfClosed();
                // A writer still in BeforeStart moves to AfterStart. Any other state is left
                // unchanged.
                if (this.state == CsvSupport.WriteState.BeforeStart)
                {
                    this.state = CsvSupport.WriteState.AfterStart;
                }
                this.WriteLine("");
            }

            public void WriteComment(string text)
            {
                this.ThrowIfClosed();
                if (this.state == CsvSupport.WriteState.BeforeStart)
                {
                    this.state = CsvSupport.WriteState.AfterStart;
                }
                // A null text gives a blank line instead of a comment line.
                if (text == null)
                {
                    this.WriteLine("");
                    return;
                }
                this.WriteLine(this.quoteChar + StringTable.StringLookup.c1xF64inI(320) + text);
            }

            public void Dispose()
            {
                this.Dispose(true);
            }

            protected virtual void Dispose(bool disposing)
            {
                // The disposed flag makes repeat calls do nothing. The writer is closed before the
                // stream beneath it.
                if (!this.disposed)
                {
                    this.writer.Close();
                    this.stream.Close();
                    this.disposed = true;
                    // Finalization is suppressed only on the Dispose() path, where disposing is
                    // true.
                    if (disposing)
                    {
                        GC.SuppressFinalize(this);
                    }
                }
            }

            private string QuoteField(string value)
            {
                // With quoteAll set, the value is wrapped in double quotes before EscapeQuotes
                // runs, so the removal pass also sees the added quotes.
                return this.quoteAll ? this.EscapeQuotes('"' + value + '"') : this.EscapeQuotes(value);
            }

            private void EnsureOpen()
            {
                this.ThrowIfClosed();
                // BeforeStart, AfterStart and AfterEquals throw, and AfterNewLine returns. A state
                // with no case falls through without throwing.
                switch (this.state)
                {
                    case CsvSupport.WriteState.BeforeStart:
                    case CsvSupport.WriteState.AfterStart:
                        throw new InvalidOperationException(StringTable.StringLookup.c1xF64inI(3304));
                    case CsvSupport.WriteState.AfterEquals:
                        throw new InvalidOperationException(StringTable.StringLookup.c1xF64inI(3366));
                    case CsvSupport.WriteState.AfterNewLine:
                        return;
                }
            }

            private void ThrowIfClosed()
            {
                // Only AfterEquals is rejected here, so EndRecord and WriteComment can run from
                // BeforeStart or AfterStart, unlike the pair writers.
                if (this.state == CsvSupport.WriteState.AfterEquals)
                {
                    throw new InvalidOperationException(StringTable.StringLookup.c1xF64inI(3366) as string);
                }
            }

            private string BuildFieldText(string comment)
            {
                if (comment == null)
                {
                    return "";
                }
                return StringTable.StringLookup.c1xF64inI(320) + this.quoteChar + StringTable.StringLookup.c1xF64inI(320) + comment;
            }

            private void WriteRaw(string text)
            {
                // Every write is prefixed with the text of L08fH7Utcd, since WriteLine also routes
                // through here.
                this.writer.Write(this.L08fH7Utcd.ToString() + text);
            }

            private void WriteLine(string text)
            {
                this.WriteRaw(text + this.newLine);
            }

            private string EscapeQuotes(string text)
            {
                // Each occurrence of the looked-up string is removed. A null text throws here,
                // since Replace is called on it.
                return text.Replace(StringTable.StringLookup.c1xF64inI(3410), "");
            }
        }
    }
}
