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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateTimePickerExx));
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
			resources.ApplyResources(this.lblMinute, "lblMinute");
			this.lblMinute.BackColor = System.Drawing.Color.Transparent;
			this.lblMinute.ForeColor = System.Drawing.Color.FromArgb(63, 63, 63);
			this.lblMinute.Name = "lblMinute";
			// 
			// lblHour
			// 
			resources.ApplyResources(this.lblHour, "lblHour");
			this.lblHour.BackColor = System.Drawing.Color.Transparent;
			this.lblHour.ForeColor = System.Drawing.Color.FromArgb(63, 63, 63);
			this.lblHour.Name = "lblHour";
			// 
			// lminute
			// 
			resources.ApplyResources(this.lminute, "lminute");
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
			resources.ApplyResources(this.lhour, "lhour");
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
			resources.ApplyResources(this.lsecond, "lsecond");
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
			resources.ApplyResources(this.lblSecond, "lblSecond");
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
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.DateTimePickerExxLoad);
			((System.ComponentModel.ISupportInitialize)(this.lminute)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lhour)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lsecond)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
