/*
 * Edits a time of day with three spinners (hour 0 to 23, minute and second 0 to 59) and keeps a
 * year, month and day in fields so that Value can return a full DateTime. Value and Seconds both
 * read and write the spinners, which are the only store of the time. Every spinner change is
 * forwarded through ValueChangedHandler, so one assignment can raise it up to three times.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
	/// <summary>
	/// Description of DateTimePickerExx.
	/// </summary>
	public partial class DateTimePickerExx : UserControl
	{
		//委托对象定义
		public delegate void ValueChangedEvent(object sender, System.EventArgs e);
		//绑定事件
		[Browsable(true)]
		[System.ComponentModel.Category("Panel Event")]
		public event ValueChangedEvent ValueChangedHandler;
		
		/// <summary>
		/// Set once per instance when it is created; afterwards only the Value setter changes these
		/// fields.
		/// </summary>
		private int year = DateTime.Today.Year;
		private int month = DateTime.Today.Month;
		private int day = DateTime.Today.Day;
		
		public DateTimePickerExx()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		public DateTime Value{
			get{
				return GetDate();
			}
			set{
				SetDate(value);
			}
		}
		
		public void SetFontColor(Color col)
		{
			lblHour.ForeColor = col;
			lblMinute.ForeColor = col;
			lblSecond.ForeColor = col;
			
		}
		
		[Browsable(true)]
		public Color TextColor
		{
			set
			{
				lblHour.ForeColor = value;
			lblMinute.ForeColor = value;
			lblSecond.ForeColor = value;
			}
			get
			{
				return this.lblHour.ForeColor;
			}
		}
		
		/// <summary>
		/// 总的时间秒数
		/// </summary>
		public int Seconds{
			get{
				// Hours are weighted by 3600 and minutes by 60, and the decimal sum is cast to
				// int.
				return (int)(lhour.Value*60*60 + lminute.Value*60 + lsecond.Value);
			}
			set{
				SetTotalSeconds(value);
			}
		}
		
		DateTime GetDate(){
			// Until Value has been set, the year, month and day are those of the day the control
			// was created. If the text fails to parse, the current time is returned instead.
			string str = year.ToString() +"-"+month.ToString()+"-"+day.ToString()+" "+lhour.Value.ToString()+":"+lminute.Value.ToString()+":"+lsecond.Value.ToString();
			DateTime d;
			try{
			 d = DateTime.Parse(str);
			}catch{
				d = DateTime.Now;
			}
			return d;
		}

		
		void SetDate(DateTime s){
			// The date parts are stored before the spinners change, so a ValueChangedHandler
			// subscriber that reads Value already sees the new date.
			year = s.Year;
			month = s.Month;
			day = s.Day;
			lhour.Value = s.Hour;
			lminute.Value = s.Minute;
			lsecond.Value = s.Second;
		}
		//设置总的秒数
		void SetTotalSeconds(int s){
			// Splits seconds since midnight: 3725 gives 3725/3600 = 1 hour, 3725%3600/60 = 2
			// minutes and 3725%60 = 5 seconds. Input below 0 or from 86400 on gives a part outside
			// the spinner range, and NumericUpDown rejects that with an exception.
			lhour.Value = s/3600;
			lminute.Value = s%3600/60;
			lsecond.Value = s%60;
		}
		void MyChange(object sender, System.EventArgs e)
		{
			if(ValueChangedHandler!=null)
				ValueChangedHandler(this,e);
		}
		void LhourLeave(object sender, EventArgs e)
		{
			// Refills an emptied spinner with its current Value so that the box does not stay
			// blank.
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
		void DateTimePickerExxLoad(object sender, EventArgs e)
		{
		
		}
		public void SetHourText(string strHour)
		{
			// A null or empty string is ignored, and the label keeps its text.
			if(!string.IsNullOrEmpty(strHour))
				this.lblHour.Text = strHour;
		}
		
		public void SetMinuteText(string strMinute)
		{
			if(!string.IsNullOrEmpty(strMinute))
				this.lblMinute.Text = strMinute;
		}
		
		public void SetSecondText(string strSecond)
		{
			if(!string.IsNullOrEmpty(strSecond))
				this.lblSecond.Text = strSecond;
		}
	
	}
}
