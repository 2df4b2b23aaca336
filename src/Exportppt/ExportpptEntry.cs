/*
 * Lets the user confirm or change a set of photo files in a PhotoBox dialog, then opens the export
 * form for the result. The incoming array, which may be null, is only a starting selection, and
 * the dialog's PhotoFiles replace it after OK.
 */
namespace Exportppt
{
    using System;
    using System.Windows.Forms;
    using FileBox;
    using MultiLanguage;

    public class ExportpptEntry
    {
        public void CreateInstance(string[] files)
        {
            try
            {
                PhotoBox box = new PhotoBox();
                string initialdirectory = MyLang.ReadEntry("f059", "form");
                if (box.ShowDialog(files, initialdirectory) == DialogResult.OK)
                {
                    files = box.PhotoFiles;
                    box = null;
                    // Cancelling the dialog ends silently. An empty or null result only shows a
                    // notice, so FormMainForPPT never gets an empty list from here.
                    if ((files == null) || (files.Length == 0))
                    {
                        MessageBox.Show(MyLang.ReadEntry("f060", "form"), MyLang.ReadEntry("c007", "Common1"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        new FormMainForPPT(files).ShowDialog();
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("1:" + exception.Message, MyLang.ReadEntry("c009", "Common1"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
