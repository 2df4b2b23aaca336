namespace iTunes
{
    using System.Drawing;
    using System.Windows.Forms;

    public class FormBaseSmall : Form
    {
        protected Panel panelTopCenter;
        protected Panel panelMiddleCenter;
        protected Panel panelBottomCenter;

        public FormBaseSmall()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.panelTopCenter = new Panel();
            this.panelMiddleCenter = new Panel();
            this.panelBottomCenter = new Panel();
            base.SuspendLayout();
            this.panelTopCenter.Dock = DockStyle.Top;
            this.panelTopCenter.Name = "panelTopCenter";
            this.panelTopCenter.Size = new Size(0x1bc, 0x1a);
            this.panelTopCenter.TabIndex = 0;
            this.panelMiddleCenter.Dock = DockStyle.Fill;
            this.panelMiddleCenter.Name = "panelMiddleCenter";
            this.panelMiddleCenter.TabIndex = 1;
            this.panelBottomCenter.Dock = DockStyle.Bottom;
            this.panelBottomCenter.Name = "panelBottomCenter";
            this.panelBottomCenter.Size = new Size(0x1bd, 0x18);
            this.panelBottomCenter.TabIndex = 2;
            base.Controls.Add(this.panelMiddleCenter);
            base.Controls.Add(this.panelBottomCenter);
            base.Controls.Add(this.panelTopCenter);
            base.Name = "FormBaseSmall";
            base.ResumeLayout(false);
        }
    }
}
