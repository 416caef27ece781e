/*
 * Edits a signed time offset of under one day as a direction choice plus hour, minute and second
 * spinners. SetTimeSpan splits a signed second count into these controls and GetTimeSpan adds them
 * back up, with combo index 0 meaning positive and index 1 negative. A change to any of the three
 * spinners is passed on to ValueChangedHandler with the control itself as sender, but changing
 * only the direction raises nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
	public class VideoTimeDif : UserControl
	{
		public delegate void ValueChangedEvent(object sender, EventArgs e);
		private System.Windows.Forms.NumericUpDown numUDHour;
		private System.Windows.Forms.NumericUpDown numUDMin;
		private System.Windows.Forms.NumericUpDown numUDSecond;
		private System.Windows.Forms.ComboBox cboTimeDifDir;
		private Label label1;
		private Label label2;
		private IContainer components;

		public VideoTimeDif()
		{
			InitializeComponent();
		}
		[Category("Value Change Event"), Browsable(true)]
		public event ValueChangedEvent ValueChangedHandler;
		void VideoTimeDif_Load(object sender, EventArgs e)
		{
			// GetTimeSpan treats every index other than 0, including -1, as negative, so index 0
			// is chosen when nothing is selected.
			if (cboTimeDifDir.SelectedIndex == -1)
			{
				cboTimeDifDir.SelectedIndex = 0;
			}
			foreach (Control c in Controls)
			{
				// Each direct child gets an empty menu in place of its own default one.
				c.ContextMenu = new ContextMenu();
			}
		}
		
		public void SetTimeSpan(int span)
		{
			// The magnitude is reduced modulo one day, so -90061 gives index 1 and 1:01:01 (90061
			// % 86400 = 3661). Each Value assignment can raise ValueChangedHandler.
			this.cboTimeDifDir.SelectedIndex = span < 0 ? 1 : 0;
			if (span < 0)
			{
				span = -span;
			}
			span %= 86400;
			this.numUDHour.Value = span / 3600;
			this.numUDMin.Value = (span % 3600) / 60;
			this.numUDSecond.Value = span % 3600 % 60;
		}

		/// <summary> 获取时间差
		/// 
		/// </summary>
		public int  GetTimeSpan()
		{
			// For example, 1:01:01 gives 3661, which is negated unless index 0 is selected.
			int span = (int)(this.numUDHour.Value * 3600 + this.numUDMin.Value * 60 + this.numUDSecond.Value);
			return this.cboTimeDifDir.SelectedIndex == 0 ? span : -span;
		}

		
		public void ChangeCboList(int type)
		{
			// Only type 1 has an effect, and index 0 still means the positive direction after the
			// items are replaced.
			if (type == 1)
			{
				this.cboTimeDifDir.Items.Clear();
				this.cboTimeDifDir.Items.Add("ProgressiveTime");
				this.cboTimeDifDir.Items.Add("GoToPreviousTime");
				this.cboTimeDifDir.Width +=5;
				this.cboTimeDifDir.SelectedIndex = 0;
			}	
		}
		void numUDHour_ValueChanged(object sender, EventArgs e)
		{
			if (ValueChangedHandler != null)
			{
				ValueChangedHandler(this, e);
			}
		}

		void numUDMin_ValueChanged(object sender, EventArgs e)
		{
			if (ValueChangedHandler != null)
			{
				ValueChangedHandler(this, e);
			}
		}

		void numUDSecond_ValueChanged(object sender, EventArgs e)
		{
			if (ValueChangedHandler != null)
			{
				ValueChangedHandler(this, e);
			}
		}
  
	
		/// <summary> 清理所有正在使用的资源。
		/// 
		/// </summary>
		/// <param name="disposing">如果应释放托管资源,为 true;否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region 组件设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.numUDHour = new System.Windows.Forms.NumericUpDown();
            this.numUDMin = new System.Windows.Forms.NumericUpDown();
            this.numUDSecond = new System.Windows.Forms.NumericUpDown();
            this.cboTimeDifDir = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numUDHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDSecond)).BeginInit();
            this.SuspendLayout();
            // 
            // numUDHour
            // 
            this.numUDHour.Location = new System.Drawing.Point(39, 3);
            this.numUDHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.numUDHour.Name = "numUDHour";
            this.numUDHour.Size = new System.Drawing.Size(39, 21);
            this.numUDHour.TabIndex = 0;
            this.numUDHour.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numUDHour.ValueChanged += new System.EventHandler(this.numUDHour_ValueChanged);
            // 
            // numUDMin
            // 
            this.numUDMin.Location = new System.Drawing.Point(95, 3);
            this.numUDMin.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numUDMin.Name = "numUDMin";
            this.numUDMin.Size = new System.Drawing.Size(39, 21);
            this.numUDMin.TabIndex = 1;
            this.numUDMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numUDMin.ValueChanged += new System.EventHandler(this.numUDMin_ValueChanged);
            // 
            // numUDSecond
            // 
            this.numUDSecond.Location = new System.Drawing.Point(151, 3);
            this.numUDSecond.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numUDSecond.Name = "numUDSecond";
            this.numUDSecond.Size = new System.Drawing.Size(39, 21);
            this.numUDSecond.TabIndex = 2;
            this.numUDSecond.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numUDSecond.ValueChanged += new System.EventHandler(this.numUDSecond_ValueChanged);
            // 
            // cboTimeDifDir
            // 
            this.cboTimeDifDir.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTimeDifDir.FormattingEnabled = true;
            this.cboTimeDifDir.Items.AddRange(new object[] {
            "先行",
            "滞后"});
            this.cboTimeDifDir.Location = new System.Drawing.Point(0, 3);
            this.cboTimeDifDir.Name = "cboTimeDifDir";
            this.cboTimeDifDir.Size = new System.Drawing.Size(33, 20);
            this.cboTimeDifDir.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(81, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = ":";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(137, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = ":";
            // 
            // VideoTimeDif
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboTimeDifDir);
            this.Controls.Add(this.numUDSecond);
            this.Controls.Add(this.numUDMin);
            this.Controls.Add(this.numUDHour);
            this.Name = "VideoTimeDif";
            this.Size = new System.Drawing.Size(190, 25);
            this.Load += new System.EventHandler(this.VideoTimeDif_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numUDHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDSecond)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
