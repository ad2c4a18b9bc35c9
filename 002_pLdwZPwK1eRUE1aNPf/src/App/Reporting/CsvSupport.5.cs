using System;
using System.Runtime.CompilerServices;
using System.Xml;

namespace App.Reporting
{
	internal sealed partial class CsvSupport
	{
		internal class IniEntry
		{
			private EntryKind kind = EntryKind.Empty;

			private string entryName = "";

			private string value = "";

			private string comment;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public EntryKind GetKind()
			{
				return kind;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetKind(EntryKind newKind)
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
			protected internal IniEntry(string name, string value, EntryKind kind, string comment)
			{
				entryName = name;
				this.value = value;
				this.kind = kind;
				this.comment = comment;
			}
		}

		internal partial class CsvReader : IDisposable
		{
			/// <summary>
			/// Line and column are 1-based.
			/// </summary>
			private int lineNumber = 1;

			private int columnNumber = 1;

			private EntryKind currentKind = EntryKind.Empty;

			private System.IO.TextReader reader;

			private bool endOfInput;

			private System.Text.StringBuilder fieldBuffer = new System.Text.StringBuilder();

			private System.Text.StringBuilder lineBuffer = new System.Text.StringBuilder();

			private System.Text.StringBuilder commentBuilder = new System.Text.StringBuilder();

			private ReadState state = ReadState.Initial;

			private bool atEnd;

			private bool disposed;

			private bool isInEntry;

			private bool atStart = true;

			private char[] commentMarkers = new char[1] { ';' };

			private char[] quoteChars = new char[1] { '=' };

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
			public EntryKind GetCurrentKind()
			{
				return currentKind;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string GetComment()
			{
				// The comment is only exposed once atEnd is set. ClearBuffers resets atEnd, so
				// each new read starts with a null comment.
				if (!atEnd)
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
			public bool IsEndOfInput()
			{
				return endOfInput;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetEndOfInput(bool value)
			{
				endOfInput = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public ReadState GetState()
			{
				return state;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool IsInEntry()
			{
				return isInEntry;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetInEntry(bool value)
			{
				isInEntry = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool IsAtStart()
			{
				return atStart;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetAtStart(bool value)
			{
				atStart = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public CsvReader(string filePath)
			{
				reader = new System.IO.StreamReader(filePath);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public CsvReader(System.IO.TextReader textReader)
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
				while (currentKind != EntryKind.Section && result);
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
					if (currentKind == EntryKind.Section)
					{
						result = false;
						break;
					}
					if (currentKind == EntryKind.Key)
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
				char[] array = new char[quoteChars.Length];
				CopyArray(quoteChars, 0, array, 0, quoteChars.Length);
				return array;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetSeparators(char[] separators)
			{
				// At least one separator is required. The array is kept as passed, so later
				// changes by the caller affect parsing.
				if (separators.Length < 1)
				{
					throw new ArgumentException(StringTable.StringLookup.GetString(2900));
				}
				quoteChars = separators;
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
			~CsvReader()
			{
				DisposeReader(this, disposing: false);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void ClearBuffers()
			{
				fieldBuffer.Remove(0, GetBuilderLength(fieldBuffer));
				lineBuffer.Remove(0, lineBuffer.Length);
				RemoveFromBuilder(commentBuilder, 0, commentBuilder.Length);
				currentKind = EntryKind.Empty;
				atEnd = false;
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
				// A leading separator character means the line has no name. The kind stays Empty
				// and the rest of the line is read as the value.
				if (IsDelimiter(ch))
				{
					currentKind = EntryKind.Empty;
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
					ReadValue();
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
	}
}
