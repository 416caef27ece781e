namespace Soft.Controls.UC
{
	using global::System;
	using global::System.Collections;
	using global::System.ComponentModel;
	using global::System.Diagnostics;
	using global::System.Drawing;
	using global::System.Runtime.CompilerServices;
	using global::System.Windows.Forms;

	public class DateTimeHHmmLbl : UserControl
	{
		public DateTimeHHmmLbl()
		{
			InitializeComponent();
		}
		public void SetTime(int hour, int minute)
		{
			Lbl_Hour.Text = string.Format("{0:00}", hour);
			Lbl_Minute.Text = string.Format("{0:00}", minute);
		}
		public void GetTime(out int hour, out int minute)
		{
			if (!int.TryParse(Lbl_Hour.Text, out hour))
			{
				hour = DateTime.Now.Hour;
			}
			if (!int.TryParse(Lbl_Minute.Text, out minute))
			{
				minute = DateTime.Now.Minute;
			}
		}
		[DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.Lbl_Hour = new System.Windows.Forms.Label();
			this.Label4 = new System.Windows.Forms.Label();
			this.Lbl_Minute = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			base.SuspendLayout();
			this.Lbl_Hour.AutoSize = true;
			this.Lbl_Hour.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Lbl_Hour.Location = new System.Drawing.Point(5, 4);
			this.Lbl_Hour.Name = "Lbl_Hour";
			this.Lbl_Hour.Size = new System.Drawing.Size(17, 12);
			this.Lbl_Hour.TabIndex = 75;
			this.Lbl_Hour.Text = "00";
			this.Label4.AutoSize = true;
			this.Label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Label4.Location = new System.Drawing.Point(70, 4);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(17, 12);
			this.Label4.TabIndex = 74;
			this.Label4.Text = "分";
			this.Lbl_Minute.AutoSize = true;
			this.Lbl_Minute.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Lbl_Minute.Location = new System.Drawing.Point(48, 4);
			this.Lbl_Minute.Name = "Lbl_Minute";
			this.Lbl_Minute.Size = new System.Drawing.Size(17, 12);
			this.Lbl_Minute.TabIndex = 73;
			this.Lbl_Minute.Text = "00";
			this.Label2.AutoSize = true;
			this.Label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Label2.Location = new System.Drawing.Point(27, 4);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(17, 12);
			this.Label2.TabIndex = 72;
			this.Label2.Text = "点";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.Lbl_Hour);
			base.Controls.Add(this.Label4);
			base.Controls.Add(this.Lbl_Minute);
			base.Controls.Add(this.Label2);
			base.Name = "DateTimeHHmmLbl";
			base.Size = new System.Drawing.Size(94, 20);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
		private IContainer components;
		private Label Lbl_Hour;
		private Label Label4;
		private Label Lbl_Minute;
		private Label Label2;
	}
}
