/*
 * Edits a time of day with hour, minute and second spinners and keeps no date part. Value writes
 * the three spinners and reads them back as a DateTime. Each spinner change is forwarded through
 * ValueChangedHandler, so one assignment can raise it up to three times.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
	/// <summary>
	/// Description of DateTimePickerHHmmss.
	/// </summary>
	public partial class DateTimePickerHHmmss : UserControl
	{
		//委托对象定义
		public delegate void ValueChangedEvent(object sender, System.EventArgs e);
		//绑定事件
		[Browsable(true)]
		[System.ComponentModel.Category("Panel Event")]
		public event ValueChangedEvent ValueChangedHandler;
		
		public DateTimePickerHHmmss()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		public void ChangeColorStyle(Color color){
			// Recolours the two colon labels and the label right of the seconds spinner, but not
			// the spinners themselves.
			this.lblHour.ForeColor = color;
			this.lblColon.ForeColor = color;
			this.lblColon1.ForeColor = color;
		}
		
		public DateTime Value{
			get{
				return GetDate();
			}
			set{
				Update(value);
			}
		}
		DateTime GetDate(){
			// A time-only string such as "9:5:0" parses to that time on today's date, so the date
			// part of Value is always the current day. If parsing fails, the current time is
			// returned.
			string str = lhour.Value.ToString() +":"+ lminute.Value.ToString()+":"+lsecond.Value.ToString();

			DateTime d;
			
			try{
			 d = DateTime.Parse(str);
			}catch{
				d = DateTime.Now;
			}
			return d;
		}
		void Update(DateTime s){
			// Any date part of s is dropped, and only its hour, minute and second are kept.
			lhour.Value = s.Hour;
			lminute.Value = s.Minute;
			lsecond.Value = s.Second;
		}
		void MyChange(object sender, EventArgs e)
		{
			if(ValueChangedHandler!=null)
				ValueChangedHandler(this,e);
		}
		void LhourLeave(object sender, EventArgs e)
		{
			if(lhour.Text == "")
				lhour.Text = lhour.Value.ToString();
		}
		void LminuteLeave(object sender, EventArgs e)
		{
			if(lminute.Text == "")
				lminute.Text = lminute.Value.ToString();
		}
		void LsecondLeave(object sender, EventArgs e)
		{
			if(lsecond.Text == "")
				lsecond.Text = lsecond.Value.ToString();
		}
	}
}
