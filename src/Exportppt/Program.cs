/*
 * Entry point that turns the first command-line argument into a file list for ExportpptEntry, or
 * passes null when there are no arguments.
 */
using System;
using System.Windows.Forms;
using iTunes;
using System.Text.RegularExpressions;
using FileBox;
using MultiLanguage;
namespace Exportppt
{
    static class Program
    {
        
        [STAThread]
        static void Main(string[] args)
        {
            ExportpptEntry entry = new ExportpptEntry();

            if (args.Length > 0)
            {

                // Paths come in one argument joined by ">>", with spaces written as '*':
                // "C:\My*Pics\a.jpg>>b.jpg" gives "C:\My Pics\a.jpg" and "b.jpg". Later arguments
                // are ignored.
                string[] _files = Regex.Split(args[0], ">>", RegexOptions.IgnoreCase);
                for (int i = 0; i < _files.Length; i++)
                {
                    _files[i] = _files[i].Replace("*", " ");
                }
                entry.CreateInstance(_files);
            }
            else
            {
                entry.CreateInstance(null);
            }
        }
    }
}
