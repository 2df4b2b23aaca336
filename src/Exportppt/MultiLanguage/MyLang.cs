namespace MultiLanguage
{
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    public static class MyLang
    {
        private static Dictionary<string, Dictionary<string, string>> sections;

        public static string ReadEntry(string key, string section)
        {
            if (sections == null)
            {
                sections = new Dictionary<string, Dictionary<string, string>>();
                Dictionary<string, string> entries = null;
                foreach (string line in File.ReadAllLines(Path.Combine(Application.StartupPath, "Language.ini")))
                {
                    string text = line.Trim();
                    int index = text.IndexOf('=');
                    if (text.StartsWith("[") && text.EndsWith("]"))
                    {
                        entries = new Dictionary<string, string>();
                        sections[text.Substring(1, text.Length - 2)] = entries;
                    }
                    else if ((entries != null) && (index > 0))
                    {
                        entries[text.Substring(0, index).Trim()] = text.Substring(index + 1);
                    }
                }
            }
            Dictionary<string, string> found;
            string value;
            if (sections.TryGetValue(section, out found) && found.TryGetValue(key, out value))
            {
                return value;
            }
            return "";
        }

        public static void ShowLanguage(Control control, string section)
        {
            if (section == null)
            {
                section = control.Name;
            }
            string text = ReadEntry(control.Name, section);
            if (text.Length > 0)
            {
                control.Text = text;
            }
            foreach (Control child in control.Controls)
            {
                ShowLanguage(child, section);
            }
        }
    }
}
