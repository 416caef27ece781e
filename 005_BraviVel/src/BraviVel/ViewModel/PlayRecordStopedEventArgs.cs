/*
 * Event data that carries the file path of a record, read back through Url.
 */
using System;

namespace BraviVel.ViewModel
{
	public class PlayRecordStopedEventArgs : EventArgs
	{
		private readonly string _url;

		public string Url
		{
			get
			{
				return this._url;
			}
		}

		public PlayRecordStopedEventArgs(string url)
		{
			this._url = url;
		}
	}
}
