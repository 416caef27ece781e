/*
 * Shows a small, centered, dark form that counts down from 3 in one-second steps and then closes
 * itself. A one-second timer, started on Load, lowers countDown on each tick and writes it to the
 * large label. While countDown is 0 or more, every close request is cancelled, so the form closes
 * only through CloseWizard once the count drops below zero. The message label's text comes from
 * the shared Language instance and is refreshed on each language change.
 */
using Soft.Language;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ScreenCaptureLib
{
	public class ScreenCaptureWizard : Form
	{
		private int countDown;

		private Timer countDownTimer;

		private IContainer components;

		private Label countDownLabel;

		private Label messageLabel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScreenCaptureWizard()
		{
			this.countDown = 3;
			this.InitializeComponent();
			this.countDownTimer = new Timer
			{
				Interval = 1000
			};
			this.countDownTimer.Tick += new EventHandler(this.CountDownTimer_Tick);
			base.Load += new EventHandler(this.ScreenCaptureWizard_Load);
			base.Closing += new CancelEventHandler(this.ScreenCaptureWizard_Closing);
			ScreenCaptureUtils.SetFormRoundRectRgn(this, 5);
			Language.GetInstance().LanguageChanged += new EventHandler(this.OnLanguageChanged);
			this.ApplyLanguage();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLanguageChanged(object sender, EventArgs e)
		{
			this.ApplyLanguage();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyLanguage()
		{
			this.messageLabel.Text = Language.GetText("mesScreenRecordingPrepared");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ScreenCaptureWizard_Closing(object sender, CancelEventArgs e)
		{
			// Blocks closing by the user or the caller until the countdown is over; CloseWizard
			// runs only after countDown reaches -1, so this check then lets it close.
			if (this.countDown >= 0)
			{
				e.Cancel = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CountDownTimer_Tick(object sender, EventArgs e)
		{
			Action method = null;
			// Ticks at about 1, 2 and 3 seconds show 2, 1 and 0. The fourth tick takes the count
			// to -1, stops the timer and closes the form.
			this.countDown--;
			if (this.countDown < 0)
			{
				this.countDownTimer.Stop();
				if (method == null)
				{
					method = new Action(this.CloseWizard);
				}
				base.Invoke(method);
			}
			this.countDownLabel.Text = this.countDown.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ScreenCaptureWizard_Load(object sender, EventArgs e)
		{
			this.countDownTimer.Start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.countDownLabel = new Label();
			this.messageLabel = new Label();
			base.SuspendLayout();
			this.countDownLabel.BackColor = Color.Transparent;
			this.countDownLabel.Font = new Font("SimSun", 60f);
			this.countDownLabel.ForeColor = Color.White;
			this.countDownLabel.Location = new Point(85, 44);
			this.countDownLabel.Name = "labelCountDown";
			this.countDownLabel.Size = new Size(126, 109);
			this.countDownLabel.TabIndex = 0;
			this.countDownLabel.Text = "3";
			this.countDownLabel.TextAlign = ContentAlignment.MiddleCenter;
			this.messageLabel.Font = new Font("Arial", 11f);
			this.messageLabel.Location = new Point(18, 5);
			this.messageLabel.Name = "mes";
			this.messageLabel.Size = new Size(259, 47);
			this.messageLabel.TabIndex = 1;
			this.messageLabel.Text = "录制准备完成.3秒后开始录制.";
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(27, 27, 27);
			base.ClientSize = new Size(294, 177);
			base.Controls.Add(this.messageLabel);
			base.Controls.Add(this.countDownLabel);
			base.ForeColor = Color.Transparent;
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "ScreenCaptureWizard";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "录制屏幕";
			base.ResumeLayout(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CloseWizard()
		{
			base.Close();
		}
	}
}
