/*
 * Keeps INI-style settings in one static dictionary keyed by section and key, shared by every
 * caller in the process. ParseIniFile fills it from a file. GetSetting and AddSetting read or
 * replace single entries. SaveSettings writes the whole dictionary back, grouped by section, and
 * nothing reaches disk until it runs.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace DralaRioLauncher
{
    /// <summary>
    /// Dictionary key. Default struct equality compares both strings, so the same key name in two
    /// sections gives two separate entries.
    /// </summary>
    public struct SectionPair
    {
        public string section;
        public string key;
    }

    class IniParser
    {
        private static Dictionary<SectionPair, string> data = new Dictionary<SectionPair, string>();

        public static void ParseIniFile(string path)
        {
            if (File.Exists(path))
            {
                // The store is cleared only once the file is known to exist, so a missing file
                // leaves earlier entries in place before the exception below.
                data.Clear();
                try
                {
                    string current_section = "";

                    using (StreamReader sr = new StreamReader(path))
                    {
                        while (sr.Peek() >= 0)
                        {
                            string line = sr.ReadLine();
                            if (!string.IsNullOrEmpty(line))
                            {
                                // A line such as "[Graphics]" becomes section "Graphics", which
                                // stays current for every following key until the next header.
                                if (line.StartsWith("[") && line.EndsWith("]"))
                                {
                                    current_section = line.Substring(1, line.Length - 2);
                                }
                                else
                                {
                                    // Splitting into at most two parts keeps any later '=' in the
                                    // value: "a=b=c" gives key "a" and value "b=c". Neither part
                                    // is trimmed, so spaces around '=' stay in the key and value.
                                    string[] key_value = line.Split(new char[] {'='}, 2);
                                    SectionPair sp;
                                    string value = null;

                                    // Keys that appear before any header are filed under section
                                    // "ROOT".
                                    if (string.IsNullOrEmpty(current_section))
                                        current_section = "ROOT";

                                    sp.section = current_section;
                                    sp.key = key_value[0];

                                    // A line with no '=' is stored with a null value, which
                                    // SaveSettings later writes back as the bare key.
                                    if (key_value.Length > 1)
                                        value = key_value[1];

                                    // Indexer assignment lets a repeated key in the same section
                                    // overwrite the earlier one instead of throwing.
                                    data[sp] = value;
                                }
                            }
                        }
                    }
                }
                catch (Exception) { }
            }
            else
            {
                throw new FileNotFoundException("File not found");
            }
        }

        /// <summary>
        /// Returns null both when the pair is absent and when it was read from a line with no '='.
        /// </summary>
        public static string GetSetting(string sectionName, string settingName)
        {
            SectionPair sp;
            sp.section = sectionName;
            sp.key = settingName;

            if (data.ContainsKey(sp))
                return data[sp];

            return null;
        }

        public static void AddSetting(string sectionName, string settingName, string value)
        {
            SectionPair sp;
            sp.section = sectionName;
            sp.key = settingName;

            // Removing first makes Add act as insert-or-replace, since Add alone throws on an
            // existing key.
            if (data.ContainsKey(sp))
                data.Remove(sp);

            data.Add(sp, value);
        }

        public static void SaveSettings(string path)
        {
            List<string> sectionNames = new List<string>();
            string value = "";
            StringBuilder sb = new StringBuilder();

            // Collects distinct section names in the order the dictionary enumerates its keys,
            // which sets the order of sections in the output.
            foreach (SectionPair sp in data.Keys)
            {
                if (!sectionNames.Contains(sp.section))
                    sectionNames.Add(sp.section);
            }

            foreach (string sectionName in sectionNames)
            {
                sb.Append("[" + sectionName + "]\r");
                sb.AppendLine();

                foreach (SectionPair sp in data.Keys)
                {
                    if (sp.section == sectionName)
                    {
                        value = data[sp];

                        if (value != null)
                            value = "=" + value;

                        sb.Append(sp.key + value + "\r");
                        sb.AppendLine();
                    }
                }

                sb.Append("\r\n");
            }

            // Nothing is written unless a "dralario_Data" folder exists relative to the working
            // directory. The Config folder beneath it is created when missing.
            if (Directory.Exists("dralario_Data"))
            {
                if (!Directory.Exists("dralario_Data/Config"))
                {
                    try
                    {
                        Directory.CreateDirectory("dralario_Data/Config");
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("The process failed: " + e.Message);
                    }
                }

                // An existing file is overwritten. A new one is made with CreateNew, which throws
                // if the file exists by then.
                if (File.Exists(path))
                {
                    try
                    {
                        using (StreamWriter sw = new StreamWriter(path))
                        {
                            sw.Write(sb);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
                else
                {
                    using (FileStream fs = new FileStream(path, FileMode.CreateNew))
                    {
                        using (StreamWriter sw = new StreamWriter(fs))
                        {
                            sw.Write(sb);
                        }
                    }
                }
            }
        }
    }
}
