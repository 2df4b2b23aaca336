namespace FileBox
{
    using iTunes;
    using MultiLanguage;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class PhotoBox : FormBaseSmall
    {
        private Button button1;
        private Button button2;
        private Button button3;
        private Button button4;
        private ListBox listBox1;
        private OpenFileDialog openFileDialog1;

        public PhotoBox()
        {
            this.InitializeComponent();
        }

        public string[] PhotoFiles
        {
            get
            {
                string[] files = new string[this.listBox1.Items.Count];
                this.listBox1.Items.CopyTo(files, 0);
                return files;
            }
        }

        public DialogResult ShowDialog(string[] files, string initialdirectory)
        {
            if (files != null)
            {
                this.listBox1.Items.AddRange(files);
            }
            this.openFileDialog1.InitialDirectory = initialdirectory;
            return base.ShowDialog();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.Filter = MyLang.ReadEntry("openFileDialog1", "PhotoBox");
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.listBox1.Items.AddRange(this.openFileDialog1.FileNames);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            for (int i = this.listBox1.Items.Count - 1; i >= 0; i--)
            {
                if (this.listBox1.GetSelected(i))
                {
                    this.listBox1.Items.RemoveAt(i);
                }
            }
        }

        private void PhotoBox_Load(object sender, EventArgs e)
        {
            MyLang.ShowLanguage(this, null);
        }

        private void InitializeComponent()
        {
            this.openFileDialog1 = new OpenFileDialog();
            this.listBox1 = new ListBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.button4 = new Button();
            base.panelMiddleCenter.SuspendLayout();
            base.SuspendLayout();
            base.panelMiddleCenter.BackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            base.panelMiddleCenter.Controls.Add(this.button4);
            base.panelMiddleCenter.Controls.Add(this.button3);
            base.panelMiddleCenter.Controls.Add(this.button2);
            base.panelMiddleCenter.Controls.Add(this.button1);
            base.panelMiddleCenter.Controls.Add(this.listBox1);
            base.panelMiddleCenter.Size = new Size(0x1be, 0xc0);
            this.openFileDialog1.Multiselect = true;
            this.listBox1.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new Point(9, 9);
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectionMode = SelectionMode.MultiExtended;
            this.listBox1.Size = new Size(0x16b, 0xae);
            this.listBox1.TabIndex = 0;
            this.button1.BackColor = SystemColors.Control;
            this.button1.FlatStyle = FlatStyle.Popup;
            this.button1.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.button1.Location = new Point(0x17c, 9);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x3c, 0x1a);
            this.button1.TabIndex = 1;
            this.button1.Text = "添加...";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.BackColor = SystemColors.Control;
            this.button2.FlatStyle = FlatStyle.Popup;
            this.button2.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.button2.Location = new Point(0x17c, 0x2b);
            this.button2.Name = "button2";
            this.button2.Size = new Size(0x3c, 0x1a);
            this.button2.TabIndex = 2;
            this.button2.Text = "删除";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button3.BackColor = SystemColors.Control;
            this.button3.DialogResult = DialogResult.OK;
            this.button3.FlatStyle = FlatStyle.Popup;
            this.button3.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.button3.Location = new Point(0x17c, 0x7d);
            this.button3.Name = "button3";
            this.button3.Size = new Size(0x3c, 0x1a);
            this.button3.TabIndex = 3;
            this.button3.Text = "确定";
            this.button3.UseVisualStyleBackColor = false;
            this.button4.BackColor = SystemColors.Control;
            this.button4.DialogResult = DialogResult.Cancel;
            this.button4.FlatStyle = FlatStyle.Popup;
            this.button4.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.button4.Location = new Point(0x17c, 0x9d);
            this.button4.Name = "button4";
            this.button4.Size = new Size(0x3c, 0x1a);
            this.button4.TabIndex = 4;
            this.button4.Text = "取消";
            this.button4.UseVisualStyleBackColor = false;
            base.AcceptButton = this.button3;
            base.AutoScaleMode = AutoScaleMode.None;
            base.CancelButton = this.button4;
            base.ClientSize = new Size(0x1c2, 0xf2);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "PhotoBox";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "选择照片";
            this.Load += new EventHandler(this.PhotoBox_Load);
            base.panelMiddleCenter.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
