/*
 * A borderless form with its own title bar, made of a title label, an exit button and a
 * translucent one-pixel line along the bottom. Pressing the mouse on the bar releases mouse
 * capture and sends the caption-hit message, so Windows moves the form as if its real caption were
 * dragged. The Text property writes both the window caption and the label. Outside design mode,
 * creating the form calls BaseSkin.SetReion and loading it shows a new BaseSkin tied to this form.
 */
namespace Soft.Controls.UC {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using Soft;
    using Soft.Language;

    [ComVisible(false)]
    public class BaseForm : Form {
        public const int WM_NCLBUTTONDOWN = 0x00A1;
        public const int HTCAPTION = 2;
        ISkin skin;
        private System.ComponentModel.IContainer components;
        private Panel titleBar;
        private TransparentLine line;
        private System.Windows.Forms.Label titleLable;
        private Soft.Controls.UC.ModernButton btnExit;
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        static extern bool ReleaseCapture();
        /// <summary>
        /// Tells the window that the left button went down on its caption, which starts the
        /// system's drag-to-move loop.
        /// </summary>
        public static int SendMessage(IntPtr hWnd) {
            return SendMessage(hWnd, WM_NCLBUTTONDOWN, HTCAPTION, 0);
        }

        public BaseForm() {
            InitializeComponent();
            btnExit.Click += (s, a) => Close();
            titleBar.MouseDown += titleBar_MouseDown;
        }
        public ISkin Skin {
            get { return skin; }
            set {
                skin = value;
                // Assigning null clears the skin without applying anything.
                if (value != null) skin.Apply(this);
            }
        }
        public Image ExitImage {
            get { return btnExit.NormalImage; }
            set { btnExit.NormalImage = value; }
        }
        public int Alpha {
            get { return line.Alpha; }
            set { line.Alpha = value; }
        }

        /// <summary>
        /// 获取或设置线条颜色
        /// </summary>
        public Color LineColor {
            get { return line.LineColor; }
            set { line.LineColor = value; }
        }

        public Label TitleLable {
            get { return titleLable; }
        }
        /// <summary>
        /// This property hides the base one rather than overriding it. Code that sets Text through
        /// a Form or Control reference updates only the caption, not the label.
        /// </summary>
        public new string Text {
            get { return titleLable.Text; }
            set { base.Text = titleLable.Text = value; }
        }
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            if (!DesignMode) {
                BaseSkin baseSkin = new BaseSkin(this);
                baseSkin.Show(this);
            }
        }
        protected override void OnCreateControl() {
            base.OnCreateControl();
            if (!DesignMode) {
                BaseSkin.SetReion(this);
            }
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.titleBar = new System.Windows.Forms.Panel();
            this.titleLable = new System.Windows.Forms.Label();
            this.btnExit = new Soft.Controls.UC.ModernButton();
            this.line = new Soft.Controls.UC.TransparentLine();
            this.titleBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnExit)).BeginInit();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.BackColor = System.Drawing.Color.FromArgb(240, 239, 239);
            this.titleBar.Controls.Add(this.line);
            this.titleBar.Controls.Add(this.titleLable);
            this.titleBar.Controls.Add(this.btnExit);
            this.titleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar.Location = new System.Drawing.Point(0, 0);
            this.titleBar.Margin = new System.Windows.Forms.Padding(0);
            this.titleBar.Name = "titleBar";
            this.titleBar.Size = new System.Drawing.Size(389, 34);
            this.titleBar.TabIndex = 233;
            this.titleBar.Tag = "skin";
            // 
            // titleLable
            // 
            this.titleLable.AutoSize = true;
            this.titleLable.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.titleLable.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.titleLable.Location = new System.Drawing.Point(7, 7);
            this.titleLable.Name = "titleLable";
            this.titleLable.Size = new System.Drawing.Size(0, 17);
            this.titleLable.TabIndex = 38;
            this.titleLable.Tag = "skin";
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.BackColor = System.Drawing.Color.Transparent;
            this.btnExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnExit.DisableColor = System.Drawing.Color.FromArgb(170, 170, 170);
            this.btnExit.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnExit.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btnExit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnExit.Location = new System.Drawing.Point(358, 0);
            this.btnExit.Name = "btnExit";
            this.btnExit.NormalImage = global::Soft.Controls.UC.Properties.Resources.WinExit;
            this.btnExit.Size = new System.Drawing.Size(31, 30);
            this.btnExit.TabIndex = 230;
            this.btnExit.TabStop = false;
            this.btnExit.Tag = "skin";
            // 
            // line
            // 
            this.line.Alpha = 30;
            this.line.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.line.LineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.line.Location = new System.Drawing.Point(0, 33);
            this.line.Name = "line";
            this.line.Size = new System.Drawing.Size(389, 1);
            this.line.TabIndex = 237;
            // 
            // BaseForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(389, 265);
            this.Controls.Add(this.titleBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BaseForm";
            this.Text = "系统提示";
            this.titleBar.ResumeLayout(false);
            this.titleBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnExit)).EndInit();
            this.ResumeLayout(false);

        }

        void titleBar_MouseDown(object sender, MouseEventArgs e) {
            // The panel captured the mouse on button down. Releasing that capture first lets the
            // caption message start the move.
            ReleaseCapture();
            SendMessage(this.Handle);
        }


    }
}
