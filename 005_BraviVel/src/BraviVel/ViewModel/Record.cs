/*
 * Wraps one MRecord as a bindable list item. Its name and path read and write straight through to
 * the model, while the search, missing-file and play-state flags raise change notifications. The
 * constructor takes the display name from the path and marks the item invalid when the file is
 * absent. It then builds one command per user action. Play, segment play and delete hand the item
 * to the parent RecordOperator, and delete then raises FileStoped with the path so listeners can
 * react.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using BraviVel.Model.Common;
using BraviVel.Model.Data;
using Soft.Controls.Wpf;
using Soft.Core;
using Soft.Logging;
using Soft.VideoBase;

namespace BraviVel.ViewModel
{
	public class Record : ObjectControl
	{
		/// <summary>
		/// Backing model; RecordName and RecordPath write into it without raising change
		/// notifications.
		/// </summary>
		private readonly MRecord _mRecord;

		private bool _isSearched;

		private Visibility _invalidVisable;

		private Visibility _playStateVis;

		private bool _isPlay;

		private readonly ICommand _playRecrdCmd;

		private readonly ICommand _segmentPlayRecrdCmd;

		private readonly ICommand _mouseDragCmd;

		private readonly ICommand _browserCmd;

		private readonly ICommand _deleteCmd;
		private readonly ICommand _deleteRefFileCmd;

		public MRecord MRecord
		{
			get
			{
				return this._mRecord;
			}
		}

		public string RecordName
		{
			get
			{
				return this._mRecord.Name;
			}
			set
			{
				this._mRecord.Name = value;
			}
		}

		public bool IsSearched
		{
			get
			{
				return this._isSearched;
			}
			set
			{
				this._isSearched = value;
				base.NotifyChange("IsSearched");
			}
		}

		public Visibility InvalidVisable
		{
			get
			{
				return this._invalidVisable;
			}
			set
			{
				this._invalidVisable = value;
				base.NotifyChange("InvalidVisable");
			}
		}

		public string RecordPath
		{
			get
			{
				return this._mRecord.FilePath;
			}
			set
			{
				this._mRecord.FilePath = value;
			}
		}

		public Visibility PlayStateVis
		{
			get
			{
				return this._playStateVis;
			}
			set
			{
				this._playStateVis = value;
				base.NotifyChange("PlayStateVis");
			}
		}

		public bool IsPlay
		{
			get
			{
				return this._isPlay;
			}
			set
			{
				this._isPlay = value;
				base.NotifyChange("IsPlay");
			}
		}

		public event EventHandler<PlayRecordStopedEventArgs> FileStoped;

		public Record(MRecord mRecord)
		{
			// Defaults set before GetRecordState runs: the invalid marker starts collapsed and
			// turns visible only when the file is missing.
			this._invalidVisable = Visibility.Collapsed;
			this._playStateVis = Visibility.Hidden;
			this._mRecord = mRecord;
			this.RecordPath = mRecord.FilePath;
			base.HandleString = this.RecordPath;
			// The display name is the last path segment, e.g. C:\Videos\a.mp4 gives a.mp4.
			this.RecordName = Path.GetFileName(this.RecordPath);
			this.GetRecordState();
			this._playRecrdCmd = new DelegateCommand(new Action<object>(this.PlayRecrdCmdExecute));
			this._segmentPlayRecrdCmd = new DelegateCommand(new Action<object>(this.SegmentPlayRecrdCmdExecute));
			this._mouseDragCmd = new DelegateCommand(new Action<object>(this.OnMouseDragCommand));
			this._browserCmd = new DelegateCommand(new Action<object>(this.BrowserCmdExecute));
			this._deleteCmd = new DelegateCommand(new Action<object>(this.DeleteCmdExecute));
			this._deleteRefFileCmd = new DelegateCommand(new Action<object>(this.DeleteRefFileCmdExecute));
		}

		public ICommand PlayRecrdCmd
		{
			get
			{
				return this._playRecrdCmd;
			}
		}

		public ICommand SegmentPlayRecrdCmd
		{
			get
			{
				return this._segmentPlayRecrdCmd;
			}
		}

		public ICommand MouseDragCommand
		{
			get
			{
				return this._mouseDragCmd;
			}
		}

		public ICommand BrowserCmd
		{
			get
			{
				return this._browserCmd;
			}
		}

		public ICommand DeleteCmd
		{
			get
			{
				return this._deleteCmd;
			}
		}

		public ICommand DeleteRefFileCmd
		{
			get
			{
				return this._deleteRefFileCmd;
			}
		}

		private void DeleteRefFile()
		{
			// The reference image is named by the MD5 of the record path under
			// VideoBaseConfig.RefFilePath. At most one extension is removed per call, with .jpg
			// checked before .png, and file errors are logged instead of thrown.
			string text = SecureMd5.StringToMd5(this.RecordPath);
			string path = Path.Combine(VideoBaseConfig.RefFilePath, text);
			try
			{
				if (System.IO.File.Exists(path + ".jpg"))
				{
					System.IO.File.Delete(path + ".jpg");
				}
				else if (System.IO.File.Exists(path + ".png"))
				{
					System.IO.File.Delete(path + ".png");
				}
			}
			catch (Exception ex)
			{
				SoftLogger.Logger.Info(ex.Message);
			}
		}

		/// <summary>
		/// Requires ParentObject to be a RecordOperator, otherwise the cast throws; removal happens
		/// first, then FileStoped is raised with this record's path.
		/// </summary>
		private void DeleteRecord()
		{
			((RecordOperator)this.ParentObject).DeletePlayRecord(this);
			this.OnFileStoped(new PlayRecordStopedEventArgs(this.RecordPath));
		}

		/// <summary>
		/// Checked only at construction, so a file deleted later does not update InvalidVisable.
		/// </summary>
		private void GetRecordState()
		{
			if (!System.IO.File.Exists(this.RecordPath))
			{
				this.InvalidVisable = Visibility.Visible;
			}
		}

		public void OnFileStoped(PlayRecordStopedEventArgs e)
		{
			// Copied to a local so that a handler unsubscribing between the null check and the
			// call cannot cause a null invocation.
			EventHandler<PlayRecordStopedEventArgs> fileStoped = this.FileStoped;
			if (fileStoped != null)
			{
				fileStoped(this, e);
			}
		}

		private void OnMouseDragCommand(object obj)
		{
			// Drags the whole shared selection as an array, not just this item. DoDragDrop returns
			// only after the drag ends, so BeginDateTime is stamped afterwards, and only when obj
			// is a Record.
			DragDrop.DoDragDrop((DependencyObject)obj, MainOperator.SelectedFileList.ToArray(), DragDropEffects.Copy);
			Record record = obj as Record;
			if (record != null)
			{
				record.MRecord.BeginDateTime = DateTime.Now;
			}
		}

		private void OnBrowserCommand()
		{
			// A missing file shows a message with the path appended instead of opening anything;
			// failures while opening are only logged.
			if (!System.IO.File.Exists(this.RecordPath))
			{
				CMessageBox.Show(MsgTextCom.MsgContentStr17 + this.RecordPath, MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Information);
				return;
			}
			try
			{
				MethodsCom.OpenFilePath(this.RecordPath);
			}
			catch (Exception ex)
			{
				SoftLogger.Logger.Info(ex.Message);
			}
		}

		/// <summary>
		/// Both play commands ignore the command parameter and pass this item to the parent
		/// RecordOperator.
		/// </summary>
		private void PlayRecrdCmdExecute(object p)
		{
			((RecordOperator)this.ParentObject).PlayRecord(this);
		}

		private void SegmentPlayRecrdCmdExecute(object p)
		{
			((RecordOperator)this.ParentObject).SegmentPlayRecord(this);
		}

		private void BrowserCmdExecute(object param)
		{
			this.OnBrowserCommand();
		}

		private void DeleteCmdExecute(object p)
		{
			this.DeleteRecord();
		}

		private void DeleteRefFileCmdExecute(object p)
		{
			this.DeleteRefFile();
		}
	}
}
