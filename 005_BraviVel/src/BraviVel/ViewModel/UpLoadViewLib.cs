/*
 * Holds the view-model state for uploading one clue file and performs the upload over HTTP.
 * UpLoadCules carries the chosen file, its type and the progress and result text that the view
 * binds to. UploadRequest streams the file to a URL built from UploadConfig and the configured
 * paths, and updates that object as chunks are written. When the server's JSON reports success,
 * the local path is added to the caller's UploadCaseClues and CreateClueStruct appends an entry to
 * one of the per-category lists. The Add... methods and GetVideoList later read those accumulated
 * lists, ClearClueStruct empties them between batches, and StopUplaod signals the event that the
 * write loop polls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows;
using Newtonsoft.Json;
using Soft.Logging;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// 上传案件线索
    /// </summary>
    public class UploadCaseClues
    {
        private string _caseId;
        private string _caseName;
        /// <summary>
        /// Starts as an empty list in the constructor; UploadRequest appends the local path of each
        /// file whose upload succeeded.
        /// </summary>
        public List<string> _uploadFiles;

        public string CaseName
        {
            get { return _caseName; }
            set { _caseName = value; }
        }

        public List<string> UploadFiles
        {
            get { return _uploadFiles; }
            set { _uploadFiles = value; }
        }

        public string CaseId
        {
            get { return _caseId; }
            set { _caseId = value; }
        }

        public UploadCaseClues()
        {
            _uploadFiles = new List<string>();
        }
    }

    /// <summary>
    /// 上传
    /// </summary>
    public class UpLoadCules : ViewModelBase
    {
        private string _fileName;
        private List<string> _cboItems;
        private int _fileTypeId;
        private string _filePath;
        private int _culesIndex;
        private string _fileType;
        private string _uploadResult;
        private int _uploadProgress;
        private bool _isSuccess;
        private Visibility _visBar;
        private Visibility _imgPreVis;
        private Visibility _videoPreVis;

        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                NotifyChange("FileName");
            }
        }

        /// <summary>
        /// Setting a non-empty path also sets FileName from the path's last segment, which raises
        /// the FileName change. If GetFileName throws, the exception is swallowed and FileName
        /// keeps its old value. FilePath itself raises no change notification.
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                if (!string.IsNullOrEmpty(_filePath))
                {
                    try
                    {
                        FileName = System.IO.Path.GetFileName(_filePath);
                    }
                    catch (Exception ex)
                    {
                    }
                }

            }
        }

        public List<string> CboItems
        {
            get { return _cboItems; }
            set
            {
                _cboItems = value;
                NotifyChange("CboItems");
            }
        }

        public int CulesIndex
        {
            get { return _culesIndex; }
            set
            {
                _culesIndex = value;
                NotifyChange("CulesIndex");
            }
        }

        /// <summary>
        /// 0 switches to picture mode: FileType 图片, image preview shown, and three choices whose
        /// positions 0, 1 and 2 are the CulesIndex values CreateClueStruct files under the person,
        /// vehicle and thing lists. 1 switches to video mode with a single choice. Any other value
        /// only stores the number and leaves the previous type and visibility in place. No change
        /// is raised for FileTypeId itself.
        /// </summary>
        public int FileTypeId
        {
            get { return _fileTypeId; }
            set
            {
                _fileTypeId = value;
                if (_fileTypeId == 0)
                {
                    FileType = "图片";
                    ImgPreVis = Visibility.Visible;
                    VideoPreVis = Visibility.Collapsed;
                    CboItems = new List<string> {"嫌疑人", "交通工具", "犯罪工具"};
                }
                else if (_fileTypeId == 1)
                {
                    FileType = "视频";
                    ImgPreVis = Visibility.Collapsed;
                    VideoPreVis = Visibility.Visible;
                    CboItems = new List<string> { "视频" };
                }
            }
        }

        /// <summary>
        /// The public UploadRequest picks picture or video by whether this text contains 图片, not by
        /// FileTypeId, so the FileTypeId setter is what keeps the two in step.
        /// </summary>
        public string FileType
        {
            get { return _fileType; }
            set
            {
                _fileType = value;
                NotifyChange("FileType");
            }
        }

        /// <summary>
        /// Percent from 0 to 100, computed in the upload write loop.
        /// </summary>
        public int UploadProgress
        {
            get { return _uploadProgress; }
            set
            {
                _uploadProgress = value;
                NotifyChange("UploadProgress");
            }
        }

        public string UploadResult
        {
            get { return _uploadResult; }
            set
            {
                _uploadResult = value;
                NotifyChange("UploadResult");
            }
        }

        public bool IsSuccess
        {
            get { return _isSuccess; }
            set
            {
                _isSuccess = value;
                NotifyChange("IsSuccess");
            }
        }

        /// <summary>
        /// Visible while chunks are being written, and collapsed once a response or an error
        /// arrives.
        /// </summary>
        public Visibility VisBar
        {
            get { return _visBar; }
            set
            {
                _visBar = value;
                NotifyChange("VisBar");
            }
        }

        public Visibility ImgPreVis
        {
            get { return _imgPreVis; }
            set
            {
                _imgPreVis = value;
                NotifyChange("ImgPreVis");
            }
        }

        public Visibility VideoPreVis
        {
            get { return _videoPreVis; }
            set
            {
                _videoPreVis = value;
                NotifyChange("VideoPreVis");
            }
        }

        /// <summary>
        /// Fields are set directly, so no change notifications fire. CboItems and FileType stay
        /// unset until FileTypeId is assigned through its setter, even though these defaults
        /// already describe picture mode.
        /// </summary>
        public UpLoadCules()
        {
            _cboItems = new List<string>();
            _fileTypeId = 0;
            _culesIndex = 0;
            _uploadResult = "未上传";
            _visBar = Visibility.Collapsed;
            _imgPreVis = Visibility.Visible;
            _videoPreVis = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// 案件信息
    /// </summary>
    public class DisplayClue
    {
        /// <summary>
        /// 案件ID
        /// </summary>
        public String CaseId { get; set; }

        /// <summary>
        /// 拼音
        /// </summary>
        public String PingYing { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public String CreateTime { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public Boolean IsSelected { get; set; }

        public string CaseName { get; set; }

        /// <summary>
        /// 克隆
        /// </summary>
        public DisplayClue Clone()
        {
            // Copies the four text fields; IsSelected is not carried over and is false in the
            // copy.
            DisplayClue displayClue = new DisplayClue()
                                          {
                                              CaseId = CaseId,
                                              PingYing = PingYing,
                                              CreateTime = CreateTime,
                                              CaseName = CaseName
                                          };
            return displayClue;
        }
    }

    /// <summary>
    /// Keeps the picture and video IDs returned by the server across several uploads in
    /// per-category lists, which the Add... methods turn into result objects. Only one UpLoadCules
    /// is tracked at a time in _upClue, and each public UploadRequest call replaces it.
    /// </summary>
    public class UpLoadViewLib : ViewModelBase
    {
        private readonly string _uploadPicUrl;
        private readonly string _uploadVideoUrl;
        /// <summary>
        /// Manual-reset, so once set it stays signalled until the next upload resets it at its
        /// start.
        /// </summary>
        private readonly ManualResetEvent _stopEvent;
        /// <summary>
        /// Set by StopUplaod and exposed through IsStop; the write loop itself checks only
        /// _stopEvent.
        /// </summary>
        private bool _isStop;
        private UpLoadCules _upClue;
        //单线程（个人、车、物、场景）图片ID集合
        private List<PicutreList> _persionPictuerList;
        //单线程（个人、车、物、场景）图片ID集合
        private List<PicutreList2> _vehiclePictuerList;
        //单线程（个人、车、物、场景）图片ID集合
        private List<PicutreList3> _thingPictuerList;
        //单线程（个人、车、物、场景）图片ID集合
        private List<PicutreList4> _scenePictuerList;
        //单线程（视频）视频ID集合
        private List<VideoList> _videoList;

        public UpLoadViewLib()
        {
            _stopEvent = new ManualResetEvent(false);
            _isStop = false;
            _persionPictuerList = new List<PicutreList>();
            _vehiclePictuerList = new List<PicutreList2>();
            _thingPictuerList = new List<PicutreList3>();
            _scenePictuerList = new List<PicutreList4>();
            _videoList = new List<VideoList>();
            // Relative paths read from configuration. The picture path is used for type 0 and the
            // video path for type 1, each placed after the host and port taken from UploadConfig.
            _uploadPicUrl = GlobalConfig.NomalConfig["file", "NPClueCheck.SelfDefinition.ConfigFilePath", false];
            _uploadVideoUrl = GlobalConfig.NomalConfig["video", "NPClueCheck.SelfDefinition.ConfigFilePath", false];
        }

        /// <summary>
        /// 停止上传
        /// </summary>
        public void StopUplaod()
        {
            _isStop = true;
            // Setting the event makes the next zero-timeout WaitOne in the write loop return true,
            // so the loop breaks before writing its next chunk.
            _stopEvent.Set();
        }

        /// <summary>
        /// 上传
        /// </summary>
        public void UploadRequest(UpLoadCules clue, UploadCaseClues uc)
        {
            // A null clue does nothing. Any FileType that does not contain 图片 is sent as video,
            // type 1.
            if (clue != null)
            {
                _upClue = clue;
                _upClue.UploadResult = "正在上传";
                UploadRequest(clue.FilePath, clue.FileType.Contains("图片") ? 0 : 1, uc);
            }
        }

        /// <summary>
        /// 上传
        /// </summary>
        private void UploadRequest(string filePath, int type, UploadCaseClues uc)
        {
            try
            {
                // Clears a stop left over from an earlier transfer so that it does not end this
                // one at once.
                _stopEvent.Reset();

                // The name sent in the FileName header is a fresh GUID plus the local extension,
                // so photo.jpg goes out as a new GUID followed by .jpg.
                string fileName = System.Guid.NewGuid() + Path.GetExtension(filePath);
                string fileRequestHead = "http://" + UploadConfig.UploadIp + ":" + UploadConfig.UploadPort + "/";
                // Pictures get a random indexcode and SaveFullPath=Y. Video replaces the whole
                // query with SaveFullPath=N.
                string url = fileRequestHead + _uploadPicUrl + "?indexcode=" + System.Guid.NewGuid() + "&SaveFullPath=Y";
                if (type == 1)
                {
                    url = fileRequestHead + _uploadVideoUrl + "?SaveFullPath=N";
                }
                // With a user ID configured, the save flag is swapped for AddWaterMark=Y and
                // OperName is appended. For example, a user U gives
                // ?indexcode=G&AddWaterMark=Y&OperName=U for a picture and
                // ?AddWaterMark=Y&OperName=U for a video.
                if (!string.IsNullOrEmpty(UploadConfig.UserId))
                {
                    if (type==0)
                    url = url.Replace("SaveFullPath=Y", "AddWaterMark=Y") + "&OperName=" + UploadConfig.UserId;
                    else if (type==1)
                        url = url.Replace("SaveFullPath=N", "AddWaterMark=Y") + "&OperName=" + UploadConfig.UserId;
                }
                // Opened before the request is built because its length becomes ContentLength
                // below.
                FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);

                HttpWebRequest httpWebRequest = (HttpWebRequest) WebRequest.Create(new Uri(url));
                httpWebRequest.ContentType = "multipart/form-data; boundary=*****";
                httpWebRequest.Method = "POST";
                httpWebRequest.Headers.Add("PlatformId", UploadConfig.UploadPlatformId);
                httpWebRequest.Headers.Add("User", "");
                httpWebRequest.Headers.Add("FileName", fileName);
                httpWebRequest.Headers.Add("CaseId", "");
                httpWebRequest.Headers.Add("CountryId", "COUNTRY_ID");
                // With write buffering off and ContentLength set, bytes go to the network as they
                // are written. This lets the progress below follow the real transfer, and the
                // request must then carry exactly fs.Length bytes.
                httpWebRequest.AllowWriteStreamBuffering = false;
                // Five minutes, in milliseconds.
                httpWebRequest.Timeout = 300000;
                httpWebRequest.ContentLength = fs.Length;
                try
                {
                    Stream stream = httpWebRequest.GetRequestStream();
                    int bufferSize = 4096;
                    long uploadLenth = 0;
                    byte[] bytes = new byte[bufferSize];
                    // Reads up to 4096 bytes at a time until Read returns 0 at end of file.
                    int readLength = br.Read(bytes, 0, bufferSize);
                    while (readLength > 0)
                    {
                        // A zero timeout only polls the stop event and never blocks.
                        if (_stopEvent.WaitOne(0, false))
                        {
                            break;
                        }
                        stream.Write(bytes, 0, readLength);
                        // Progress is reported only while an UpLoadCules is tracked, so
                        // uploadLenth is counted only in that case.
                        if (_upClue != null)
                        {
                            uploadLenth = uploadLenth + readLength;
                            // Example: after 8192 of 20000 bytes, 0.4096 times 100 truncates to
                            // 40, giving UploadProgress 40 and UploadResult 40%. Because of the
                            // truncation, the value reaches 100 only after the last chunk.
                            int upProgress = (int) (((float) uploadLenth/(float) fs.Length)*100);
                            _upClue.UploadProgress = upProgress;
                            _upClue.UploadResult = upProgress + "%";
                            _upClue.VisBar = Visibility.Visible;
                        }
                        readLength = br.Read(bytes, 0, bufferSize);
                    }
                    stream.Close();
                    using (var webResponse = httpWebRequest.GetResponse())
                    {
                        Stream streamResponse = webResponse.GetResponseStream();
                        var myreader = new StreamReader(streamResponse);
                        string responseString = myreader.ReadToEnd();
                        string result = "";
                        bool isSuccess = false;

                        // Success is a plain substring test on the raw JSON, so it depends on the
                        // server writing IsSucceed with no space after the colon.
                        if (responseString.Contains("\"IsSucceed\":true"))
                        {
                            result = "成功";
                            isSuccess = true;
                            // Only a successful upload records the local path in the caller's
                            // UploadCaseClues.
                            uc.UploadFiles.Add(filePath);
                        }
                        else
                        {
                            result = "失败";
                        }
                        if (_upClue != null)
                        {
                            _upClue.IsSuccess = isSuccess;
                            _upClue.VisBar = Visibility.Collapsed;
                            _upClue.UploadResult = result;
                        }
                        // Also called after a failure; CreateClueStruct returns early when the
                        // parsed IsSucceed is false.
                        CreateClueStruct(_upClue, responseString);

                        if (streamResponse != null)
                            streamResponse.Close();
                        myreader.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Any error while sending or reading the response marks the clue as failed,
                    // hides the bar, and logs the message at Info level.
                    if (_upClue != null)
                    {
                        _upClue.IsSuccess = false;
                        _upClue.VisBar = Visibility.Collapsed;
                        _upClue.UploadResult = "失败";
                    }
                    SoftLogger.Logger.Info(ex.Message);
                }
                finally
                {
                    fs.Close();
                    br.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors raised before the send, such as opening the file or building the URL, are
                // only logged, and the clue's state is not updated.
                SoftLogger.Logger.Info(ex.Message);
            }
        }

        /// <summary>
        /// 清空线索结构
        /// </summary>
        public void ClearClueStruct()
        {
            // Empties the person, vehicle, thing and video lists so the next batch starts fresh.
            // Call it after the Add... methods have built their results, since those results wrap
            // arrays copied from these lists.
            _persionPictuerList.Clear();
            _vehiclePictuerList.Clear();
            _thingPictuerList.Clear();
            _videoList.Clear();
        }

        /// <summary>
        /// 创建结构
        /// </summary>
        private void CreateClueStruct(UpLoadCules clue, string json)
        {
            // Without a tracked clue there is no type or category to file the result under, so
            // nothing is stored.
            if (clue == null) return;
            // The response is parsed as a picture result even for video, because its Data supplies
            // SavePath and FileSize in both branches.
            UploadPictureResult.UploadPictureResult r = JsonConvert.DeserializeObject<UploadPictureResult.UploadPictureResult>(json);
            if (!r.IsSucceed)
            {
                return;
            }
            UploadPictureResult.Data pictureResult = r.Data;
            if (clue.FileTypeId == 0)
            {
                // CulesIndex follows the picture CboItems order: 0 goes to the person list, 1 to
                // vehicle and 2 to thing. Any other index stores nothing.
                switch (clue.CulesIndex)
                {
                    case 0:
                        {
                            // Only this entry type carries FileSize and an empty ImageSource.
                            PicutreList list = new PicutreList
                                {
                                    ImageID = pictureResult.PictureId,
                                    ImageSource = "",
                                    StoragePath = pictureResult.SavePath,
                                    FileSize = pictureResult.FileSize
                                };
                            _persionPictuerList.Add(list);
                        }
                        break;
                    case 1:
                        {
                            PicutreList2 list = new PicutreList2
                                {
                                    ImageID = pictureResult.PictureId,
                                    StoragePath = pictureResult.SavePath
                                };
                            _vehiclePictuerList.Add(list);
                        }
                        break;
                    case 2:
                        {
                            PicutreList3 list = new PicutreList3
                                {
                                    ImageID = pictureResult.PictureId,
                                    StoragePath = pictureResult.SavePath
                                };
                            _thingPictuerList.Add(list);
                        }
                        break;
                }
            }
            else if (clue.FileTypeId == 1)
            {
                // Parsed a second time, as a video result, to take VideoId from its Data.
                UploadVideoResult.UploadVideoResult r1 = JsonConvert.DeserializeObject<UploadVideoResult.UploadVideoResult>(json);
                UploadVideoResult.Data videoResult = r1.Data;
                // The title comes from the saved file name without its extension. Names of 50
                // characters or more are cut to their first 49, so a 60-character name keeps 49.
                string title = Path.GetFileNameWithoutExtension(pictureResult.SavePath);

                if (title != null)
                {
                    if (title.Length >= 50)
                    {
                        title = title.Substring(0, 49);
                    }
                }

                VideoList list = new VideoList
                    {
                        Title = title,
                        VideoID = videoResult.VideoId,
                        StoragePa = pictureResult.SavePath,
                        FileSize = pictureResult.FileSize
                    };
                _videoList.Add(list);
            }
        }

        /// <summary>
        /// 获取视频
        /// </summary>
        public List<VideoList> GetVideoList(string user)
        {
            // A non-empty user overwrites every stored title in place, so the change stays in
            // _videoList. The returned list is the field itself, not a copy.
            if (!string.IsNullOrEmpty(user))
            {
                foreach (VideoList videl in _videoList)
                {
                    videl.Title = user;
                }
            }
            return _videoList;
        }

        /// <summary>
        /// 停止
        /// </summary>
        public bool IsStop
        {
            get { return _isStop; }
            set { _isStop = value; }
        }

        /// <summary>
        /// 人
        /// </summary>
        public List<PersonList> AddUploadPersion(string userName)
        {
            // Defaults the name to 未知 when none is given.
            if (string.IsNullOrEmpty(userName))
            {
                userName = "未知";
            }
            List<PersonList> persionLists = new List<PersonList>();
            // All person pictures gathered so far go into one PersonList with a fresh GUID. With
            // none gathered the result is an empty list, not null, and each call makes a new ID
            // even for the same pictures.
            if (_persionPictuerList.Count > 0)
            {
                PersonList list = new PersonList
                    {
                        PersonID = System.Guid.NewGuid().ToString(),
                        Name = userName,
                        PicutreList = _persionPictuerList.ToArray()
                    };
                persionLists.Add(list);
            }
            return persionLists;
        }

        /// <summary>
        /// 车
        /// </summary>
        public List<MotorVehicleList> AddMotorVehicleList()
        {
            // Same pattern as AddUploadPersion: one MotorVehicleList with a new GUID wrapping a
            // copy of every stored vehicle picture, or an empty list.
            List<MotorVehicleList> motorVehicleLists = new List<MotorVehicleList>();
            if (_vehiclePictuerList.Count > 0)
            {
                MotorVehicleList list = new MotorVehicleList
                    {
                        MotorVehicleID = System.Guid.NewGuid().ToString(),
                        PicutreList = _vehiclePictuerList.ToArray()
                    };
                motorVehicleLists.Add(list);
            }
            return motorVehicleLists;
        }

        /// <summary>
        /// 物
        /// </summary>
        public List<ThingList> AddThingList()
        {
            // One ThingList with a new GUID wrapping a copy of the stored thing pictures, or an
            // empty list when there are none.
            List<ThingList> thingLists = new List<ThingList>();
            if (_thingPictuerList.Count > 0)
            {
                ThingList list = new ThingList
                    {
                        ThingID = System.Guid.NewGuid().ToString(),
                        PicutreList = _thingPictuerList.ToArray()
                    };
                thingLists.Add(list);
            }
            return thingLists;
        }

        /// <summary>
        /// 场景
        /// </summary>
        public List<SceneList> AddSceneList()
        {
            // One SceneList with a new GUID wrapping a copy of the stored scene pictures, or an
            // empty list when there are none.
            List<SceneList> scenneLists = new List<SceneList>();
            if (_scenePictuerList.Count > 0)
            {
                SceneList list = new SceneList
                    {
                        SceneID = System.Guid.NewGuid().ToString(),
                        PicutreList = _scenePictuerList.ToArray()
                    };
                scenneLists.Add(list);
            }
            return scenneLists;
        }
    }
}
