/*
 * Keeps the program's settings in settings.ini in FormMain.AppPath. The file is read into memory
 * once, when My.Settings is first touched, and rewritten whole on every write. Reads come only
 * from the in-memory dictionaries. ProxySection exposes the proxy settings as properties, each
 * tied to one key in [Proxy] and converted with the invariant culture. Section and key names match
 * without regard to case. A missing key reads as null for strings and as the type's default for
 * typed reads, such as false or 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Tellenia.DeskList
{
    /// <summary>
    /// The program's settings: My.Settings.Ini and My.Settings.Proxy.
    /// </summary>
    static class My
    {
        /// <summary>
        /// Created on the first access to My, and shared by every caller from then on.
        /// </summary>
        public static readonly Settings Settings = new Settings();
    }

    class Settings
    {
        public Settings()
        {
            // Main creates this folder before it connects the database, so Write can create the
            // file there.
            Ini = new IniFile(Path.Combine(FormMain.AppPath, "settings.ini"));
            Proxy = new ProxySection(Ini);
        }

        public IniFile Ini { get; }

        public ProxySection Proxy { get; }

        /// <summary>
        /// A plain INI file of [Section] and key=value lines, saved on every write.
        /// </summary>
        public class IniFile
        {
            /// <summary>
            /// Every Write rewrites the whole file at this path.
            /// </summary>
            private readonly string path;
            /// <summary>
            /// A section's keys live in their own case-insensitive dictionary, so "proxy" and
            /// "Proxy" name the same section.
            /// </summary>
            private readonly Dictionary<string, Dictionary<string, string>> sections =
                new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

            public IniFile(string path)
            {
                this.path = path;
                // With no file, the sections start empty and every read returns null or the
                // default.
                if (!File.Exists(path)) return;

                // Lines that come before the first section header have no section and are skipped.
                Dictionary<string, string> section = null;
                foreach (string raw in File.ReadAllLines(path))
                {
                    string line = raw.Trim();
                    // A repeated header reopens the existing section, so the keys of both parts
                    // merge.
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        section = GetSection(line.Substring(1, line.Length - 2));
                    }
                    else if (section != null && line.IndexOf('=') > 0)
                    {
                        int eq = line.IndexOf('=');
                        // Only the key is trimmed. A later duplicate key overwrites an earlier
                        // one, and "Host= a " stores " a ".
                        section[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
                    }
                }
            }

            /// <summary>
            /// The stored string, or null when the key is missing.
            /// </summary>
            public string Read(string section, string key)
            {
                // Reads and writes lock the same dictionary, so a read never sees a half-finished
                // write.
                lock (sections)
                {
                    Dictionary<string, string> values;
                    string value;
                    if (sections.TryGetValue(section, out values) && values.TryGetValue(key, out value)) return value;
                    return null;
                }
            }

            public T Read<T>(string section, string key)
            {
                // With no default given, a missing key reads as default(T): false for the bool
                // settings and 0 for the port.
                return Read(section, key, default(T));
            }

            /// <summary>
            /// The stored value converted with the invariant culture, else the default.
            /// </summary>
            public T Read<T>(string section, string key, T defaultValue)
            {
                string value = Read(section, key);
                if (value == null) return defaultValue;
                try
                {
                    // For example, "8080" converts to 8080 for int, and "True" or "false" convert
                    // for bool. A value such as "abc" throws inside ChangeType and falls back to
                    // the default.
                    return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return defaultValue;
                }
            }

            public void Write(string section, string key, object value)
            {
                lock (sections)
                {
                    // Convert.ToString turns a null value into an empty string, so writing null
                    // stores "Key=", which later reads back as "" rather than null. Bools are
                    // stored as "True" or "False".
                    GetSection(section)[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
                    var lines = new List<string>();
                    foreach (var s in sections)
                    {
                        lines.Add("[" + s.Key + "]");
                        foreach (var v in s.Value) lines.Add(v.Key + "=" + v.Value);
                    }
                    // The file is rebuilt from memory, section by section, in dictionary order.
                    File.WriteAllLines(path, lines);
                }
            }

            /// <summary>
            /// Creates and registers an empty section on first use. Callers are the constructor and
            /// Write, which holds the lock.
            /// </summary>
            private Dictionary<string, string> GetSection(string name)
            {
                Dictionary<string, string> values;
                if (!sections.TryGetValue(name, out values))
                {
                    values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    sections[name] = values;
                }
                return values;
            }
        }

        /// <summary>
        /// The [Proxy] section, set in Settings, Proxy.
        /// </summary>
        public class ProxySection
        {
            /// <summary>
            /// The name of the INI section in which every proxy key is stored.
            /// </summary>
            private const string Section = "Proxy";
            private readonly IniFile ini;

            public ProxySection(IniFile ini)
            {
                this.ini = ini;
            }

            /// <summary>
            /// Each getter reads the value from memory, and each setter rewrites the whole file.
            /// </summary>
            public bool UseCustomProxy
            {
                get { return ini.Read<bool>(Section, "UseCustomProxy"); }
                set { ini.Write(Section, "UseCustomProxy", value); }
            }

            public bool DisableAuthenticationPrompt
            {
                get { return ini.Read<bool>(Section, "DisableAuthenticationPrompt"); }
                set { ini.Write(Section, "DisableAuthenticationPrompt", value); }
            }

            public string CustomProxyHost
            {
                get { return ini.Read(Section, "CustomProxyHost"); }
                set { ini.Write(Section, "CustomProxyHost", value); }
            }

            public int CustomProxyPort
            {
                // A missing or non-numeric port reads as 0.
                get { return ini.Read<int>(Section, "CustomProxyPort"); }
                set { ini.Write(Section, "CustomProxyPort", value); }
            }

            public bool CustomProxyRequiresAuthentication
            {
                get { return ini.Read<bool>(Section, "CustomProxyRequiresAuthentication"); }
                set { ini.Write(Section, "CustomProxyRequiresAuthentication", value); }
            }

            public string CustomProxyUsername
            {
                get { return ini.Read(Section, "CustomProxyUsername"); }
                set { ini.Write(Section, "CustomProxyUsername", value); }
            }

            public string CustomProxyPassword
            {
                // Stored as plain text, the same as the other keys.
                get { return ini.Read(Section, "CustomProxyPassword"); }
                set { ini.Write(Section, "CustomProxyPassword", value); }
            }

            public string CustomProxyDomain
            {
                get { return ini.Read(Section, "CustomProxyDomain"); }
                set { ini.Write(Section, "CustomProxyDomain", value); }
            }
        }
    }
}
