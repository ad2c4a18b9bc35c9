/*
 * Manages named configuration records and writes them out as text. ConfigRecord keeps its keys and
 * its comment lines in one name-indexed collection, and gives comment and blank lines generated
 * names so they keep their place among the keys. IConfigReader holds ConfigRecord instances under
 * each record's Name. CsvWriter wraps a TextWriter, tracks a WriteState and emits key and
 * key-value lines, moving that state to Writing on each write and to Closed on Close.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace App.Reporting
{
	internal sealed partial class CsvSupport
	{
		internal sealed partial class ConfigRecord
		{
			/// <summary>
			/// Collects only Key entries, in the collection's positional order, and skips comment
			/// and blank-line entries; returns an empty array when there are none.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public string[] GetKeyNames()
			{
				ArrayList names = new ArrayList();
				for (int index = 0; index < this.fieldsByName.Count; index++)
				{
					IniEntry entry = (IniEntry)this.fieldsByName.GetValueAt(index);
					if (entry.GetKind() == EntryKind.Key)
					{
						names.Add(entry.Name);
					}
				}
				string[] result = new string[names.Count];
				names.CopyTo(result, 0);
				return result;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool HasKey(string name)
			{
				// Relies on the name indexer yielding null for an absent name.
				return !(this.fieldsByName[name] == null);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetKey(string name, string value, string comment)
			{
				IniEntry entry = null;
				// Adds a new entry when the name is absent. Otherwise it updates the existing
				// entry in place, so the entry keeps its position and its comment is replaced,
				// even by null.
				if (!this.HasKey(name))
				{
					entry = new IniEntry(name, value, EntryKind.Key, comment);
					this.fieldsByName.Add(name, entry);
					return;
				}
				entry = (IniEntry)this.fieldsByName[name];
				entry.SetValue(value);
				entry.SetComment(comment);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetKey(string name, string value)
			{
				IniEntry entry = null;
				// Same add-or-update as the three-argument overload, but a new entry gets a null
				// comment while an existing one takes the record's besscC3kK7 value.
				if (!this.HasKey(name))
				{
					entry = new IniEntry(name, value, EntryKind.Key, null);
					this.fieldsByName.Add(name, entry);
					return;
				}
				entry = (IniEntry)this.fieldsByName[name];
				entry.SetValue(value);
				entry.SetComment(this.besscC3kK7);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AddComment(string comment)
			{
				// Builds a synthetic entry name from a looked-up prefix plus the position counter,
				// so a counter of 2 appends "2". Incrementing the counter afterwards gives the
				// next comment a different suffix.
				string name = StringTable.StringLookup.c1xF64inI(3152) + this.position;
				IniEntry item = new IniEntry(name, null, EntryKind.Comment, comment);
				this.fieldsByName.Add(name, item);
				this.position++;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AddBlankLine()
			{
				// A blank line is stored as a Comment entry whose comment text is null.
				this.AddComment(null);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void RemoveKey(string name)
			{
				// The guard makes removing an absent name a no-op.
				if (this.HasKey(name))
				{
					this.fieldsByName.Remove(name);
				}
			}
		}

		/// <summary>
		/// Holds ConfigRecord objects under each record's Name, reachable by name or by position;
		/// the ICollection members delegate to the inner collection.
		/// </summary>
		internal class IConfigReader : ICollection, IEnumerable
		{
			private CsvFieldCollection records;

			public ConfigRecord this[int index]
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return (ConfigRecord)this.records.GetValueAt(index);
				}
			}

			public ConfigRecord this[string name]
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return (ConfigRecord)this.records[name];
				}
			}

			public int Count
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return this.records.Count;
				}
			}

			public object SyncRoot
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return this.records.SyncRoot;
				}
			}

			public bool IsSynchronized
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return this.records.IsSynchronized;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Add(ConfigRecord record)
			{
				// Rejects a record the inner collection already reports containing, before
				// anything is stored under its Name.
				if (this.records.Contains(record))
				{
					throw new ArgumentException(StringTable.StringLookup.c1xF64inI(3172));
				}
				this.records.Add(record.Name, record);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Remove(string name)
			{
				this.records.Remove(name);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void CopyTo(Array array, int index)
			{
				this.records.CopyTo(array, index);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void CopyTo(ConfigRecord[] array, int index)
			{
				((ICollection)this.records).CopyTo(array, index);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public IEnumerator GetEnumerator()
			{
				return (IEnumerator)this.records.FgifUsJ6PH();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public IConfigReader()
			{
				this.records = new CsvFieldCollection();
			}
		}

		internal partial class CsvWriter : IDisposable
		{
			private int indentSize;

			private bool quoteAll;

			private WriteState state;

			private char quoteChar;

			private char delimiter;

			private TextWriter writer;

			private string newLine;

			private StringBuilder indentBuilder;

			private Stream stream;

			private bool disposed;

			public int IndentSize
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return this.indentSize;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					// Negative sizes throw. Otherwise the builder is cleared and refilled so it
					// holds exactly value spaces: 4 gives four spaces and 0 leaves it empty.
					if (value < 0)
					{
						throw new ArgumentException(StringTable.StringLookup.c1xF64inI(3226));
					}
					this.indentSize = value;
					this.indentBuilder.Remove(0, this.indentBuilder.Length);
					for (int index = 0; index < value; index++)
					{
						this.indentBuilder.Append(' ');
					}
				}
			}

			public bool QuoteAll
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return this.quoteAll;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					this.quoteAll = value;
				}
			}

			public WriteState State
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return this.state;
				}
			}

			public char QuoteChar
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return this.quoteChar;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					this.quoteChar = value;
				}
			}

			public char Delimiter
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return this.delimiter;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					this.delimiter = value;
				}
			}

			public Stream BaseStream
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return this.stream;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Close()
			{
				// The state becomes Closed only after the underlying writer closes; if that call
				// throws, the state is left as it was.
				this.writer.Close();
				this.state = WriteState.Closed;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Flush()
			{
				this.writer.Flush();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string ToString()
			{
				return this.writer.ToString();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void WriteKey(string name)
			{
				// The closed check runs before the state is set to Writing; the emitted line is
				// the name between two looked-up strings.
				this.ThrowIfClosed();
				this.state = WriteState.Writing;
				this.WriteLine(StringTable.StringLookup.c1xF64inI(3292) + name + StringTable.StringLookup.c1xF64inI(3298));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void WriteKeyValue(string name, string value)
			{
				this.ThrowIfClosed();
				this.state = WriteState.Writing;
				// Uses the same framing as WriteKey, then appends the value after passing it
				// through BuildFieldText.
				this.WriteLine(string.Concat(StringTable.StringLookup.c1xF64inI(3292), name, StringTable.StringLookup.c1xF64inI(3298), this.BuildFieldText(value)));
			}
		}
	}
}
