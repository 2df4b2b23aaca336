/*
 * Turns a list of image files into a PowerPoint file in two phases, one on the UI thread and one
 * on a worker thread. A one-shot timer started at load resizes every image into a temp folder on
 * the UI thread, pumping messages so that cancel stays responsive. If not cancelled, the button is
 * disabled, an animation timer runs, and a worker thread hands the resized paths to CreatePPT,
 * opens the result, then marshals back to CloseForm. button1.Enabled doubles as the phase flag:
 * while it is true, closing means cancel; while it is false, closing is refused. The temp folder
 * is deleted when the form closes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Threading;
using FileBox;
using MultiLanguage;
using System.Diagnostics;
using iTunes;
using _galviVio.Manager;
namespace Exportppt
{
    public class FormProgress3 : FormBaseSmall
    {
        private IContainer components = null;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private PictureBox pictureBox1;
        private Label label2;
        private ProgressBar progressBar1;
        private Label label1;
        private Button button1;
        private CreatePPT cp = new CreatePPT();
        /// <summary>
        /// Set on the UI thread by the cancel button or by closing while resizing. StartProcess
        /// checks it before each image, and timer2_Tick checks it after the loop.
        /// </summary>
        private bool IsCancelled=false;
        public FormProgress3()
        {
            InitializeComponent();
        }
        /// <summary>
        /// _file is the output path. resizedFiles is sized to match _files so indexes line up with
        /// the source list.
        /// </summary>
        public FormProgress3(string _file, string[] _files)
        {
            InitializeComponent();
            this.label2.Text = _file;
            this.file = _file;
            files = _files;
            resizedFiles = new string[_files.Length];
            this.length = _files.Length;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormProgress3));
            timer1 = new System.Windows.Forms.Timer(components);
            timer2 = new System.Windows.Forms.Timer(components);
            pictureBox1 = new PictureBox();
            label2 = new Label();
            progressBar1 = new ProgressBar();
            label1 = new Label();
            button1 = new Button();
            panelMiddleCenter.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            base.SuspendLayout();
            panelMiddleCenter.BackColor = Color.FromArgb(224, 224, 224);
            panelMiddleCenter.Controls.Add(button1);
            panelMiddleCenter.Controls.Add(pictureBox1);
            panelMiddleCenter.Controls.Add(label2);
            panelMiddleCenter.Controls.Add(progressBar1);
            panelMiddleCenter.Controls.Add(label1);
            panelMiddleCenter.Size = new Size(446, 86);
            panelTopCenter.Size = new Size(444, 26);
            panelBottomCenter.Size = new Size(445, 24);
            timer1.Interval = 200;
            timer1.Tick += new EventHandler(timer1_Tick);
            timer2.Tick += new EventHandler(timer2_Tick);
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new Point(11, 11);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(42, 41);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 18;
            pictureBox1.TabStop = false;
            label2.AutoSize = true;
            label2.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            label2.Location = new Point(59, 14);
            label2.Name = "label2";
            label2.Size = new Size(58, 14);
            label2.TabIndex = 17;
            label2.Text = "c:\\\\abc.ppt";
            progressBar1.BackColor = SystemColors.Control;
            progressBar1.Location = new Point(12, 59);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(375, 19);
            progressBar1.TabIndex = 16;
            label1.AutoSize = true;
            label1.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            label1.Location = new Point(59, 35);
            label1.Name = "label1";
            label1.Size = new Size(298, 14);
            label1.TabIndex = 15;
            label1.Text = "该文件正在生成中,完成后会自动关闭提示窗口,请稍候...";
            button1.BackColor = SystemColors.Control;
            button1.FlatStyle = FlatStyle.Popup;
            button1.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            button1.Location = new Point(391, 58);
            button1.Name = "button1";
            button1.Size = new Size(51, 21);
            button1.TabIndex = 19;
            button1.Text = "取消";
            button1.UseVisualStyleBackColor = false;
            button1.Click += new EventHandler(button1_Click_1);
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(235, 233, 237);
            base.ClientSize = new Size(450, 136);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormProgress3";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "生成Powerpoint文件中 ...";
            this.FormClosing += new FormClosingEventHandler(FormProgress3_FormClosing);
            this.FormClosed += new FormClosedEventHandler(FormProgress3_FormClosed);
            this.Load += new EventHandler(FormProgress3_Load);
            panelMiddleCenter.ResumeLayout(false);
            panelMiddleCenter.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            base.ResumeLayout(false);
        }

        private void button1_Click(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// Runs only during the PowerPoint phase, where no real progress is known. Every 200 ms the
        /// bar gains 10 and wraps to 0 after reaching 100.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            if (this.progressBar1.Value == 100)
                this.progressBar1.Value = 0;
            else
                this.progressBar1.Value = this.progressBar1.Value + 10;
        }
     
        #region 声明变量
        private HandleForm interfaceHandleForm;
        private Thread workerThread1;
        #endregion
        #region Form Load
        private void FormProgress3_Load(object sender, System.EventArgs e)
        {
            MyLang.ShowLanguage(this, null);
            interfaceHandleForm = new HandleForm(CloseForm);
            tempfilepath = Path.Combine(Application.StartupPath, "tools", "temp");
           
            // Deferring the work to timer2's first tick lets the form appear before the resize
            // loop starts occupying the UI thread.
            this.timer2.Enabled = true;
        }
        #endregion

        #region 进度条显示
        private delegate void HandleForm(bool bl);
        private void FinishSend(object sender, System.EventArgs e)
        {
            // The sender carries an integer index. 999 is skipped, and any other value updates the
            // bar for that item.
            int i = (int)sender;
            if (i != 999)
            {
                UpdateValue(i, this.length);
            }
        }
        #endregion

        #region 设置进度条值
        /// <summary>
        /// Counts item i as done: i = 4 with length 10 gives 100 * 5 / 10 = 50. DoEvents repaints
        /// the bar at once.
        /// </summary>
        public void UpdateValue(int i, int length)
        {
            //进度值计算 
            this.progressBar1.Value = Convert.ToInt16(100f * (i + 1) / length);
            Application.DoEvents();
        }
        #endregion
        #region printf
        private int length;
        private string[] files;
        private string[] resizedFiles;
        private string file;
        private string tempfilepath;
        private void timer2_Tick(object sender, EventArgs e)
        {
            // Disabling first makes this one-shot, since the tick runs the whole resize loop
            // synchronously and the DoEvents calls inside it could otherwise let the timer fire
            // again.
            timer2.Enabled = false;
            StartProcess();
            // A cancel during resizing leaves resized copies behind, so the folder is removed
            // here. Errors deleting it are ignored and the form still closes.
            if (IsCancelled)
            {
                try
                {
                    if (Directory.Exists(tempfilepath))
                        Directory.Delete(tempfilepath, true);
                }
                catch { 
                
                }
                this.Close();
                return;
            }
            label1.Text = MyLang.ReadEntry("f064", "form");
            timer1.Enabled = true;
            // From here FormClosing refuses to close until CloseForm re-enables the button,
            // because nothing in run stops the worker once it has started.
            this.button1.Enabled = false;
            workerThread1 = new Thread(new ThreadStart(run));
            workerThread1.Start();
        }
        private void StartProcess()
        {
            if (!Directory.Exists(tempfilepath))
            {
                Directory.CreateDirectory(tempfilepath);
            }
            label1.Text=MyLang.ReadEntry("f065", "form");
            // A cancel takes effect at the next image. An image that throws is skipped, and its
            // resizedFiles slot stays null. Progress uses integer division, so 3 files show 33,
            // 66, 100.
            for (int i = 0; i < files.Length; i++)
            {
                if (IsCancelled)
                    return;
                try
                {
                    resizedFiles[i] = ResizeImage(files[i], i);
                }catch{
                
                }
                    progressBar1.Value = 100*(i + 1)/files.Length;
                    Application.DoEvents();
            }
        }
        /// <summary>
        /// Writes a scaled copy of one image into the temp folder and returns its path. Name
        /// clashes get underscores added in front: if a.jpg exists it tries _a.jpg, then __a.jpg,
        /// so equally named images from different folders don't overwrite each other.
        /// </summary>
        private string ResizeImage(string file,int index)
        {
            string prefix="_";
            string saveImagePath = Path.Combine(tempfilepath, Path.GetFileName(file));
            while(File.Exists(saveImagePath))
            {
                saveImagePath = Path.Combine(tempfilepath, prefix+Path.GetFileName(file));
                prefix+="_";
            }
            int newWidth=0;
            int newHeight=0;
            Bitmap sourceImage = null;
            // The type is judged by the last three characters of the path. A .psd is decoded
            // through SimplePsd.CPSD, and the bitmap is taken only when Load returns 0.
            if (file.ToLower().Trim().Substring(file.Length - 3, 3) == "psd")
            {
                SimplePsd.CPSD cpsd = new SimplePsd.CPSD();
                int n = cpsd.Load(file);
                if (n == 0)
                {
                    cpsd.GetCompression();
                    sourceImage = Image.FromHbitmap(cpsd.GetHBitmap());
                }

            }
            else
            {
                sourceImage = (Bitmap)Image.FromFile(file, false);
                //如果jpg文件,并且带有横排信息,那么转换过来
                if (file.ToLower().Trim().Substring(file.Length - 3, 3) == "jpg")
                {
                    RotateFlipType rotateFlipType = RotateFlipType.RotateNoneFlipNone;
                    PropertyItem[] data = sourceImage.PropertyItems;
                    for (int i = 0; i < data.Length; i++)
                    {
                        PropertyItem item = data[i];
                        // 274 is the EXIF Orientation tag. Values 6 and 8 become a 90 or 270
                        // degree rotation of the pixels, and the tag is reset to 1 so it matches
                        // the rotated image. Other values leave the image as it is.
                        if (item.Id == 274)
                        {
                            if (item.Value[0] == 6)
                            {
                                item.Value[0] = 1;
                                sourceImage.SetPropertyItem(item);
                                rotateFlipType = RotateFlipType.Rotate90FlipNone;
                            }
                            if (item.Value[0] == 8)
                            {
                                item.Value[0] = 1;
                                sourceImage.SetPropertyItem(item);
                                rotateFlipType = RotateFlipType.Rotate270FlipNone;
                            }
                        }
                    }
                    if (rotateFlipType != RotateFlipType.RotateNoneFlipNone)
                    {
                        sourceImage.RotateFlip(rotateFlipType);
                    }
                }
            }
            
            Size size = new Size(sourceImage.Width, sourceImage.Height);
            if ((size.Width > 1280) || (size.Height > 960))
            {
                // Images beyond 1280 x 960 in either dimension shrink by the smaller ratio,
                // keeping their aspect. 4000 x 3000 uses 0.32 and becomes 1280 x 960; 3000 x 4000
                // uses min(0.427, 0.24) = 0.24 and becomes 720 x 960. Smaller images keep their
                // size but are still re-encoded.
                float scale = Math.Min(1280f / size.Width, 960f / size.Height);
                newWidth = Convert.ToInt16(size.Width * scale);
                newHeight = Convert.ToInt16(size.Height * scale);
            }
            else
            {
                newWidth = size.Width;
                newHeight = size.Height;
            }
            
            Image resizedImage = DoResize(sourceImage, new Size(newWidth, newHeight));
            // Disposing right after drawing releases the file handle that Image.FromFile holds on
            // the source.
            sourceImage.Dispose();
            sourceImage = null;
            ImageCodecInfo[] info = ImageCodecInfo.GetImageEncoders();
            EncoderParameters ep = new EncoderParameters(1);
            // Saves with the second encoder returned by GetImageEncoders, at quality 90, under the
            // name chosen above.
            ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 90L);

            resizedImage.Save(saveImagePath, info[1], ep);
            resizedImage.Dispose();
            resizedImage = null;
            return saveImagePath;
        }
        /// <summary>
        /// Draws the whole source stretched onto a new bitmap of exactly _size. The caller owns the
        /// result, and the Graphics is disposed even if drawing throws.
        /// </summary>
        private Bitmap DoResize(Image image, Size _size)
        {
            Bitmap b = new Bitmap(_size.Width, _size.Height);
            Graphics g = Graphics.FromImage(b);
            g.InterpolationMode = InterpolationMode.Default;
            try
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.CompositingQuality = CompositingQuality.HighQuality;
                Rectangle rectangle = new Rectangle(0, 0, b.Width, b.Height);
                g.DrawImage(image, rectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
            }
            finally
            {
                g.Dispose();
            }
            return b;
        }
        /// <summary>
        /// Worker-thread body that reaches the form only through Invoke and BeginInvoke. Whatever
        /// happens, the final BeginInvoke runs CloseForm on the UI thread, which is what lets the
        /// form close in this phase.
        /// </summary>
        private void run()
        {
            cp.PPt_Template = Path.Combine(Application.StartupPath, "tools", "Balloons.pot");
            
            try
            {
                cp.ShowPresentation(resizedFiles, file);
                if (File.Exists(file))
                {
                    // Waits 500 ms, then opens the file with its associated program. A failure to
                    // start it is ignored.
                    System.Threading.Thread.Sleep(500);
                    try
                    {
                        Process.Start(file);
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception exception)
            {
                // Invoke, unlike BeginInvoke, blocks the worker until the message box is
                // dismissed, so CloseForm is queued only afterwards.
                this.Invoke(new MethodInvoker(delegate { MessageBox.Show(this, exception.Message, MyLang.ReadEntry("c009", "Common1"), MessageBoxButtons.OK, MessageBoxIcon.Hand); }));
            }
          
            this.BeginInvoke(interfaceHandleForm, new object[] { false });
        }
        #endregion

        #region close Form
        /// <summary>
        /// button1 must be enabled before Close: FormClosing treats an enabled button as a cancel
        /// and lets the close proceed, but with a disabled one it would refuse. The false argument
        /// also stops the animation timer.
        /// </summary>
        private void CloseForm(bool bl)
        {
            this.timer1.Enabled = bl;
            progressBar1.Value = 100;
            button1.Enabled = true;
            button1.Text = MyLang.ReadEntry("c016", "Common1");
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(300);
            base.Close();
        }
        #endregion

        private void FormProgress3_FormClosing(object sender, FormClosingEventArgs e)
        {
            //缩小照片时关闭即取消生成;生成PowerPoint文件时不能关闭,完成后会自动关闭
            if (this.button1.Enabled)
                IsCancelled = true;
            else
                e.Cancel = true;
        }

        private void FormProgress3_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removes the temp folder and every resized copy after either a cancel or a finished
            // export.
            if(Directory.Exists(tempfilepath))
            Directory.Delete(tempfilepath, true);
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            // Yes only sets the flag. The resize loop notices it at its next image, and
            // timer2_Tick then cleans up and closes the form.
            if (MessageBox.Show(MyLang.ReadEntry("f066","form"), MyLang.ReadEntry("c007", "Common1"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            IsCancelled = true;

        }
    }
}
