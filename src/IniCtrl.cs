using System;
using System.Collections.Generic;
using System.IO;

namespace SYRIREL
{
    /// <summary>
    /// Reads and writes one INI file ("[section]" and "key=value" lines) in managed code. Section
    /// and key names match ignoring case.
    /// </summary>
    public class IniCtrl
    {
        private readonly string path;

        /// <summary>
        /// An empty path means the program's own settings file: the assembly's name plus ".ini",
        /// in the program's folder.
        /// </summary>
        public IniCtrl(string path)
        {
            if (path == "")
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, typeof(IniCtrl).Assembly.GetName().Name + ".ini");
            }
            this.path = path;
        }

        /// <summary>
        /// Returns the key's value, trimmed, or def when the file, the section or the key is missing.
        /// </summary>
        public string GetIniString(string section, string key, string def)
        {
            if (!File.Exists(path))
            {
                return def;
            }
            string[] lines = File.ReadAllLines(path);
            int i = FindKey(lines, section, key, out _);
            if (i < 0)
            {
                return def;
            }
            return lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Replaces the key's value in place, or adds the key (and the section, and the file) where
        /// missing. Every other line stays as it was.
        /// </summary>
        public void SetIniString(string section, string key, string value)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int sectionEnd;
            int i = FindKey(lines, section, key, out sectionEnd);
            if (i >= 0)
            {
                lines[i] = lines[i].Substring(0, lines[i].IndexOf('=') + 1) + value;
            }
            else if (sectionEnd >= 0)
            {
                lines.Insert(sectionEnd, key + "=" + value);
            }
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            File.WriteAllLines(path, lines);
        }

        /// <summary>
        /// Returns the index of the key's line in the section, or -1. sectionEnd is the index after
        /// the section's last non-blank line, or -1 when there is no such section.
        /// </summary>
        private static int FindKey(IList<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        sectionEnd = i + 1;
                    }
                }
                else if (inSection && line.Length > 0)
                {
                    sectionEnd = i + 1;
                    int eq = line.IndexOf('=');
                    if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}
