namespace Soft.Controls.UC
{
	using global::System;
	using global::System.Collections;
	using global::System.ComponentModel;
	using global::System.Diagnostics;
	using global::System.Drawing;
	using global::System.Runtime.CompilerServices;
	using global::System.Windows.Forms;

	[DefaultEvent("ValueChanged")]
	public class DateTimePickerEx : UserControl
	{
		public delegate void ValueChangedEvent(object sender, EventArgs e);
		[Browsable(true), Category("Panel Event")]
		public event DateTimePickerEx.ValueChangedEvent ValueChangedHandler;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTimePickerEx()
		{
			this.InitializeComponent();
		}
		public DateTime Value
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetValue();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.SetValue(value);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private DateTime GetValue()
		{
			string text = recordNumUpDwn.Value.ToString() + ":" + NumUpDwnMinute.Value.ToString() + ":00";
			DateTime result;
			try
			{
				result = DateTime.Parse(text);
			}
			catch
			{
				result = DateTime.Now;
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetValue(DateTime value)
		{
			if (value.Second > 0)
			{
				value = value.AddMinutes(1.0);
			}
			this.recordNumUpDwn.Value = value.Hour;
			this.NumUpDwnMinute.Value = value.Minute;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void numUpDownEx_ValueChanged(object sender, EventArgs e)
		{
			if (this.ValueChangedHandler != null)
			{
				this.ValueChangedHandler(this, e);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void numUpDownEx_KeyUp(object sender, KeyEventArgs e)
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void recordNumUpDwn_Leave(object sender, EventArgs e)
		{
			if (this.recordNumUpDwn.Text == "")
			{
				this.recordNumUpDwn.Text = this.recordNumUpDwn.Value.ToString();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NumUpDwnMinute_Leave(object sender, EventArgs e)
		{
			if (this.NumUpDwnMinute.Text == "")
			{
				this.NumUpDwnMinute.Text = this.NumUpDwnMinute.Value.ToString();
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
			this.Label3 = new System.Windows.Forms.Label();
			this.Label1 = new System.Windows.Forms.Label();
			this.NumUpDwnMinute = new System.Windows.Forms.NumericUpDown();
			this.recordNumUpDwn = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)this.NumUpDwnMinute).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.recordNumUpDwn).BeginInit();
			base.SuspendLayout();
			this.Label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.Label3.AutoSize = true;
			this.Label3.BackColor = System.Drawing.Color.Transparent;
			this.Label3.ForeColor = System.Drawing.Color.White;
			this.Label3.Location = new System.Drawing.Point(117, 7);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(17, 12);
			this.Label3.TabIndex = 68;
			this.Label3.Text = "分";
			this.Label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.Label1.AutoSize = true;
			this.Label1.BackColor = System.Drawing.Color.Transparent;
			this.Label1.ForeColor = System.Drawing.Color.White;
			this.Label1.Location = new System.Drawing.Point(52, 8);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(17, 12);
			this.Label1.TabIndex = 67;
			this.Label1.Text = "时";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.NumUpDwnMinute.Location = new System.Drawing.Point(72, 2);
			this.NumUpDwnMinute.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
			this.NumUpDwnMinute.Name = "NumUpDwnMinute";
			this.NumUpDwnMinute.Size = new System.Drawing.Size(45, 21);
			this.NumUpDwnMinute.TabIndex = 2;
			this.NumUpDwnMinute.ValueChanged += new System.EventHandler(this.numUpDownEx_ValueChanged);
			this.NumUpDwnMinute.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numUpDownEx_KeyUp);
			this.NumUpDwnMinute.Leave += new System.EventHandler(this.NumUpDwnMinute_Leave);
			this.recordNumUpDwn.Location = new System.Drawing.Point(3, 2);
			this.recordNumUpDwn.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
			this.recordNumUpDwn.Name = "recordNumUpDwn";
			this.recordNumUpDwn.Size = new System.Drawing.Size(45, 21);
			this.recordNumUpDwn.TabIndex = 1;
			this.recordNumUpDwn.ValueChanged += new System.EventHandler(this.numUpDownEx_ValueChanged);
			this.recordNumUpDwn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numUpDownEx_KeyUp);
			this.recordNumUpDwn.Leave += new System.EventHandler(this.recordNumUpDwn_Leave);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			base.Controls.Add(this.Label3);
			base.Controls.Add(this.Label1);
			base.Controls.Add(this.NumUpDwnMinute);
			base.Controls.Add(this.recordNumUpDwn);
			base.Name = "DateTimePickerEx";
			base.Size = new System.Drawing.Size(136, 24);
			((System.ComponentModel.ISupportInitialize)this.NumUpDwnMinute).EndInit();
			((System.ComponentModel.ISupportInitialize)this.recordNumUpDwn).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
		private IContainer components;
		private Label Label3;
		private Label Label1;
		private NumericUpDown NumUpDwnMinute;
		private NumericUpDown recordNumUpDwn;
	}
}
