/*
 * Parses lines of settings into a string-keyed Hashtable that GetValue reads. Each line is split
 * by a compiled regex into at most three parts: three parts give a key and its value on one line,
 * two parts name a key whose value is the next one-part line, and a key still waiting when another
 * key or the end arrives gets a fixed default text. Values pass through a second regex replacement
 * first, and only the first occurrence of a key is stored.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace pLdwZPwK1eRUE1aNPf {
internal sealed partial class LicenseCore {
    [DefaultMember("Item")]
    internal sealed partial class SettingsMap {
        private Hashtable entries;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SettingsMap(string[] lines) {
            RunInit();
            InitializeInstance(this);
            entries = new Hashtable();
            Regex splitter = new Regex((string)ResolveLiteral(2646), RegexOptions.Compiled);
            Regex replacer = new Regex(dufOQLVV1RChLJ7BUS.ByteTransforms.GetString(2678), RegexOptions.Compiled);
            string key = null;
            string[] source = lines;
            for (int index = 0; index < source.Length; index++) {
                string line = source[index];
                // Limiting Split to three pieces keeps any later separators inside the value part.
                string[] parts = (string[])RegexSplit(splitter, line, 3);
                // Other lengths have no case and leave the pending key unchanged.
                switch (parts.Length) {
                case 3:
                    // A key from an earlier two-part line that got no value line takes the default
                    // before the new key is handled.
                    if (key != null && !ContainsKey(entries, key)) {
                        entries.Add(key, ResolveLiteral(2724));
                    }
                    key = parts[1];
                    // Duplicate keys are skipped rather than added, since Hashtable.Add throws on
                    // an existing key.
                    if (!ContainsKey(entries, key)) {
                        parts[2] = replacer.Replace(parts[2], (string)ResolveLiteral(2716));
                        AddEntry(entries, key, parts[2]);
                    }
                    key = null;
                    break;
                case 2:
                    if (key != null && !ContainsKey(entries, key)) {
                        AddEntry(entries, key, dufOQLVV1RChLJ7BUS.ByteTransforms.GetString(2724));
                    }
                    key = parts[1];
                    break;
                // A one-part line is a value only when a key is pending; otherwise it is ignored.
                case 1:
                    if (key != null) {
                        if (!ContainsKey(entries, key)) {
                            parts[0] = (string)RegexReplace(replacer, parts[0], dufOQLVV1RChLJ7BUS.ByteTransforms.GetString(2716));
                            entries.Add(key, parts[0]);
                        }
                        key = null;
                    }
                    break;
                }
            }
            // Covers a two-part key on the last line, which no following line could complete.
            if (key != null && !ContainsKey(entries, key)) {
                AddEntry(entries, key, ResolveLiteral(2724));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public string GetValue(string key) {
            // Returns null for an unknown key, because the Hashtable indexer does not throw.
            return (string)entries[key];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static SettingsMap() {
            InitializeStatics();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunInit() {
            AppInitializer.Startup
            .Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveLiteral(int id) {
            return dufOQLVV1RChLJ7BUS.ByteTransforms.GetString(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegexSplit(object regex, object input, int count) {
            return ((Regex)regex).Split((string)input, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ContainsKey(object table, object key) {
            return ((Hashtable)table).Contains(key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegexReplace(object regex, object input, object replacement) {
            return ((Regex)regex).Replace((string)input, (string)replacement);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddEntry(object table, object key, object value) {
            ((Hashtable)table).Add(key, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeStatics() {
            RuntimeBootstrap.DependencyLoader
            .Initialize();
        }
    }
}
}
