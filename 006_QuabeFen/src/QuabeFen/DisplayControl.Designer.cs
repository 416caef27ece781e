namespace QuabeFen
{
    partial class DisplayControl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.dispnl = new System.Windows.Forms.Panel();
            this.dispic = new System.Windows.Forms.PictureBox();
            this.picBackColor = new System.Windows.Forms.PictureBox();
            this.dispnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dispic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBackColor)).BeginInit();
            this.SuspendLayout();
            // 
            // dispnl
            // 
            this.dispnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dispnl.BackColor = System.Drawing.Color.Black;
            this.dispnl.Controls.Add(this.dispic);
            this.dispnl.Location = new System.Drawing.Point(27, 0);
            this.dispnl.Margin = new System.Windows.Forms.Padding(0);
            this.dispnl.Name = nameof(dispnl);
            this.dispnl.Size = new System.Drawing.Size(541, 428);
            this.dispnl.TabIndex = 0;
            // 
            // dispic
            // 
            this.dispic.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dispic.BackColor = System.Drawing.Color.Black;
            this.dispic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.dispic.Location = new System.Drawing.Point(0, 0);
            this.dispic.Name = nameof(dispic);
            this.dispic.Size = new System.Drawing.Size(541, 428);
            this.dispic.TabIndex = 0;
            this.dispic.TabStop = false;
            // 
            // picBackColor
            // 
            this.picBackColor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picBackColor.BackColor = System.Drawing.Color.Black;
            this.picBackColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picBackColor.Location = new System.Drawing.Point(0, 0);
            this.picBackColor.Name = nameof(picBackColor);
            this.picBackColor.Size = new System.Drawing.Size(592, 428);
            this.picBackColor.TabIndex = 1;
            this.picBackColor.TabStop = false;
            // 
            // DisplayControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.picBackColor);
            this.Controls.Add(this.dispnl);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = nameof(DisplayControl);
            this.Size = new System.Drawing.Size(592, 428);
            this.dispnl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dispic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBackColor)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel dispnl;
        private System.Windows.Forms.PictureBox dispic;
        private System.Windows.Forms.PictureBox picBackColor;
    }
}
