using System;
using dufOQLVV1RChLJ7BUS;
using System.Runtime.CompilerServices;
using System.Xml;
using System.IO;
using System.Text;

namespace pLdwZPwK1eRUE1aNPf
{
	internal sealed partial class LicenseCore
	{
		internal class IniEntry
		{
			private LineKind kind = LineKind.Empty;

			private string entryName = "";

			private string value = "";

			private string comment;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public LineKind GetKind()
			{
				return kind;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetKind(LineKind newKind)
			{
				kind = newKind;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string GetValue()
			{
				return value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetValue(string newValue)
			{
				value = newValue;
			}

			public string Name
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return entryName;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string GetComment()
			{
				return comment;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetComment(string newComment)
			{
				comment = newComment;
			}

			/// <summary>
			/// The name is fixed at construction. Value, kind and comment can change afterward.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal IniEntry(string name, string value, LineKind kind, string comment)
			{
				entryName = name;
				this.value = value;
				this.kind = kind;
				this.comment = comment;
			}
		}

		internal partial class IniLineReader : IDisposable
		{
			/// <summary>
			/// Line and column are 1-based.
			/// </summary>
			private int lineNumber = 1;

			private int columnNumber = 1;

			private LineKind currentKind = LineKind.Empty;

			private System.IO.TextReader reader;

			private bool ignoreTrailingComments;

			private System.Text.StringBuilder fieldBuffer = new System.Text.StringBuilder();

			private System.Text.StringBuilder lineBuffer = new System.Text.StringBuilder();

			private System.Text.StringBuilder commentBuilder = new System.Text.StringBuilder();

			private ReadState state = ReadState.Initial;

			private bool hasComment;

			private bool disposed;

			private bool lineContinuation;

			private bool commentAfterValue = true;

			private char[] commentMarkers = new char[1] { ';' };

			private char[] separatorChars = new char[1] { '=' };

			public string Name
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return fieldBuffer.ToString();
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string GetValue()
			{
				return lineBuffer.ToString();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public LineKind GetCurrentKind()
			{
				return currentKind;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string GetComment()
			{
				// The comment is only exposed once hasComment is set. ClearBuffers resets
				// hasComment, so each new read starts with a null comment.
				if (!hasComment)
				{
					return null;
				}
				return commentBuilder.ToString();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public int GetLineNumber()
			{
				return lineNumber;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public int GetColumnNumber()
			{
				return columnNumber;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool IgnoresTrailingComments()
			{
				return ignoreTrailingComments;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetIgnoreTrailingComments(bool value)
			{
				ignoreTrailingComments = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public ReadState GetState()
			{
				return state;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool AllowsLineContinuation()
			{
				return lineContinuation;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetLineContinuation(bool value)
			{
				lineContinuation = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool AllowsCommentAfterValue()
			{
				return commentAfterValue;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetCommentAfterValue(bool value)
			{
				commentAfterValue = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public IniLineReader(string filePath)
			{
				reader = new System.IO.StreamReader(filePath);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public IniLineReader(System.IO.TextReader textReader)
			{
				reader = textReader;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool ReadName()
			{
				bool result = false;
				// Returns false after end of input or after CloseReader, so loops over it always
				// terminate.
				if (state != ReadState.EndOfFile && state != ReadState.Closed)
				{
					state = ReadState.Interactive;
					result = ReadValue();
				}
				return result;
			}

			/// <summary>
			/// Skips everything up to the next section header and stops on it. Returns false if
			/// input ends first.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool ReadEntry()
			{
				bool result = false;
				do
				{
					result = ReadName();
				}
				while (currentKind != LineKind.Section && result);
				return result;
			}

			/// <summary>
			/// Moves to the next key within the current section. Reaching a section header returns
			/// false, and that header has already been consumed.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool AdvanceToEntry()
			{
				bool result = false;
				do
				{
					result = ReadName();
					if (currentKind == LineKind.Section)
					{
						result = false;
						break;
					}
					if (currentKind == LineKind.Default)
					{
						break;
					}
				}
				while (result);
				return result;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void CloseReader()
			{
				ClearBuffers();
				state = ReadState.Closed;
				if (reader != null)
				{
					CloseReader(reader);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Dispose()
			{
				Dispose(disposing: true);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public char[] GetNoMarkers()
			{
				return new char[0];
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetNoMarkers(char[] markers)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public char[] GetSeparators()
			{
				// Returns a copy, so changing the result does not alter the reader's separators.
				char[] array = new char[separatorChars.Length];
				CopyArray(separatorChars, 0, array, 0, separatorChars.Length);
				return array;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetSeparators(char[] separators)
			{
				// At least one separator is required. The array is kept as passed, so later
				// changes by the caller affect parsing.
				if (separators.Length < 1)
				{
					throw new ArgumentException(ByteTransforms.GetString(2900));
				}
				separatorChars = separators;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected virtual void Dispose(bool disposing)
			{
				// The disposed flag makes repeated Dispose calls, and the finalizer after an
				// explicit Dispose, close the reader only once.
				if (disposed)
				{
					return;
				}
				reader.Close();
				disposed = true;
				// Only an explicit Dispose suppresses finalization. A run from the finalizer
				// passes false.
				if (disposing)
				{
					System.GC.SuppressFinalize(this);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			~IniLineReader()
			{
				DisposeReader(this, disposing: false);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void ClearBuffers()
			{
				fieldBuffer.Remove(0, GetBuilderLength(fieldBuffer));
				lineBuffer.Remove(0, lineBuffer.Length);
				RemoveFromBuilder(commentBuilder, 0, commentBuilder.Length);
				currentKind = LineKind.Empty;
				hasComment = false;
			}

			/// <summary>
			/// Reads one line-level item. The next character is peeked before the buffers are
			/// cleared, so it stays in the stream for the branch that handles it.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool ReadValue()
			{
				bool result = true;
				int ch = PeekChar();
				ClearBuffers();
				// A leading comment marker means the line has no name. The kind is Pseudo and the
				// rest of the line is read as the comment.
				if (IsDelimiter(ch))
				{
					currentKind = LineKind.Pseudo;
					ReadChar();
					ReadQuotedValue();
					return result;
				}
				switch (ch)
				{
				case ' ':
				case '\t':
				case '\r':
					// Blanks, tabs and carriage returns before an item are skipped, then the read
					// starts over, so indented lines parse the same as unindented ones.
					SkipBlanks();
					result = ReadValue();
					break;
				// A bare line break is consumed and still returns true with kind Empty, so callers
				// see blank lines as entries rather than as the end.
				case '\n':
					ReadChar();
					break;
				case '[':
					ReadBracketField();
					break;
				// End of input is sticky. Once the state is EndOfFile, ReadName returns false
				// without touching the reader.
				case -1:
					state = ReadState.EndOfFile;
					result = false;
					break;
				default:
					ReadRecord();
					break;
				}
				return result;
			}
		}

		/// <summary>
		/// The line parsing of the reader.
		/// </summary>
		internal partial class IniLineReader : IDisposable
		{
			/// <summary>
			/// Reads the rest of the line after a comment marker.
			/// </summary>
			private void ReadQuotedValue()
			{
				// Sets hasComment before the text is read, so the state already shows a comment
				// was found.
				SkipBlanks();
				hasComment = true;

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
				currentKind = LineKind.Default;

				// Everything before the first quote character is taken as the key; reaching the
				// end of the line first is an error that names the first quote character.
				int next = PeekChar();
				while (!IsQuote(next))
				{
					if (IsEndOfRecord(next))
						throw new IniParseException(this, FormatMessage(GetMessage(2972), separatorChars[0]));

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
			/// Reads the value after the separator.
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
						throw new IniParseException(this, GetMessage(3044));

					// A backslash followed only by blanks and then a newline joins the next line
					// to this value: the backslash, the blanks and the newline are all dropped.
					// Carriage returns in that run are discarded, so CRLF line ends continue as
					// well.
					if (lineContinuation && val == '\\')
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

					// Without the parentheses this reads as (commentAfterValue && delimiter) ||
					// end of record, so a comment marker only ends the value when
					// commentAfterValue is set.
					if (commentAfterValue && IsDelimiter(val) || IsEndOfRecord(val))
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
				currentKind = LineKind.Section;

				ReadChar();
				int next = PeekChar();
				// A missing closing bracket before the end of the line is an error; the bracket
				// itself is consumed by SkipToEndOfLine along with anything that follows it.
				while (next != ']')
				{
					if (IsEndOfRecord(next))
						throw new IniParseException(this, GetMessage(3100));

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
						// When ignoreTrailingComments is set the text after the comment marker is
						// discarded instead of stored.
						if (ignoreTrailingComments)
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
					lineNumber++;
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
				return ContainsChar(separatorChars, val);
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

			internal static void DisposeReader(IniLineReader reader, bool disposing)
			{
				reader.Dispose(disposing);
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
				return ByteTransforms.GetString(id);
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

}
}
