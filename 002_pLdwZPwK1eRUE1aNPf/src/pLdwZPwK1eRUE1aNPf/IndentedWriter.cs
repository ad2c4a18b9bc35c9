/*
 * Writes line-oriented text through a TextWriter: section lines, which wrap a name between two
 * looked-up strings; key/value lines joined by a configurable separator; free-text lines prefixed
 * with a configurable comment character; and blank lines. A state field decides which calls are
 * allowed. It starts at Start, blank and text lines move it to Preamble, and section lines move it
 * to Section. Key/value lines are accepted only in Section, and CloseWriter sets Closed so later
 * writes throw. Every line passes through WriteRawLine and then WriteToOutput, which add the
 * captured newline and the indentText prefix.
 */
using System;
using System.IO;
using System.Text;
using dufOQLVV1RChLJ7BUS;

namespace pLdwZPwK1eRUE1aNPf
{
    internal sealed partial class LicenseCore
    {
        internal partial class IndentedWriter : IDisposable
        {
            /// <summary>
            /// Writes through the given writer: comments start with ';', keys and values are
            /// separated by '='.
            /// </summary>
            public IndentedWriter(TextWriter textWriter)
            {
                writer = textWriter;
                // The base stream is read only from a StreamWriter; any other TextWriter, such as
                // a StringWriter, leaves it null.
                baseStream = textWriter is StreamWriter ? (Stream)GetStreamWriterBaseStream(textWriter) : null;
                // The newline is captured once here, so changing textWriter.NewLine later does not
                // affect lines written by this class.
                newLine = textWriter.NewLine;
                // indentText starts empty, so lines carry no prefix until something is added to
                // this buffer.
                indentText = new StringBuilder();
                commentChar = ';';
                separator = '=';
                // Starting in Start means WriteKeyValue and WriteKeyValueWithType throw until
                // WriteText or WriteAttribute has written a section line.
                state = WriterState.Start;
            }

            public WriterState GetState()
            {
                return state;
            }

            public char GetCommentChar()
            {
                return commentChar;
            }

            public void SetCommentChar(char value)
            {
                commentChar = value;
            }

            public char GetSeparator()
            {
                return separator;
            }

            public void SetSeparator(char value)
            {
                separator = value;
            }

            public Stream GetBaseStream()
            {
                return baseStream;
            }

            /// <summary>
            /// After this call ThrowIfClosed makes every write method throw, while Flush and
            /// ToString still go straight to the underlying writer.
            /// </summary>
            public void CloseWriter()
            {
                writer.Close();
                state = WriterState.Closed;
            }

            public void Flush()
            {
                FlushWriter(writer);
            }

            public override string ToString()
            {
                return writer.ToString();
            }

            /// <summary>
            /// Writes the name between the strings for ids 3292 and 3298 and switches to Section,
            /// which is what allows key/value lines to follow.
            /// </summary>
            public void WriteText(string name)
            {
                ThrowIfClosed();
                state = WriterState.Section;
                WriteRawLine((string)Concat3(LookupString(3292), name, LookupString(3298)));
            }

            /// <summary>
            /// Writes the same line as WriteText with a trailing comment appended; a null comment
            /// makes FormatLiteral return "", so the output then matches WriteText.
            /// </summary>
            public void WriteAttribute(string name, string comment)
            {
                ThrowIfClosed();
                state = WriterState.Section;
                WriteRawLine((string)Concat4(LookupString(3292), name, LookupString(3298), FormatLiteral(comment)));
            }

            /// <summary>
            /// EnsureWritable throws unless the last state change came from a section line. The
            /// line is built as key, lookup 320, separator, lookup 320, formatted value.
            /// </summary>
            public void WriteKeyValue(string key, string value)
            {
                EnsureWritable();
                object[] parts = new object[5];
                parts[0] = key;
                parts[1] = LookupString(320);
                // The separator between key and value can be changed between calls, so lines
                // already written keep the separator that was current then.
                parts[2] = separator;
                parts[3] = LookupString(320);
                parts[4] = FormatValue(value);
                WriteRawLine((string)ConcatArray(parts));
            }

            /// <summary>
            /// Builds the same line as WriteKeyValue with a trailing comment added; with a null
            /// comment the output is identical to WriteKeyValue.
            /// </summary>
            public void WriteKeyValueWithType(string key, string value, string comment)
            {
                EnsureWritable();
                object[] parts = new object[6];
                parts[0] = key;
                parts[1] = LookupString(320);
                parts[2] = separator;
                parts[3] = LookupString(320);
                parts[4] = FormatValue(value);
                parts[5] = FormatLiteral(comment);
                WriteRawLine((string)ConcatArray(parts));
            }

            /// <summary>
            /// Only Start is promoted to Preamble, so a blank line written inside a section leaves
            /// key/value writing allowed.
            /// </summary>
            public void WriteBlankLine()
            {
                ThrowIfClosed();
                if (state == WriterState.Start)
                {
                    state = WriterState.Preamble;
                }
                WriteRawLine("");
            }

            /// <summary>
            /// A null text writes an empty line instead of a lone comment character; like
            /// WriteBlankLine, it leaves the Section state unchanged.
            /// </summary>
            public void WriteLine(string text)
            {
                ThrowIfClosed();
                if (state == WriterState.Start)
                {
                    state = WriterState.Preamble;
                }
                if (text != null)
                {
                    // Text lines are prefixed with the comment character, so changing it with
                    // SetCommentChar also changes how free-text lines and trailing comments begin.
                    WriteRawLine((string)ConcatObjects(commentChar, LookupString(320), text));
                }
                else
                {
                    WriteRawLine("");
                }
            }

            public void Dispose()
            {
                DisposeInstance(this, true);
            }

            /// <summary>
            /// The isDisposed flag makes a second Dispose a no-op. The text writer is closed before
            /// its base stream.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (isDisposed)
                {
                    return;
                }
                CloseTextWriter(writer);
                baseStream.Close();
                isDisposed = true;
                if (disposing)
                {
                    // GC.SuppressFinalize is called only on the disposing path, which is the path
                    // Dispose() takes.
                    SuppressFinalizer(this);
                }
            }

            /// <summary>
            /// With isQuoting on, the value is wrapped in double quotes before the removal, so abc
            /// becomes "abc" and then loses every occurrence of lookup 3410.
            /// </summary>
            private string FormatValue(string value)
            {
                if (isQuoting)
                {
                    return RemoveSubstring((string)ConcatObjects('"', value, '"'));
                }
                return RemoveSubstring(value);
            }

            /// <summary>
            /// Start and Preamble throw, and Section returns normally. The Closed case repeats the
            /// ThrowIfClosed check that runs first.
            /// </summary>
            private void EnsureWritable()
            {
                ThrowIfClosed();
                switch (state)
                {
                    case WriterState.Start:
                    case WriterState.Preamble:
                        throw new InvalidOperationException((string)LookupString(3304));
                    case WriterState.Closed:
                        throw new InvalidOperationException((string)LookupString(3366));
                    case WriterState.Section:
                        return;
                }
            }

            private void ThrowIfClosed()
            {
                if (state == WriterState.Closed)
                {
                    throw new InvalidOperationException((string)LookupString(3366));
                }
            }

            /// <summary>
            /// Returning "" for null lets callers concatenate the result unconditionally. Otherwise
            /// the result is lookup 320, the current comment character, lookup 320, then the
            /// comment.
            /// </summary>
            private string FormatLiteral(string comment)
            {
                if (comment == null)
                {
                    return "";
                }
                object[] parts = new object[4];
                parts[0] = LookupString(320);
                parts[1] = commentChar;
                parts[2] = LookupString(320);
                parts[3] = comment;
                return string.Concat(parts);
            }

            private void WriteToOutput(string text)
            {
                // Every line is written after the current contents of indentText, so anything left
                // in that buffer repeats at the start of each line.
                writer.Write((string)ConcatStrings(indentText.ToString(), text));
            }

            /// <summary>
            /// Each call produces one line ending in the newline captured by the constructor.
            /// </summary>
            private void WriteRawLine(string text)
            {
                WriteToOutput((string)ConcatStrings(text, newLine));
            }

            /// <summary>
            /// Deletes every occurrence of lookup 3410 through string.Replace with an empty string.
            /// The text must not be null, because Replace is called on it.
            /// </summary>
            private string RemoveSubstring(string text)
            {
                return (string)ReplaceText(text, LookupString(3410), "");
            }

            /// <summary>
            /// Callers cast the result to string, and the same id always goes through
            /// ByteTransforms.Qim2yZOru.
            /// </summary>
            internal static object LookupString(int id)
            {
                return ByteTransforms.Qim2yZOru(id);
            }

            /// <summary>
            /// These static helpers cast their object arguments to the real types and make one
            /// library call each; an argument of the wrong type throws InvalidCastException.
            /// </summary>
            internal static object RemoveRange(object builder, int start, int length)
            {
                return ((StringBuilder)builder).Remove(start, length);
            }

            internal static object AppendChar(object builder, char value)
            {
                return ((StringBuilder)builder).Append(value);
            }

            /// <summary>
            /// Called only after the constructor has checked that the writer is a StreamWriter.
            /// </summary>
            internal static object GetStreamWriterBaseStream(object streamWriter)
            {
                return ((StreamWriter)streamWriter).BaseStream;
            }

            internal static void FlushWriter(object textWriter)
            {
                ((TextWriter)textWriter).Flush();
            }

            internal static object Concat3(object first, object second, object third)
            {
                return string.Concat((string)first, (string)second, (string)third);
            }

            internal static object Concat4(object first, object second, object third, object fourth)
            {
                return string.Concat((string)first, (string)second, (string)third, (string)fourth);
            }

            internal static object ConcatArray(object values)
            {
                return string.Concat((object[])values);
            }

            internal static object ConcatObjects(object first, object second, object third)
            {
                return string.Concat(first, second, third);
            }

            internal static void DisposeInstance(object instance, bool disposing)
            {
                ((IndentedWriter)instance).Dispose(disposing);
            }

            internal static void CloseTextWriter(object textWriter)
            {
                ((TextWriter)textWriter).Close();
            }

            internal static void SuppressFinalizer(object instance)
            {
                GC.SuppressFinalize(instance);
            }

            internal static object ConcatStrings(object first, object second)
            {
                return string.Concat((string)first, (string)second);
            }

            internal static object ReplaceText(object text, object oldValue, object newValue)
            {
                return ((string)text).Replace((string)oldValue, (string)newValue);
            }
        }
    }
}
