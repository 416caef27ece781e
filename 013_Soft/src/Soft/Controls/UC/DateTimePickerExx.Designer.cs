namespace Soft.Controls.UC
{
	partial class DateTimePickerExx
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblMinute;
		private System.Windows.Forms.Label lblHour;
		private System.Windows.Forms.NumericUpDown lminute;
		private System.Windows.Forms.NumericUpDown lhour;
		private System.Windows.Forms.NumericUpDown lsecond;
		private System.Windows.Forms.Label lblSecond;
		
		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblMinute = new System.Windows.Forms.Label();
			this.lblHour = new System.Windows.Forms.Label();
			this.lminute = new System.Windows.Forms.NumericUpDown();
			this.lhour = new System.Windows.Forms.NumericUpDown();
			this.lsecond = new System.Windows.Forms.NumericUpDown();
			this.lblSecond = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.lminute)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lhour)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lsecond)).BeginInit();
			this.SuspendLayout();
			// 
			// lblMinute
			// 
			// The layout stood in the control's .resx, which is lost; it is set here instead.
			this.lblMinute.AutoSize = true;
			this.lblMinute.Location = new System.Drawing.Point(116, 6);
			this.lblMinute.Text = "分";
			this.lblMinute.BackColor = System.Drawing.Color.Transparent;
			this.lblMinute.ForeColor = System.Drawing.Color.FromArgb(63, 63, 63);
			this.lblMinute.Name = "lblMinute";
			// 
			// lblHour
			// 
			this.lblHour.AutoSize = true;
			this.lblHour.Location = new System.Drawing.Point(48, 6);
			this.lblHour.Text = "时";
			this.lblHour.BackColor = System.Drawing.Color.Transparent;
			this.lblHour.ForeColor = System.Drawing.Color.FromArgb(63, 63, 63);
			this.lblHour.Name = "lblHour";
			// 
			// lminute
			// 
			this.lminute.Location = new System.Drawing.Point(68, 2);
			this.lminute.Size = new System.Drawing.Size(45, 21);
			this.lminute.Maximum = new decimal(new int[] {
			59,
			0,
			0,
			0});
			this.lminute.Name = "lminute";
			this.lminute.ValueChanged += new System.EventHandler(this.MyChange);
			this.lminute.Leave += new System.EventHandler(this.LminuteLeave);
			// 
			// lhour
			// 
			this.lhour.Location = new System.Drawing.Point(2, 2);
			this.lhour.Size = new System.Drawing.Size(45, 21);
			this.lhour.Maximum = new decimal(new int[] {
			23,
			0,
			0,
			0});
			this.lhour.Name = "lhour";
			this.lhour.ValueChanged += new System.EventHandler(this.MyChange);
			this.lhour.Leave += new System.EventHandler(this.LhourLeave);
			// 
			// lsecond
			// 
			this.lsecond.Location = new System.Drawing.Point(134, 2);
			this.lsecond.Size = new System.Drawing.Size(45, 21);
			this.lsecond.Maximum = new decimal(new int[] {
			59,
			0,
			0,
			0});
			this.lsecond.Name = "lsecond";
			this.lsecond.ValueChanged += new System.EventHandler(this.MyChange);
			this.lsecond.Leave += new System.EventHandler(this.LsecondLeave);
			// 
			// lblSecond
			// 
			this.lblSecond.AutoSize = true;
			this.lblSecond.Location = new System.Drawing.Point(182, 6);
			this.lblSecond.Text = "秒";
			this.lblSecond.BackColor = System.Drawing.Color.Transparent;
			this.lblSecond.ForeColor = System.Drawing.Color.FromArgb(63, 63, 63);
			this.lblSecond.Name = "lblSecond";
			// 
			// DateTimePickerExx
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.lblSecond);
			this.Controls.Add(this.lsecond);
			this.Controls.Add(this.lblMinute);
			this.Controls.Add(this.lblHour);
			this.Controls.Add(this.lminute);
			this.Controls.Add(this.lhour);
			this.Name = "DateTimePickerExx";
			this.Size = new System.Drawing.Size(205, 25);
			this.Load += new System.EventHandler(this.DateTimePickerExxLoad);
			((System.ComponentModel.ISupportInitialize)(this.lminute)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lhour)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lsecond)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
