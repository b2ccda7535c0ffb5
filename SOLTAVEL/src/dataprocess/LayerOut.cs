using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SOLTAVEL.dataprocess
{
    /// <summary>
    /// INI配置文件的读写：[节] 键=值
    /// </summary>
    public class LayerOut
    {
        private string path;

        public LayerOut(string iniPath)
        {
            path = iniPath;
        }

        /// <summary>
        /// 读取一个值，文件、节或键不存在时返回空串
        /// </summary>
        public string IniReadValue(string section, string key)
        {
            List<string> lines = Read();
            int i = Find(lines, section, key);
            if (i < 0)
                return "";
            return lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 写入一个值，没有的节和键会被加上
        /// </summary>
        public void IniWriteValue(string section, string key, string value)
        {
            List<string> lines = Read();
            int i = Find(lines, section, key);
            if (i >= 0)
            {
                lines[i] = key + "=" + value;
            }
            else
            {
                int s = lines.FindIndex(l => l.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase));
                if (s < 0)
                {
                    lines.Add("[" + section + "]");
                    s = lines.Count - 1;
                }
                int end = s + 1;
                while (end < lines.Count && !lines[end].Trim().StartsWith("[")) end++;
                while (end > s + 1 && lines[end - 1].Trim() == "") end--;
                lines.Insert(end, key + "=" + value);
            }
            File.WriteAllLines(path, lines.ToArray(), Encoding.UTF8);
        }

        private List<string> Read()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();
        }

        private static int Find(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                    inSection = line.Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase);
                else if (inSection && line.Contains("=") && line.Substring(0, line.IndexOf('=')).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
