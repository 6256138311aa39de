/*
 * Shows a borderless, centred window with a large title and closes it when its timer first ticks,
 * 2000 ms after starting. The timer is enabled while the form is being built, and its tick only
 * arrives through a running message loop.
 */
using System.Windows.Forms;

namespace AutomationToolbar
{
    public class SplashScreen : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label titleLabel;
        private Timer closeTimer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.titleLabel = new System.Windows.Forms.Label();
            this.closeTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Automation Toolbar";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // closeTimer
            // 
            this.closeTimer.Enabled = true;
            this.closeTimer.Interval = 2000;
            this.closeTimer.Tick += new System.EventHandler(this.closeTimer_Tick);
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Automation Toolbar";
            this.ResumeLayout(false);

        }
        #endregion

        public SplashScreen()
        {
            InitializeComponent();
        }

        private void closeTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopping first keeps a later tick from calling Close again on a form that is already
            // closing.
            closeTimer.Stop();
            this.Close();
        }
    }
}
