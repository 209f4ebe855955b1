using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace com.honeywell.usp.Fog.IniConfig
{
    /// <summary>
    /// The configuration file in use.
    /// </summary>
    public static class ConfigData
    {
        public static string fileName;
    }

    /// <summary>
    /// Reads and writes a plain INI file: "[Section]" lines, then "Key=Value" lines.
    /// </summary>
    public static class IniUtil
    {
        static readonly object SyncRoot = new object();

        /// <summary>
        /// Leaves the fallback in value when the file, the section or the key is absent.
        /// </summary>
        public static void GetKey(string guid, string file, string section, string key, ref string value, string fallback)
        {
            value = Find(file, section, key) ?? fallback;
        }

        /// <summary>
        /// Leaves the fallback in value when the key is absent or is not a number.
        /// </summary>
        public static void GetKey(string guid, string file, string section, string key, ref int value, int fallback)
        {
            int number;
            value = int.TryParse(Find(file, section, key), out number) ? number : fallback;
        }

        public static void SetKey(string guid, string file, string section, string key, int value)
        {
            SetKey(guid, file, section, key, value.ToString());
        }

        /// <summary>
        /// Creates the folder, the file, the section and the key as needed and keeps every other line.
        /// </summary>
        public static void SetKey(string guid, string file, string section, string key, string value)
        {
            lock (SyncRoot)
            {
                var lines = File.Exists(file) ? new List<string>(File.ReadAllLines(file)) : new List<string>();
                var sectionLine = lines.FindIndex(line => IsSection(line, section));
                if (sectionLine < 0)
                {
                    lines.Add("[" + section + "]");
                    lines.Add(key + "=" + value);
                }
                else
                {
                    var end = sectionLine + 1;
                    while (end < lines.Count && !lines[end].TrimStart().StartsWith("[") && KeyOf(lines[end]) != key)
                    {
                        end++;
                    }
                    if (end < lines.Count && KeyOf(lines[end]) == key)
                    {
                        lines[end] = key + "=" + value;
                    }
                    else
                    {
                        lines.Insert(end, key + "=" + value);
                    }
                }
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllLines(file, lines);
            }
        }

        /// <summary>
        /// Stores the HMAC-SHA256 of the file's content, keyed by the guid, in the file beside it
        /// with ".hash" appended.
        /// </summary>
        public static void UpdateHash(string guid, string file)
        {
            lock (SyncRoot)
            {
                using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(guid)))
                {
                    var hash = hmac.ComputeHash(File.ReadAllBytes(file));
                    File.WriteAllText(file + ".hash", Convert.ToBase64String(hash));
                }
            }
        }

        static string Find(string file, string section, string key)
        {
            lock (SyncRoot)
            {
                if (!File.Exists(file))
                {
                    return null;
                }
                var inSection = false;
                foreach (var line in File.ReadAllLines(file))
                {
                    if (line.TrimStart().StartsWith("["))
                    {
                        inSection = IsSection(line, section);
                    }
                    else if (inSection && KeyOf(line) == key)
                    {
                        return line.Substring(line.IndexOf('=') + 1);
                    }
                }
                return null;
            }
        }

        static bool IsSection(string line, string section)
        {
            return line.Trim() == "[" + section + "]";
        }

        static string KeyOf(string line)
        {
            var equals = line.IndexOf('=');
            return equals < 0 ? null : line.Substring(0, equals).Trim();
        }
    }
}
