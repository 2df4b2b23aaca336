/*
 * Collects the output PowerPoint path for a list of image files and hands both to FormProgress3.
 * The path box starts at Myppt.ppt in the user's Personal folder, and the user can type a path or
 * pick one with the browse button. OK asks before overwriting an existing file, creates the target
 * folder if needed, runs the progress dialog modally, and closes this form once that dialog
 * returns.
 */
namespace Exportppt
{
    using iTunes;
    using MultiLanguage;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class FormMainForPPT : FormBaseSmall
    {
        private Button button1;
        private Button button2;
        private Button button3;
        private IContainer components = null;
        private GroupBox groupBox1;
        private string[] files;
        private Label label1;
        private Label label2;
        private OpenFileDialog openFileDialog1;
        private TextBox textBox1;

        /// <summary>
        /// Seeds the list with two fixed paths on drive D instead of a caller's selection.
        /// </summary>
        public FormMainForPPT()
        {
            this.InitializeComponent();
            this.files = new string[2];
            this.files[0] = @"d:\1.jpg";
            this.files[1] = @"d:\2.jpg";
            this.textBox1.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Myppt.ppt");
        }

        /// <summary>
        /// label1 shows the count followed by the c041 text, so 12 files give "12" plus that entry.
        /// A null array throws here, before the form is shown.
        /// </summary>
        public FormMainForPPT(string[] _files)
        {
            this.InitializeComponent();
            this.files = _files;
            this.textBox1.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Myppt.ppt");
            this.label1.Text = _files.Length + MyLang.ReadEntry("c041", "Common1");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                this.openFileDialog1.Title = MyLang.ReadEntry("f061", "form");
                // Seeding FileName opens the dialog at the current target. CheckFileExists is off
                // because the chosen .ppt is usually a file that does not exist yet. AddExtension
                // with DefaultExt appends .ppt when the name has none.
                this.openFileDialog1.FileName = this.textBox1.Text;
                this.openFileDialog1.AddExtension = true;
                this.openFileDialog1.DefaultExt = "ppt";
                this.openFileDialog1.CheckPathExists = true;
                this.openFileDialog1.CheckFileExists = false;
                this.openFileDialog1.Filter = MyLang.ReadEntry("f062", "form");
                this.openFileDialog1.FilterIndex = 1;
                if ((this.openFileDialog1.ShowDialog() == DialogResult.OK) && (this.openFileDialog1.FileName.Length > 0))
                {
                    this.textBox1.Text = this.openFileDialog1.FileName;
                }
            }
            catch (Exception exception)
            {
                // The "3:" prefix sets this error apart from the "1:" one shown by ExportpptEntry.
                MessageBox.Show("3:" + exception.Message, MyLang.ReadEntry("c009", "Common1"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // The question is asked only when the trimmed path names an existing file. Answering
            // No leaves this form open so another name can be chosen.
            if (File.Exists(this.textBox1.Text.Trim()) && (MessageBox.Show(this.textBox1.Text + MyLang.ReadEntry("f063", "form"), MyLang.ReadEntry("c007", "Common1"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No))
            {
                return;
            }
            try
            {
                string path = Path.GetDirectoryName(this.textBox1.Text);
                // Creating the folder first lets a typed path into a new folder work, since
                // FormProgress3 receives this path as its output file.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                new FormProgress3(this.textBox1.Text.Trim(), this.files).ShowDialog();
                // Close runs only after the modal progress dialog returns, whether it finished or
                // was cancelled. An exception before that keeps this form open and shows the
                // message.
                base.Close();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, MyLang.ReadEntry("c009", "Common1"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FormMainForPPT_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void FormMainForPPT_Load(object sender, EventArgs e)
        {
            MyLang.ShowLanguage(this, null);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMainForPPT));
            this.openFileDialog1 = new OpenFileDialog();
            this.button1 = new Button();
            this.button3 = new Button();
            this.button2 = new Button();
            this.groupBox1 = new GroupBox();
            this.textBox1 = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            base.panelMiddleCenter.SuspendLayout();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            base.panelMiddleCenter.BackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            base.panelMiddleCenter.Controls.Add(this.label2);
            base.panelMiddleCenter.Controls.Add(this.label1);
            base.panelMiddleCenter.Controls.Add(this.button3);
            base.panelMiddleCenter.Controls.Add(this.button2);
            base.panelMiddleCenter.Controls.Add(this.groupBox1);
            base.panelMiddleCenter.Size = new Size(0x1be, 0xb0);
            base.panelTopCenter.Size = new Size(0x1bc, 0x1a);
            base.panelBottomCenter.Size = new Size(0x1bd, 0x18);
            this.openFileDialog1.FileName = "openFileDialog1";
            this.button1.BackColor = SystemColors.Control;
            this.button1.FlatStyle = FlatStyle.Popup;
            this.button1.Location = new Point(0x16b, 20);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x38, 0x16);
            this.button1.TabIndex = 1;
            this.button1.Text = "浏览...";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button3.BackColor = SystemColors.Control;
            this.button3.FlatStyle = FlatStyle.Popup;
            this.button3.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.button3.Location = new Point(0xec, 0x8d);
            this.button3.Name = "button3";
            this.button3.Size = new Size(0x48, 0x1a);
            this.button3.TabIndex = 3;
            this.button3.Text = "取消";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new EventHandler(this.button3_Click);
            this.button2.BackColor = SystemColors.Control;
            this.button2.FlatStyle = FlatStyle.Popup;
            this.button2.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.button2.Location = new Point(0x98, 0x8d);
            this.button2.Name = "button2";
            this.button2.Size = new Size(0x48, 0x1a);
            this.button2.TabIndex = 2;
            this.button2.Text = "确定";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new EventHandler(this.button2_Click);
            this.groupBox1.BackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.groupBox1.Location = new Point(9, 0x52);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x1af, 0x35);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "请输入或选择要生成的PowerPoint文件名";
            this.textBox1.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.textBox1.Location = new Point(6, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(0x157, 0x15);
            this.textBox1.TabIndex = 0;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Arial", 11f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.label1.ForeColor = Color.Black;
            this.label1.Location = new Point(0x11, 11);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x91, 14);
            this.label1.TabIndex = 8;
            this.label1.Text = "您一共选择了100张照片.";
            this.label2.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label2.ForeColor = Color.Black;
            this.label2.Location = new Point(0x11, 30);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x1a8, 0x31);
            this.label2.TabIndex = 9;
            this.label2.Text = "说明:一般数码照片精度较高,文件较大,软件在生成PPT的时候会自动将较大精度的照片缩略成适合屏幕精度的文件。既大大缩小生成的PPT文件大小,又不影响照片屏幕显示。";
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(0x1c2, 0xe2);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormMainForPPT";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "输出Office幻灯片文件";
            this.FormClosed += new FormClosedEventHandler(this.FormMainForPPT_FormClosed);
            this.Load += new EventHandler(this.FormMainForPPT_Load);
            base.panelMiddleCenter.ResumeLayout(false);
            base.panelMiddleCenter.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
