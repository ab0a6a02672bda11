using System;
using System.Collections.Generic;
using System.IO;

namespace GaldaRex
{
    /// <summary>
    /// Reads and writes a Windows-style INI file: [section] lines followed by key=value lines.
    /// Sections and keys match without regard to case; a missing file, section or key gives the
    /// default. WriteString creates what is missing and leaves the other lines as they were.
    /// </summary>
    public class IniFile
    {
        private string m_strPath;
        /// <summary>Line end of the file as last read; CRLF for a new file.</summary>
        private string m_strNewLine = "\r\n";

        public IniFile(string strPath)
        {
            m_strPath = strPath;
        }

        public string GetString(string strSection, string strKey, string strDefault)
        {
            List<string> lines = ReadLines();
            int iLine = FindKey(lines, strSection, strKey);
            if (iLine < 0)
                return strDefault;
            return lines[iLine].Substring(lines[iLine].IndexOf('=') + 1).Trim();
        }

        public int GetInteger(string strSection, string strKey, int iDefault)
        {
            int iValue;
            return int.TryParse(GetString(strSection, strKey, ""), out iValue) ? iValue : iDefault;
        }

        public void WriteString(string strSection, string strKey, string strValue)
        {
            List<string> lines = ReadLines();
            string strLine = strKey + "=" + strValue;
            int iLine = FindKey(lines, strSection, strKey);
            if (iLine >= 0)
            {
                lines[iLine] = strLine;
            }
            else
            {
                int iSection = lines.FindIndex(l => IsSection(l, strSection));
                if (iSection < 0)
                {
                    lines.Add("[" + strSection + "]");
                    lines.Add(strLine);
                }
                else
                {
                    // After the section's last key, before any blank lines that end it.
                    int iEnd = iSection + 1;
                    while (iEnd < lines.Count && !lines[iEnd].TrimStart().StartsWith("["))
                        iEnd++;
                    while (iEnd > iSection + 1 && lines[iEnd - 1].Trim() == "")
                        iEnd--;
                    lines.Insert(iEnd, strLine);
                }
            }
            File.WriteAllText(m_strPath, string.Join(m_strNewLine, lines) + m_strNewLine);
        }

        private List<string> ReadLines()
        {
            List<string> lines = new List<string>();
            string strText = File.Exists(m_strPath) ? File.ReadAllText(m_strPath) : "";
            m_strNewLine = strText.Contains("\n") && !strText.Contains("\r\n") ? "\n" : "\r\n";
            strText = strText.Replace("\r\n", "\n").TrimEnd('\n');
            if (strText != "")
                lines.AddRange(strText.Split('\n'));
            return lines;
        }

        private static bool IsSection(string strLine, string strSection)
        {
            strLine = strLine.Trim();
            return strLine.StartsWith("[") && strLine.EndsWith("]")
                && string.Equals(strLine.Substring(1, strLine.Length - 2).Trim(), strSection, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Index of the key's line in the section, or -1.</summary>
        private static int FindKey(List<string> lines, string strSection, string strKey)
        {
            int iSection = lines.FindIndex(l => IsSection(l, strSection));
            if (iSection < 0)
                return -1;
            for (int i = iSection + 1; i < lines.Count && !lines[i].TrimStart().StartsWith("["); i++)
            {
                int iEquals = lines[i].IndexOf('=');
                if (iEquals > 0 && !lines[i].TrimStart().StartsWith(";")
                    && string.Equals(lines[i].Substring(0, iEquals).Trim(), strKey, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
