/*
 * Edits a signed time offset in the same way as VideoTimeDif, with an added day spinner, so a span
 * is split into days rather than wrapped at one day. The four spinners and the direction combo's
 * SelectedIndexChanged all share numUDHour_ValueChanged, so a change of sign also reaches
 * ValueChangedHandler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
	public class VideoTimeDifWithDay : UserControl
	{
		public delegate void ValueChangedEvent(object sender, EventArgs e);
		private System.Windows.Forms.NumericUpDown numUDHour;
		private System.Windows.Forms.NumericUpDown numUDMin;
		private System.Windows.Forms.NumericUpDown numUDSecond;
		private System.Windows.Forms.ComboBox cboTimeDifDir;
		private Label label1;
		private Label label2;
		private IContainer components;
		private NumericUpDown numUDDay;
		private Label label3;
		private Label label4;

		public VideoTimeDifWithDay()
		{
			InitializeComponent();
		}
		[Category("Value Change Event"), Browsable(true)]
		public event ValueChangedEvent ValueChangedHandler;
		void VideoTimeDif_Load(object sender, EventArgs e)
		{
			// Any index other than 0, including -1, makes GetTimeSpan negative, so index 0 is
			// chosen when nothing is selected.
			if (cboTimeDifDir.SelectedIndex == -1)
			{
				cboTimeDifDir.SelectedIndex = 0;
			}
			foreach (Control c in Controls)
			{
				c.ContextMenu = new ContextMenu();
			}
		}
		
		public void SetTimeSpan(int span)
		{
			this.cboTimeDifDir.SelectedIndex = span < 0 ? 1 : 0;
			if (span < 0)
			{
				span = -span;
			}
			// For 90061 seconds this gives index 0, day 1, hour (90061 % 86400) / 3600 = 1, minute
			// 1 and second 1. Minutes and seconds need only the remainder after whole hours.
			this.numUDDay.Value = span / 86400;
			this.numUDHour.Value = span % 86400 / 3600;
			this.numUDMin.Value = (span % 3600) / 60;
			this.numUDSecond.Value = span % 3600 % 60;
		}

		/// <summary> 获取时间差
		/// 
		/// </summary>
		public int  GetTimeSpan()
		{
			// Each day counts as 86400 seconds. The decimal total is cast to int and negated
			// unless index 0 is selected.
			int span = (int)(this.numUDDay.Value * 3600 * 24 + this.numUDHour.Value * 3600 + this.numUDMin.Value * 60 + this.numUDSecond.Value);
			return this.cboTimeDifDir.SelectedIndex == 0 ? span : -span;
		}

		
		public void ChangeCboList(int type)
		{
			// Only type 1 has an effect. Setting SelectedIndex here goes through the shared
			// handler, so it can raise ValueChangedHandler.
			if (type == 1)
			{
				this.cboTimeDifDir.Items.Clear();
                this.cboTimeDifDir.Items.Add("ProgressiveTime");
                this.cboTimeDifDir.Items.Add("GoToPreviousTime");
				this.cboTimeDifDir.Width += 5;
				this.cboTimeDifDir.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// InitializeComponent attaches this handler to every spinner and to the combo's
		/// SelectedIndexChanged.
		/// </summary>
		private void numUDHour_ValueChanged(object sender, EventArgs e)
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
            this.numUDDay = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numUDHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDSecond)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDDay)).BeginInit();
            this.SuspendLayout();
            // 
            // numUDHour
            // 
            this.numUDHour.Location = new System.Drawing.Point(96, 3);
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
            this.numUDMin.Location = new System.Drawing.Point(167, 3);
            this.numUDMin.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numUDMin.Name = "numUDMin";
            this.numUDMin.Size = new System.Drawing.Size(39, 21);
            this.numUDMin.TabIndex = 1;
            this.numUDMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numUDMin.ValueChanged += new System.EventHandler(this.numUDHour_ValueChanged);
            // 
            // numUDSecond
            // 
            this.numUDSecond.Location = new System.Drawing.Point(238, 3);
            this.numUDSecond.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numUDSecond.Name = "numUDSecond";
            this.numUDSecond.Size = new System.Drawing.Size(39, 21);
            this.numUDSecond.TabIndex = 2;
            this.numUDSecond.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numUDSecond.ValueChanged += new System.EventHandler(this.numUDHour_ValueChanged);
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
            this.cboTimeDifDir.SelectedIndexChanged += new System.EventHandler(this.numUDHour_ValueChanged);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(137, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "时";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(208, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "分";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numUDDay
            // 
            this.numUDDay.Location = new System.Drawing.Point(37, 3);
            this.numUDDay.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numUDDay.Name = "numUDDay";
            this.numUDDay.Size = new System.Drawing.Size(39, 21);
            this.numUDDay.TabIndex = 6;
            this.numUDDay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numUDDay.ValueChanged += new System.EventHandler(this.numUDHour_ValueChanged);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(78, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "天";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(279, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "秒";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // VideoTimeDifWithDay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numUDDay);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboTimeDifDir);
            this.Controls.Add(this.numUDSecond);
            this.Controls.Add(this.numUDMin);
            this.Controls.Add(this.numUDHour);
            this.Name = "VideoTimeDifWithDay";
            this.Size = new System.Drawing.Size(296, 25);
            this.Load += new System.EventHandler(this.VideoTimeDif_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numUDHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDSecond)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDDay)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
