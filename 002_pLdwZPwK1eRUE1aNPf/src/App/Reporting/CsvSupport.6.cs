using System;
using System.IO;
using System.Text;

namespace App.Reporting
{
    internal sealed partial class CsvSupport
    {
        /// <summary>
        /// Reads a CVS file.
        /// </summary>
        internal partial class CsvReader : IDisposable
        {
            /// <summary>
            /// Reads the rest of the line after a comment marker.
            /// </summary>
            private void ReadQuotedValue()
            {
                // Sets atEnd before the text is read, so the state already shows a comment was
                // found.
                SkipBlanks();
                atEnd = true;

                int val;
                do
                {
                    val = ReadChar();
                    // The -1 returned at end of input is not appended, yet it still ends the loop.
                    if (val != -1)
                        commentBuilder.Append((char)val);
                }
                while (!IsEndOfRecord(val));

                TrimBuilderEnd(commentBuilder);
            }

            /// <summary>
            /// Removes trailing white space from the builder.
            /// </summary>
            private void TrimBuilderEnd(StringBuilder builder)
            {
                string text = builder.ToString();
                // The builder is cleared and refilled because StringBuilder has no TrimEnd of its
                // own.
                builder.Remove(0, GetBuilderLength(builder));
                builder.Append(text.TrimEnd());
            }

            /// <summary>
            /// Reads a key and its value.
            /// </summary>
            private void ReadRecord()
            {
                currentKind = EntryKind.Key;

                // Everything before the first quote character is taken as the key; reaching the
                // end of the line first is an error that names the first quote character.
                int next = PeekChar();
                while (!IsQuote(next))
                {
                    if (IsEndOfRecord(next))
                        throw new CsvFormatException(this, FormatMessage(GetMessage(2972), quoteChars[0]));

                    AppendChar(fieldBuffer, (char)ReadChar());
                    next = PeekChar();
                }

                // Consumes the separator found by the loop above.
                ReadChar();
                ReadQuotedField();
                // Runs after the value to skip the rest of the line and to pick up any trailing
                // comment.
                ReadUnquotedField();
                TrimBuilderEnd(fieldBuffer);
            }

            /// <summary>
            /// Read the colunm value.
            /// </summary>
            private void ReadQuotedField()
            {
                bool quoted = false;
                int nonBlankCount = 0;

                SkipBlanks();

                while (true)
                {
                    int val = PeekChar();
                    if (!IsWhitespace(val))
                        nonBlankCount++;

                    if (val == '"')
                    {
                        ReadChar();
                        // Only a quote that is the first non-blank character opens a quoted value;
                        // any later quote ends the field and is consumed, so the text after it is
                        // left to the caller.
                        if (!quoted && nonBlankCount == 1)
                        {
                            quoted = true;
                            continue;
                        }
                        break;
                    }

                    // A newline or end of input before the closing quote is a format error, so a
                    // quoted value can never run past its line.
                    if (quoted && IsEndOfRecord(val))
                        throw new CsvFormatException(this, GetMessage(3044));

                    // A backslash followed only by blanks and then a newline joins the next line
                    // to this value: the backslash, the blanks and the newline are all dropped.
                    // Carriage returns in that run are discarded, so CRLF line ends continue as
                    // well.
                    if (isInEntry && val == '\\')
                    {
                        StringBuilder pending = new StringBuilder();
                        pending.Append((char)ReadChar());

                        while (PeekChar() != '\n' && IsWhitespace(PeekChar()))
                        {
                            if (PeekChar() == '\r')
                                ReadChar();
                            else
                                pending.Append((char)ReadChar());
                        }

                        if (PeekChar() == '\n')
                        {
                            ReadChar();
                            continue;
                        }

                        // When something other than a newline follows the blanks, the backslash
                        // and the blanks are kept in the value exactly as read.
                        AppendString(lineBuffer, pending.ToString());
                    }

                    // Without the parentheses this reads as (atStart && delimiter) || end of
                    // record, so a comment marker only ends the value when atStart is set.
                    if (atStart && IsDelimiter(val) || IsEndOfRecord(val))
                        break;

                    AppendChar(lineBuffer, (char)ReadChar());
                }

                // Trailing blanks are trimmed only for unquoted values; blanks inside quotes are
                // kept.
                if (!quoted)
                    TrimBuilderEnd(lineBuffer);
            }

            /// <summary>
            /// Reads a section name between brackets.
            /// </summary>
            private void ReadBracketField()
            {
                currentKind = EntryKind.Section;

                ReadChar();
                int next = PeekChar();
                // A missing closing bracket before the end of the line is an error; the bracket
                // itself is consumed by SkipToEndOfLine along with anything that follows it.
                while (next != ']')
                {
                    if (IsEndOfRecord(next))
                        throw new CsvFormatException(this, GetMessage(3100));

                    AppendChar(fieldBuffer, (char)ReadChar());
                    next = PeekChar();
                }

                SkipToEndOfLine();
                TrimBuilderEnd(fieldBuffer);
            }

            /// <summary>
            /// Reads up to the end of the line and picks up a trailing comment.
            /// </summary>
            private void ReadUnquotedField()
            {
                int val = ReadChar();
                while (!IsEndOfRecord(val))
                {
                    if (IsDelimiter(val))
                    {
                        // When endOfInput is set the text after the comment marker is discarded
                        // instead of stored.
                        if (endOfInput)
                            SkipToEndOfLine();
                        else
                            ReadQuotedValue();
                        return;
                    }

                    val = ReadChar();
                }
            }

            /// <summary>
            /// Skips all characters up to the end of the line.
            /// </summary>
            private void SkipToEndOfLine()
            {
                int val;
                do
                {
                    val = ReadChar();
                }
                while (!IsEndOfRecord(val));
            }

            /// <summary>
            /// Gets the next character.
            /// </summary>
            /// <returns></returns>
            private int ReadChar()
            {
                int val = ReadFromReader(reader);
                // Only '\n' starts a new line and resets the column to 1; '\r' advances the column
                // like any other character, so CRLF input counts it once.
                if (val == '\n')
                {
                    HiksIVkn7g++;
                    columnNumber = 1;
                }
                else
                {
                    columnNumber++;
                }
                return val;
            }

            /// <summary>
            /// Peeks the next character.
            /// </summary>
            /// <returns></returns>
            private int PeekChar()
            {
                // Peek does not move the position, so line and column change only in ReadChar.
                return reader.Peek();
            }

            private bool IsDelimiter(int val)
            {
                return ContainsChar(commentMarkers, val);
            }

            private bool IsQuote(int val)
            {
                return ContainsChar(quoteChars, val);
            }

            private bool ContainsChar(char[] chars, int val)
            {
                for (int i = 0; i < chars.Length; i++)
                {
                    if (val == chars[i])
                        return true;
                }
                return false;
            }

            /// <summary>
            /// Checks if the character is a white space.
            /// </summary>
            /// <returns></returns>
            private bool IsWhitespace(int val)
            {
                return val == ' ' || val == '\t' || val == '\r' || val == '\n';
            }

            /// <summary>
            /// Skips white space up to the end of the line.
            /// </summary>
            private void SkipBlanks()
            {
                // The end-of-record check stops at '\n', so blanks are never skipped onto the next
                // line; '\r' is still skipped.
                while (IsWhitespace(PeekChar()) && !IsEndOfRecord(PeekChar()))
                    ReadChar();
            }

            /// <summary>
            /// Checks if the character is a new line or the end of input.
            /// </summary>
            /// <param name="val"></param>
            /// <returns></returns>
            private bool IsEndOfRecord(int val)
            {
                // -1 is what TextReader returns at end of input, so the last line needs no
                // trailing newline.
                return val == '\n' || val == -1;
            }

            internal static void CloseReader(TextReader textReader)
            {
                textReader.Close();
            }

            internal static void CopyArray(Array source, int sourceIndex, Array destination, int destinationIndex, int length)
            {
                Array.Copy(source, sourceIndex, destination, destinationIndex, length);
            }

            internal static void DisposeReader(CsvReader csvReader, bool disposing)
            {
                csvReader.Dispose(disposing);
            }

            internal static int GetBuilderLength(StringBuilder builder)
            {
                return builder.Length;
            }

            internal static StringBuilder RemoveFromBuilder(StringBuilder builder, int startIndex, int length)
            {
                return builder.Remove(startIndex, length);
            }

            internal static string GetMessage(int id)
            {
                return StringTable.StringLookup.GetString(id);
            }

            internal static string FormatMessage(string format, object arg)
            {
                return string.Format(format, arg);
            }

            internal static StringBuilder AppendChar(StringBuilder builder, char value)
            {
                return builder.Append(value);
            }

            internal static StringBuilder AppendString(StringBuilder builder, string value)
            {
                return builder.Append(value);
            }

            internal static int ReadFromReader(TextReader textReader)
            {
                return textReader.Read();
            }
        }

        /// <summary>
        /// Describes set of named fields of a single record
        /// </summary>
        internal sealed partial class ConfigRecord
        {
            /// <summary>
            /// Fields are looked up both by key and by position in this one collection.
            /// </summary>
            private CsvFieldCollection fieldsByName = new CsvFieldCollection();
            private string name = "";
            private string source;
            private int position;

            /// <summary>
            /// Create a new ConfigRecord instance
            /// </summary>
            public ConfigRecord(string name, string source)
            {
                this.name = name;
                this.source = source;
            }

            /// <summary>
            /// Create a new ConfigRecord instance
            /// </summary>
            public ConfigRecord(string name) : this(name, null) { }

            public string Name
            {
                get { return name; }
            }

            public string GetSource()
            {
                return source;
            }

            public int GetFieldCount()
            {
                return fieldsByName.Count;
            }

            public string GetFieldValue(string key)
            {
                // A missing key gives null rather than an exception.
                if (!HasField(key))
                    return null;

                IniEntry entry = (IniEntry)fieldsByName[key];
                return entry.GetValue();
            }

            public IniEntry GetEntryAt(int index)
            {
                return (IniEntry)GetByIndex(fieldsByName, index);
            }
        }
    }
}
