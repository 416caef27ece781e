namespace Soft.Controls.UC
{
	partial class DateTimePickerHHmmss
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.NumericUpDown lhour;
		private System.Windows.Forms.NumericUpDown lminute;
		private System.Windows.Forms.Label lblColon;
		private System.Windows.Forms.Label lblColon1;
		private System.Windows.Forms.NumericUpDown lsecond;
		private System.Windows.Forms.Label lblHour;
		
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
			this.lhour = new System.Windows.Forms.NumericUpDown();
			this.lminute = new System.Windows.Forms.NumericUpDown();
			this.lblColon = new System.Windows.Forms.Label();
			this.lblColon1 = new System.Windows.Forms.Label();
			this.lsecond = new System.Windows.Forms.NumericUpDown();
			this.lblHour = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.lhour)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lminute)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lsecond)).BeginInit();
			this.SuspendLayout();
			// 
			// lhour
			// 
			this.lhour.Location = new System.Drawing.Point(2, 2);
			this.lhour.Maximum = new decimal(new int[] {
			23,
			0,
			0,
			0});
			this.lhour.Name = "lhour";
			this.lhour.Size = new System.Drawing.Size(45, 21);
			this.lhour.TabIndex = 2;
			this.lhour.ValueChanged += new System.EventHandler(this.MyChange);
			this.lhour.Leave += new System.EventHandler(this.LhourLeave);
			// 
			// lminute
			// 
			this.lminute.Location = new System.Drawing.Point(71, 2);
			this.lminute.Maximum = new decimal(new int[] {
			59,
			0,
			0,
			0});
			this.lminute.Name = "lminute";
			this.lminute.Size = new System.Drawing.Size(45, 21);
			this.lminute.TabIndex = 3;
			this.lminute.ValueChanged += new System.EventHandler(this.MyChange);
			this.lminute.Leave += new System.EventHandler(this.LminuteLeave);
			// 
			// lblColon
			// 
			this.lblColon.AutoSize = true;
			this.lblColon.BackColor = System.Drawing.Color.Transparent;
			this.lblColon.ForeColor = System.Drawing.Color.FromArgb(63, 63, 63);
			this.lblColon.Location = new System.Drawing.Point(50, 7);
			this.lblColon.Name = "lblColon";
			this.lblColon.Size = new System.Drawing.Size(17, 12);
			this.lblColon.TabIndex = 68;
			this.lblColon.Text = ":";
			// 
			// lblColon1
			// 
			this.lblColon1.AutoSize = true;
			this.lblColon1.BackColor = System.Drawing.Color.Transparent;
			this.lblColon1.ForeColor = System.Drawing.Color.FromArgb(63, 63, 63);
			this.lblColon1.Location = new System.Drawing.Point(119, 7);
			this.lblColon1.Name = "lblColon1";
			this.lblColon1.Size = new System.Drawing.Size(17, 12);
			this.lblColon1.TabIndex = 69;
			this.lblColon1.Text = ":";
			// 
			// lsecond
			// 
			this.lsecond.Location = new System.Drawing.Point(139, 2);
			this.lsecond.Maximum = new decimal(new int[] {
			59,
			0,
			0,
			0});
			this.lsecond.Name = "lsecond";
			this.lsecond.Size = new System.Drawing.Size(45, 21);
			this.lsecond.TabIndex = 70;
			this.lsecond.ValueChanged += new System.EventHandler(this.MyChange);
			this.lsecond.Leave += new System.EventHandler(this.LsecondLeave);
			// 
			// lblHour
			// 
			this.lblHour.AutoSize = true;
			this.lblHour.BackColor = System.Drawing.Color.Transparent;
			this.lblHour.ForeColor = System.Drawing.Color.FromArgb(63, 63, 63);
			this.lblHour.Location = new System.Drawing.Point(186, 6);
			this.lblHour.Name = "lblHour";
			this.lblHour.Size = new System.Drawing.Size(17, 12);
			this.lblHour.TabIndex = 71;
			this.lblHour.Text = "";
			// 
			// DateTimePickerHHmmss
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.lblHour);
			this.Controls.Add(this.lsecond);
			this.Controls.Add(this.lblColon1);
			this.Controls.Add(this.lblColon);
			this.Controls.Add(this.lminute);
			this.Controls.Add(this.lhour);
			this.Name = "DateTimePickerHHmmss";
			this.Size = new System.Drawing.Size(205, 24);
			((System.ComponentModel.ISupportInitialize)(this.lhour)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lminute)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lsecond)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
