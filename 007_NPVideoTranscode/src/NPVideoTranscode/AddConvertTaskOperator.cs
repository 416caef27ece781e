/*
 * View model for the add-task dialog. It collects files picked in a file dialog into
 * AddFileTaskCollection and marks each one supported when the decode SDK reports a known video
 * type and the file is not a picture. The user's choices of encode type, resolution and rotation
 * are held as indices. ExTaskStartCmd turns each supported entry into a TransCoderParamType,
 * queues it on TransCoderManger, raises TaskCompletedEvent, saves the config and empties the list.
 * The output directory and free space are read from and written to ConfigOperator.ParamConfigOper
 * rather than to fields of this class. InitData rebuilds the option lists at construction and
 * again on every language change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using Microsoft.Win32;
using BraviVel.Model.Common;
using Soft.Controls.Wpf;
using Soft.Logging;
using Soft.SDK;
using Soft.Utils;
using Soft.VideoBase;
using TransCodeBase;

namespace NPVideoTranscode
{
	public class AddConvertTaskOperator:ViewModelBase
	{
		/// <summary>
		/// A semicolon-separated list of width*height pairs, which is also passed to the config
		/// lookup in InitData.
		/// </summary>
		public string ResolutionStr = "1280*720;640*480";
		/// <summary>
		/// Entry i of this array corresponds to resolution index i+1, because index 0 means the
		/// original size.
		/// </summary>
		private string[] _setResolution;
		private ConfigOperator _configOper;
		private TransCoderManger _transCoderMgr;
		private ObservableCollection<AddFileTask> _addFileTaskCollection;
		private IList<string> _dstFormats;
		private IList<string> _dstResolutions;
		/// <summary>
		/// 导出的分辨率：0 默认，其余为配置中的分辨率
		/// </summary>
		private int _selectIndexResolution;
		/// <summary>
		/// 角度选择：0 默认 ，1 180，2 90 ， 3 270
		/// </summary>
		private int _selectAngleIndex;
		/// <summary>
		/// 导出格式：0 mp4 ， 1 平台mp4 ，2 麒麟格式，3 Soft格式
		/// </summary>
		private int _selectIndexEncodeType;
		/// <summary>
		/// 导出格式视频后缀名
		/// </summary>
		private string _fileExtension = @".mp4";

		public EventHandler FileTaskAddEvent;
		public EventHandler TaskCompletedEvent;

		/// <summary>
		/// Kept in step with _selectIndexEncodeType by its setter; the default matches encode index
		/// 0.
		/// </summary>
		private TranscoderType _coderType = TranscoderType.Efficeo4MP4;

		private readonly ICommand _taskStartCmd;
		private readonly ICommand _browserCmd;
		private readonly ICommand _addConvertVideoCmd;

		public AddConvertTaskOperator()
		{
			_addFileTaskCollection = new ObservableCollection<AddFileTask>();
			_transCoderMgr = new TransCoderManger();
			_configOper = new ConfigOperator(this);

			// Each language change reruns InitData, which rebuilds the label lists and reassigns
			// the output directory and free space.
			NpLanguage.GetInstance().LanguageChanged += AddConvertTaskOperator_LanguageChanged;
			LanguageChanged();

			_browserCmd = new DelegateCommand(param => ExBrowserCmd());
			_addConvertVideoCmd = new DelegateCommand(param => ExAddFileCmd());
			_taskStartCmd = new DelegateCommand(param => ExTaskStartCmd());
		}

		void AddConvertTaskOperator_LanguageChanged(object sender, EventArgs e)
		{
			LanguageChanged();
		}

		/// <summary>
		/// 多国语
		/// </summary>
		private void LanguageChanged()
		{
			InitData();
		}

		private void InitData()
		{
			string originalFormat = NpLanguage.GetText("ID_NP_Define_0011");
			string fanzhuan180 = NpLanguage.GetText("ID_NP_Define_0012");
			string fanzhuan90 = NpLanguage.GetText("ID_NP_Define_0013");
			string fanzhuan270 = NpLanguage.GetText("ID_NP_Define_0014");
			// DstFormats is filled with rotation labels, and a position in this list is the index
			// that GetAngle maps to degrees.
			this.DstFormats = new string[] { originalFormat,fanzhuan180 ,fanzhuan90,fanzhuan270};


			// With "1280*720;640*480" the split gives two entries, so DstResolutions becomes
			// [original label, "1280*720", "640*480"] and index 2 selects 640*480.
			var ss = GlobalConfig.NomalConfig[GlobalConfig.NPXmlName, ResolutionStr, false];
			this._setResolution = ss.Split(';');
			if (_setResolution == null) {
				throw new Exception("init error: setResolution is null");
			}
			this.DstResolutions = new string[this._setResolution.Length + 1];
			this.DstResolutions[0] = NpLanguage.GetText("ID_NP_Define_0011");
			for (int i = 0; i < this._setResolution.Length; i++) {
				this.DstResolutions[i + 1] = this._setResolution[i];
			}
			// Assigning through the setters raises change notifications for values that already
			// live in ParamConfigOper.
			this.OutFileDir = _configOper.ParamConfigOper.OutDir;
			this.FreeSpace = _configOper.ParamConfigOper.FreeSpace;
		}

		#region properties

		public ConfigOperator ConfigOper
		{
			get { return _configOper; }
			set
			{
				_configOper = value;
			}
		}

		public TransCoderManger TransCoderMgr
		{
			get { return _transCoderMgr; }
			set
			{
				_transCoderMgr = value;
			}
		}

		public ObservableCollection<AddFileTask> AddFileTaskCollection
		{
			get { return _addFileTaskCollection; }
			set
			{
				_addFileTaskCollection = value;
			}
		}

		public string OutFileDir
		{
			get { return _configOper.ParamConfigOper.OutDir; }
			set
			{
				_configOper.ParamConfigOper.OutDir = value;
				this.NotifyChange("OutFileDir");
			}
		}

		public IList<string> DstFormats
		{
			get { return _dstFormats; }
			private set
			{
				_dstFormats = value;
			}
		}

		public IList<string> DstResolutions
		{
			get { return _dstResolutions; }
			private set
			{
				_dstResolutions = value;
			}
		}

		public int SelectIndexResolution
		{
			get { return _selectIndexResolution; }
			set
			{
				_selectIndexResolution = value;
				// Choosing an explicit resolution while encode type 1 is selected drops the encode
				// type to 0. Setting encode type 1 resets the resolution to 0. The two setters
				// call each other, but the chain stops after one step because neither follow-up
				// value triggers the other setter again.
				if (_selectIndexResolution != 0 && _selectIndexEncodeType==1) SelectIndexEncodeType = 0;//已经是平台格式了就不选择分辨率了。
				this.NotifyChange("SelectIndexResolution");
			}
		}

		public int SelectAngleIndex
		{
			get { return _selectAngleIndex; }
			set
			{
				_selectAngleIndex = value;
				this.NotifyChange("SelectAngleIndex");
			}
		}

		public int SelectIndexEncodeType
		{
			get { return _selectIndexEncodeType; }
			set
			{
				_selectIndexEncodeType = value;
				// A value outside 0–3 keeps the previous _coderType, but the extension still falls
				// through to .mp4.
				switch (_selectIndexEncodeType)
				{
					case 0:
						_coderType = TranscoderType.Efficeo4MP4;
						break;
					case 1:
						_coderType = TranscoderType.NPMp4Ver;
						SelectIndexResolution = 0;
						break;
					case 2:
						_coderType = TranscoderType.KylinFlv;
						break;
					case 3:
						_coderType = TranscoderType.SoftMp4;
						break;
					default:
						break;
				}
				if (_selectIndexEncodeType == 2)
				{
					_fileExtension = @".flv";
				}
				else if (_selectIndexEncodeType == 3)
				{
					_fileExtension = @".soft";
				}
				else
				{
					_fileExtension = @".mp4";
				}

				this.NotifyChange("SelectIndexEncodeType");
			}
		}

		public ICommand SetPathCmd
		{
			get { return _configOper.ParamConfigOper.SetPathCmd; }
		}

		public ICommand TaskStartCmd
		{
			get { return _taskStartCmd; }
		}

		private void ExTaskStartCmd()
		{
			// The concurrency limit is read from the config again on every start.
			this._transCoderMgr.ExecuteMax = this._configOper.ParamConfigOper.ThreadExecuteMax();
			string sysDisk = "";
			// The first three characters are taken as the drive root, e.g. "D:\Out" gives "D:\". A
			// shorter path leaves "", for which Directory.Exists returns false, so the warning is
			// shown.
			if (this.OutFileDir.Length>=3)
			{
				sysDisk = this.OutFileDir.Substring(0, 3);
			}
			if (!Directory.Exists(sysDisk))
			{
				CMessageBox.Show(true, false, string.Format(NpLanguage.GetText("ID_NP_Message_0026"), sysDisk), NpLanguage.GetText("ID_NPPlayer_5_View_MessageBoxCaptionInfo"), "",CMessageBoxButton.Ok, CMessageBoxImage.Warning);
				return;
			}
			// Unsupported entries are skipped here but are still cleared from the list at the end.
			for (int i = 0; i < AddFileTaskCollection.Count; i++)
			{
				if (AddFileTaskCollection[i].IsSupport)
				{
					// Output name is the source name, a second-resolution timestamp, the list
					// index and the extension, e.g. clip.avi at index 2 gives
					// "clip_<timestamp>2.mp4". The index keeps names distinct within the same
					// second. Unless the entry overrides them, quality type 1 with value 6 is
					// used.
					TransCoderParamType transCoderParam = new TransCoderParamType()
						{
							SrcUrl = AddFileTaskCollection[i].FilePath,
							DstUrl = System.IO.Path.Combine(this.OutFileDir, string.Format("{0}_{1}{2}{3}",System.IO.Path.GetFileNameWithoutExtension(AddFileTaskCollection[i].FilePath),
								DateTime.Now.ToString("yyyyMMddHHmmss"),i,this._fileExtension)),
							State = TransCoderState.Wait,
							CoderType = this._coderType,IsSupport = true,
							EncodeQualityType = 1,BitRateOrQuantificatio = 6
						};

					// Custom quality: CboSelectIndex 0 means bitrate, so BitRate 800 becomes
					// 800000, and a non-positive value falls back to 600000. Any other index uses
					// Quantify, limited to 1–50, with 6 used otherwise.
					if (AddFileTaskCollection[i].IsCheck)
					{
						int qtfValue = AddFileTaskCollection[i].Quantify;
						if (AddFileTaskCollection[i].CboSelectIndex == 0)
						{
							qtfValue = AddFileTaskCollection[i].BitRate * 1000;
							if (qtfValue <= 0)
							{
								qtfValue = 600 * 1000;
							}
						}
						else
						{
							if (qtfValue<=0 || qtfValue>50 )
							{
								qtfValue = 6;
							}
						}
						transCoderParam.EncodeQualityType = AddFileTaskCollection[i].CboSelectIndex;
						transCoderParam.BitRateOrQuantificatio = qtfValue;
					}

					try
					{
						// Index 0 or an out-of-range index leaves Width and Height unset. Index k
						// parses _setResolution[k-1], e.g. "1280*720" gives 1280 and 720.
						if (this._selectIndexResolution>0 &&(this._selectIndexResolution-1)<this._setResolution.Length)
						{
							string[] widthHeight = this._setResolution[_selectIndexResolution - 1].Split('*');
							if (widthHeight.Length > 1)
							{
								transCoderParam.Width = int.Parse(widthHeight[0]);
								transCoderParam.Height = int.Parse(widthHeight[1]);
							}
						}


					}
					catch (Exception error)
					{
						// A malformed entry, such as a non-numeric width, lands here: a config
						// value is written back, the message is logged, and the task is still
						// queued below.
						GlobalConfig.NomalConfig[GlobalConfig.NPXmlName, false] = ResolutionStr;
						SoftLogger.Logger.Info(error.Message);
					}
					transCoderParam.Angle = this.GetAngle();

					this._transCoderMgr.AddTaskCoder(transCoderParam);
				}
			}
			// Raised without a sender or arguments, even when no task was queued.
			if (TaskCompletedEvent != null)
			{
				TaskCompletedEvent(null, null);
			}
			_configOper.ParamConfigOper.Save();
			AddFileTaskCollection.Clear();

			if (Wizard.IsWizard)
			{
				Wizard.RunStart_Completed();
				Wizard.RunOpenClick();
			}
		}
		/// <summary>
		/// 取得旋转角度
		/// </summary>
		/// <returns></returns>
		private int GetAngle()
		{
			// Index 1 maps to 180, 2 to 90 and 3 to 270; 0 or any other value gives 0.
			int angle = 0;
			switch (this._selectAngleIndex)
			{
				case 1:
					angle = 180;
					break;
				case 2:
					angle = 90;
					break;
				case 3:
					angle = 270;
					break;
				default:
					break;
			}
			return angle;
		}

		public ICommand BrowserCmd
		{
			get { return _browserCmd; }
		}

		private void ExBrowserCmd()
		{
			// A missing output directory makes the command do nothing, with no message.
			if (!Directory.Exists(OutFileDir))
			{
				return;
			}
			ProcessStartInfo si = new ProcessStartInfo("explorer.exe");
			// The "/select," argument has Explorer open the parent folder with the output
			// directory highlighted.
			si.Arguments = "/select," + OutFileDir;
			si.WindowStyle = ProcessWindowStyle.Normal;
			Process.Start(si);
		}

		public ICommand AddConvertVideoCmd
		{
			get { return _addConvertVideoCmd; }
		}

		/// <summary>
		/// 打开文件
		/// </summary>
		private void ExAddFileCmd()
		{
			OpenFileDialog openfiledialog = new OpenFileDialog();
			openfiledialog.Multiselect = true;
			openfiledialog.Filter = @"All Supported Files|*.dav;*.264;*.h264;*.avf;*.avi;*.mp4;*.soft;*.flv;*.wmv;*.mkv;*.3gp;*.ts;*.ps;*.mov;*.mpg;*.m2ts;*.MTS;*.xv;*.jpg;*.jpeg;*.bmp;*.gif;*.png|Avi / PS / TS / Mp4 / Mkv /MPg / MTS / MOV / AVCHD / M2TS Files|*.AVI;*.MP4;*.mkv;*.m2ts;*.mts;*.ts;*.ps;*.MTS;*.avc;*.268;*.h264;*.264;*.dav;*.xv;*.wmv;*.ceva;*.soft;*.3gp;*.flv;*.m1v;*.m2v;*.m4v;*.mov;*.mpg;*.mpeg;*.mpeg1;*.mpeg2;*.vob|Image Files|*.jpg;*.jpeg;*.bmp;*.gif;*.png|All Files(*.*)|*.*";
			// The dialog starts in the last remembered folder, or on the desktop when none is
			// stored. A stored folder that no longer exists becomes "", which leaves the dialog's
			// own default.
			string strPath = CustomConfig.CustomModle[PlayerDefaultValue.CacheFolder, true];
			if(string.IsNullOrEmpty(strPath))
			{
				strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
			}
			if (!Directory.Exists(strPath))
			{
				strPath = "";
			}
			openfiledialog.InitialDirectory = strPath;
			// Files are added in the FileOk handler, so the return value of ShowDialog is not
			// needed.
			openfiledialog.FileOk += Openfiledialog_FileOk;
			openfiledialog.ShowDialog();
		}

		private void Openfiledialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			OpenFileDialog fileDialog = sender as OpenFileDialog;
			if(fileDialog!=null)
			{
				string[] fileNames = fileDialog.FileNames;
				// Only the folder of the first selected file is remembered, which is enough
				// because every selection comes from a single folder.
				CustomConfig.CustomModle[PlayerDefaultValue.CacheFolder, false] = Path.GetDirectoryName(fileNames[0]);
				AddTaskFileCount(fileNames);
			}
		}

		private bool CheckTrancoderFileLength(string sourceFile)
		{

			var root = Path.GetPathRoot(OutFileDir);
			if (null != root)
			{
				var drive = new DriveInfo(root);
				var sfile = new FileInfo(sourceFile);
				var flen = sfile.Length;
				if (flen > drive.TotalFreeSpace)
				{
					CMessageBox.Show(NpLanguage.GetText("ID_NP_Message_0027"));
					return false;
				}
				else if (flen > 0x100000000L && drive.DriveFormat == "FAT32")
				{
					CMessageBox.Show(NpLanguage.GetText("ID_NP_Message_0047"), NpLanguage.GetText("ID_NPPlayer_5_View_MessageBoxCaptionInfo"), CMessageBoxButton.Ok, CMessageBoxImage.Warning);
					return false;
				}
			} 
			return true;
		}

		/// <summary>
		/// 添加文件到列表
		/// </summary>
		/// <param name="files"></param>
		public void AddTaskFileCount(string[] files)
		{
			foreach (string filePath in files)
			{
				try
				{
					// The default BitRate of 600 matches the 600000 fallback used when tasks
					// start.
					AddFileTask fileTask = new AddFileTask()
						{
							FilePath = filePath,
							BitRate = 600
						};
					// Unknown types and pictures keep IsSupport false but are still listed; they
					// are only skipped when tasks start.
					if (FileDecodeSDK.FDC_GetVideoType(filePath) != VideoTypeSDK.VT_UNKNOWN && !PicUtil.IsPicture(filePath))
					{
						fileTask.IsSupport = true;
					}
					AddFileTaskCollection.Add(fileTask);
				}
				catch (Exception)
				{
					SoftLogger.Logger.Info("FileDecodeSDK.FDC_GetVideoType函数 取文件类型错误！");
					
				}
			}
			// Raised once after the whole batch, even if no file was added.
			if (FileTaskAddEvent != null)
			{
				FileTaskAddEvent(null, null);
			}
		}

		public string FreeSpace
		{
			get { return this.ConfigOper.ParamConfigOper.FreeSpace; }
			set
			{
				this.ConfigOper.ParamConfigOper.FreeSpace = value;
				this.NotifyChange("FreeSpace");
			}
		}
		#endregion
	}
}
