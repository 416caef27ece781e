/*
 * Runs video decoding in a child process and exposes it through IVideoDecoder by forwarding each
 * call over anonymous pipes. Construction starts the child with three pipe handles (requests down,
 * JSON replies and events up, binary-serialized frames up) plus the parent's process id, completes
 * a handshake, then starts three background threads. Each call is sent as one JSON line carrying a
 * fresh Guid, registered in _waitList and sent under _sendLock; the caller then blocks until the
 * callback thread matches a reply by that Id or 30 seconds pass. Events and frames from the child
 * go to the delegates stored by SetCallback. Several getters cache their results in fields that
 * Open, Close and Start reset to -1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Newtonsoft.Json;
using Soft.Configuration;
using Soft.Logging;
using Soft.SDK;

namespace Soft.VideoBase
{
    public class VideoDecoderUseProcess : IVideoDecoder, IDisposable
    {
        /// <summary>
        /// Chooses the implementation from a configuration flag: the child-process proxy when it is
        /// set, the in-process VideoDecoder otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IVideoDecoder GetVideoDecoder()
        {
            IVideoDecoder decoder = null;

            if (SoftConfiguration.GetProcessDecoder())
                decoder = new VideoDecoderUseProcess();
            else
                decoder = new VideoDecoder();

            return decoder;
        }

        #region 外部会用到的类型        
        /// <summary>
        /// Values the child sends in event callbacks; Ping is ignored on receipt and also fills the
        /// EventName slot of method replies.
        /// </summary>
        public enum EventName
        {
            Ping,

            /// <summary>
            /// 解码完成（EndOfFile）
            /// </summary>
            DecoderDecodeCompleted,

            /// <summary>
            /// 抓拍完成
            /// </summary>
            DecoderSnaped
        }
        #endregion 外部会用到的类型       

        #region 类内部定义的类
        /// <summary>
        /// Each value names one request the child must understand. Newtonsoft writes enums as
        /// integers unless told otherwise, so inserting or reordering members here changes the
        /// numbers on the wire, and both processes must agree on them.
        /// </summary>
        public enum MethodName
        {
            Ping,

            Get_AudioChannel,
            Set_AudioChannel,

            Get_AudioSamplesPerSec,
            Set_AudioSamplesPerSec,

            Get_AudioSampleBitPer,
            Set_AudioSampleBitPer,
            
            Get_Features,
            Get_Network,

            SetRealStream,
            GetPvgPlayCamera,

            Open,
            OpenEx,
            GetFrameCount,
            GetFrameRate,
            GetFileTime,
            GetVideoType,
            Start,
            Pause,
            SetPosition,
            GetPosition,
            Stop,
            Close,

            Exit,
            IsNVS_JVSV2
        }
        public enum CallbackType
        {
            Method,
            Event
        }

        /// <summary>
        /// One request line sent down to the child; its Id is how the reply is matched back to the
        /// waiting caller.
        /// </summary>
        public class CallMethodParameter
        {
            public Guid Id { get; set; }
            /// <summary>
            /// Typed as object, so after a JSON round trip integers come back as long and other
            /// values as whatever JSON produces, not as the original CLR types.
            /// </summary>
            public List<object> Parameters { get; set; }
            public MethodName MethodName { get; set; }

            public string JsonSerialize()
            {
                return JsonConvert.SerializeObject(this);
            }

            public static CallMethodParameter JsonDeserialize(string JsonString)
            {
                return JsonConvert.DeserializeObject<CallMethodParameter>(JsonString);
            }
        }

        /// <summary>
        /// One line read from the up pipe, either the reply to a request (CallType Method, matched
        /// by Id) or an unsolicited event from the child.
        /// </summary>
        public class CallbackParameter
        {
            public Guid Id { get; set; }
            public bool Success { get; set; }
            public CallbackType CallType { get; set; }
            public MethodName MethodName { get; set; }
            public EventName EventName { get; set; }
            /// <summary>
            /// Holds the child's return value; after deserialization numbers arrive as long or
            /// double, which is why SendCallEx and SendCall convert them.
            /// </summary>
            public object Result { get; set; }
            /// <summary>
            /// Extra values the child returns beside Result, such as updated ref arguments;
            /// SendCallEx appends them after the result, so they start at index 1.
            /// </summary>
            public List<object> RefValue { get; set; }
            public string ResultJsonString { get; set; }
            public string ErrorMessage { get; set; }

            public static CallbackParameter CreateSuccessMethodCallback(Guid Id, MethodName MethodName, object result)
            {
                // Passes an empty RefValue list so a success reply always carries a list for
                // SendCallEx to append.
                return CreateSuccessMethodCallback(Id, MethodName, result, new List<object>());
            }

            public static CallbackParameter CreateSuccessMethodCallback(Guid Id,
                MethodName MethodName, object result, List<object> refValue)
            {
                return new CallbackParameter()
                {
                    Id = Id,
                    CallType = CallbackType.Method,
                    MethodName = MethodName,
                    EventName = EventName.Ping,
                    Result = result,
                    ErrorMessage = "",
                    Success = true,
                    RefValue = refValue
                };
            }

            public static CallbackParameter CreateSuccessEventCallback(Guid Id, EventName EventName, object result)
            {
                return new CallbackParameter()
                {
                    Id = Id,
                    CallType = CallbackType.Event,
                    MethodName = MethodName.Ping,//事件不需要知道这个，所以填充为Ping
                    EventName = EventName,
                    Result = result,
                    Success = true,
                    ErrorMessage = ""
                };
            }

            /// <summary>
            /// Success is false, which makes the waiting SendCallEx throw an Exception carrying
            /// ErrorMessage; the message is also copied into Result.
            /// </summary>
            public static CallbackParameter CreateErrorMethodCallback(Guid Id, MethodName MethodName, string errorMessage)
            {
                return new CallbackParameter()
                {
                    Id = Id,
                    CallType = CallbackType.Method,
                    MethodName = MethodName,
                    EventName = EventName.Ping,
                    Result = errorMessage,
                    ErrorMessage = errorMessage,
                    Success = false
                };
            }

            public string JsonSerialize()
            {
                // Result is serialized on its own into ResultJsonString first, so the line written
                // out carries it both as an object and as a nested JSON string.
                ResultJsonString = JsonConvert.SerializeObject(Result);
                return JsonConvert.SerializeObject(this);
            }

            public static CallbackParameter JsonDeserialize(string JsonString)
            {
                return JsonConvert.DeserializeObject<CallbackParameter>(JsonString);
            }
        }

        /// <summary>
        /// Target type for the Get_Network reply, which is expected to be a JSON string; it
        /// declares no members of its own.
        /// </summary>
        public class NullNetwork : IMediaNetwork
        {

        }
        #endregion 类内部定义的类

        #region 类内部定义的变量
        /// <summary>
        /// Requests go out here as text lines; the child receives the client end's handle as its
        /// first argument.
        /// </summary>
        AnonymousPipeServerStream _downPipe = null;
        StreamWriter _downPipeSw = null;

        /// <summary>
        /// Carries replies and events back as text lines; TestPipe reads it during the handshake,
        /// and afterwards only the callback thread does.
        /// </summary>
        AnonymousPipeServerStream _upPipe = null;
        StreamReader _upPipeSr = null;

        /// <summary>
        /// Carries decoded frames as a BinaryFormatter stream, read by the frame thread.
        /// </summary>
        AnonymousPipeServerStream _imgPipe = null; 
        
        Process _process = null;

        string _CurrentFile = "";
        Thread _pingThread;
        Thread _callbackThread;
        Thread _frameCallbackThread;

        /// <summary>
        /// Calls awaiting a reply, keyed by request Id. Callers, the callback thread and Dispose
        /// all touch it, always under a lock on the dictionary itself.
        /// </summary>
        Dictionary<Guid, PendingCall> _waitList = new Dictionary<Guid, PendingCall>();
        /// <summary>
        /// Pairs a request with its eventual reply and the event a caller blocks on until the
        /// callback thread stores that reply.
        /// </summary>
        private class PendingCall
        {
            public Guid GetId()
            {
                return GetRequest().Id;
            }

            public PendingCall(CallMethodParameter request)
            {
                SetRequest(request);
                // Starts unsignalled, so WaitOne blocks until a reply arrives or Dispose signals
                // it.
                _waitHandle = new AutoResetEvent(false);
            }

            EventWaitHandle _waitHandle;
            public EventWaitHandle GetWaitHandle()
            {
                return _waitHandle;
            }

            CallMethodParameter _request;
            public CallMethodParameter GetRequest()
            {
                return _request;
            }

            private void SetRequest(CallMethodParameter request)
            {
                _request = request;
            }

            CallbackParameter _response;
            public CallbackParameter GetResponse()
            {
                return _response;
            }

            public void SetResponse(CallbackParameter response)
            {
                _response = response;
            }
        }
        /// <summary>
        /// Used only by the frame thread to read one FrameData object at a time from the image
        /// pipe.
        /// </summary>
        IFormatter _formatter = new BinaryFormatter();

        /// <summary>
        /// These caches use a negative value (-1) to mean not yet fetched from the child.
        /// </summary>
        float _frameRate = -1f;
        int _TotalFrame = -1;
        int _FileTime = -1;
        int _trPosition = -1;
        /// <summary>
        /// Null means the pause state is unknown; Pause and SetPosition consult it and Start clears
        /// it.
        /// </summary>
        bool? _isPause = new bool?();
        /// <summary>
        /// Serializes writes so that concurrent callers never interleave lines on the down pipe.
        /// </summary>
        object _sendLock = new object();

        SnapedCallback _snapedHandle;
        FrameDataDecodedCallback _frameDataDecodedHandle;
        DecodeCompletedCallback _decodeCompletedHandle;

        int _audioChannel = 0;
        int _audioSampleBitPer = 0;
        int _audioSamplesPerSec = 0;
        /// <summary>
        /// Last real-stream flag sent to the child; null until the first SetRealStream call.
        /// </summary>
        bool? _isrRealStream = new bool?();

        /// <summary>
        /// Set first thing in Dispose; every thread loop checks it, and SendCallEx stops waiting
        /// for replies once it is set.
        /// </summary>
        bool _IsDisposed = false;
        #endregion 类内部定义的变量

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VideoDecoderUseProcess()
        {
            _CurrentFile = "";
            _waitList = new Dictionary<Guid, PendingCall>();
            // CreatePipe starts the child and blocks in the handshake, so the constructor returns
            // only after the child has answered.
            CreatePipe();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ~VideoDecoderUseProcess()
        {
            // The finalizer path only sets the disposed flag, which ends the thread loops; pipes
            // and the child process are left alone.
            Dispose(false);
        }

        #region 准备
        [MethodImpl(MethodImplOptions.NoInlining)]
        void CreatePipe()
        {
            // Directions are from the parent's side. The handles are inheritable so the child can
            // use the ones passed on its command line.
            _downPipe = new AnonymousPipeServerStream(PipeDirection.Out, HandleInheritability.Inheritable);
            _upPipe = new AnonymousPipeServerStream(PipeDirection.In, HandleInheritability.Inheritable);
            _imgPipe = new AnonymousPipeServerStream(PipeDirection.In, HandleInheritability.Inheritable);

            // Byte mode: message boundaries come from newlines for the text pipes and from the
            // formatter for the frame pipe.
            _downPipe.ReadMode = PipeTransmissionMode.Byte;
            _upPipe.ReadMode = PipeTransmissionMode.Byte;
            _imgPipe.ReadMode = PipeTransmissionMode.Byte;

            _downPipeSw = new StreamWriter(_downPipe);
            _upPipeSr = new StreamReader(_upPipe);

            // With AutoFlush each WriteLine reaches the pipe immediately, so the WaitForPipeDrain
            // that follows waits on data actually written.
            _downPipeSw.AutoFlush = true;

            // GetFullPath resolves against the current working directory, so the executable must
            // be found there.
            string PipeServerExeFileName = Path.GetFullPath("SoftDPServerProcess.exe");

            _process = new Process();
            _process.StartInfo.FileName = PipeServerExeFileName;
            _process.StartInfo.CreateNoWindow = true;
            _process.StartInfo.UseShellExecute = false;
            // The child reads its arguments positionally: down handle, up handle, image handle,
            // then this process's id.
            _process.StartInfo.Arguments = string.Format("{0} {1} {2} {3}",
                _downPipe.GetClientHandleAsString(),
                _upPipe.GetClientHandleAsString(),
                _imgPipe.GetClientHandleAsString(),
                Process.GetCurrentProcess().Id.ToString());

            _process.Start();
            // The handshake must run before the callback thread starts, because both read the same
            // up-pipe reader.
            TestPipe();

            // Once the child has inherited the client ends, the parent's copies are released so
            // the pipes are held open only by the child.
            _downPipe.DisposeLocalCopyOfClientHandle();
            _upPipe.DisposeLocalCopyOfClientHandle();
            _imgPipe.DisposeLocalCopyOfClientHandle();


            // Background threads do not keep the application alive; they stop when _IsDisposed is
            // set or the process ends.
            _pingThread = new Thread(new ThreadStart(_OnPingThreadLoop));
            _pingThread.IsBackground = true;
            _pingThread.Start();

            _callbackThread = new Thread(new ThreadStart(_OnCallbackThreadLoop));
            _callbackThread.IsBackground = true;
            _callbackThread.Start();

            _frameCallbackThread = new Thread(new ThreadStart(_OnFrameCallbackThreadLoop));
            _frameCallbackThread.IsBackground = true;
            _frameCallbackThread.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void TestPipe()
        {
            // Sends the probe line and reads a reply line, resending for each reply that does not
            // start with the acknowledgement text.
            string msg = "";
            do
            {
                _downPipeSw.WriteLine("DPSB");//test read by stream

                _downPipe.WaitForPipeDrain();
                msg = _upPipeSr.ReadLine();
            }
            while (!msg.StartsWith("DPSBOK"));
        }
        #endregion 准备

        #region 主要函数

        [MethodImpl(MethodImplOptions.NoInlining)]
        T SendCall<T>(MethodName a)
        {
            // Convenience overload for requests that take no arguments.
            return SendCall<T>(a, new List<object>());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        T SendCall<T>(MethodName a, List<object> b)
        {
            // Returns the first element of the SendCallEx list, converted to T; an empty list
            // (timeout, disposal or no reply) yields default(T).
            List<object> result = SendCallEx(a, b);

            if (result.Count == 0)
                return default(T);

            object value = result[0];
            // JSON numbers arrive as long. For an enum T they go through Enum.ToObject; for any
            // other value type ChangeType narrows them, e.g. long 3 becomes int 3 when T is int.
            if (value is long && typeof(T).IsEnum)
                return (T)Enum.ToObject(typeof(T), value);
            if (value is long && typeof(T).IsValueType && typeof(T) != typeof(long))
                return (T)Convert.ChangeType(value, typeof(T));

            return (T)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        List<object> SendCallEx(MethodName a, List<object> b)
        {
            // This empty list is what every non-throwing failure path returns.
            List<object> refValues = new List<object>();

            CallMethodParameter _callMethod =
                new CallMethodParameter() { Id = Guid.NewGuid(), MethodName = a, Parameters = b };
            // Registered before the request is sent, so a reply that arrives quickly still finds
            // its entry.
            PendingCall wait = new PendingCall(_callMethod);
            lock (_waitList)
                _waitList.Add(wait.GetId(), wait);

            //我们发现如果不加lock，当有多个线程同时给这个管道写数据时，管道会断然的挂掉
            //因此加这个锁，反正方法基本上都是直接执行的
            //只有在和播放线程并发时，才可能相互等待
            lock (_sendLock)
            {
                //锁一定要放在try中，不然在发送的过程中出了问题
                //锁会导致始终无法释放。
                try
                {
                    // A failed write is only logged; the caller then waits the full timeout and
                    // gets an empty list.
                    string msg = wait.GetRequest().JsonSerialize();

                    _downPipeSw.WriteLine(msg);
                    // Blocks until the child has read everything written, so each request is
                    // consumed before the lock is released.
                    _downPipe.WaitForPipeDrain();
                }
                catch (Exception ex)
                {
                    SoftLogger.Logger.Error("管道传输数据异常", ex);
                }
            }

            // Milliseconds, so a caller waits at most 30 seconds for a reply.
            const int WaitTime = 30000;//Timeout

            if (!this._IsDisposed)
            {
                // On timeout the entry stays in _waitList until Dispose clears the list.
                if (!wait.GetWaitHandle().WaitOne(WaitTime))
                    return refValues;
            }
            else
                return refValues;

            // A null response means Dispose signalled the handle without any reply having arrived.
            if (wait.GetResponse() == null)
                return refValues;

            // A failed reply becomes an Exception carrying the child's error message.
            if (!wait.GetResponse().Success)
                throw new Exception(
                    wait.GetResponse().ErrorMessage);

            lock (_waitList)
                _waitList.Remove(wait.GetId());
            wait.GetWaitHandle().Dispose();

            // Normalizes numeric results to the CLR types callers expect. For example, a frame
            // rate sent as 25 may arrive as long 25 or double 25.0, and ToSingle turns either into
            // 25f; unlisted methods pass Result through unchanged.
            switch (a)
            {
                case MethodName.Get_AudioChannel:
                    refValues.Add(Convert.ToInt32(wait.GetResponse().Result));
                    break;
                case MethodName.Get_AudioSampleBitPer:
                    refValues.Add(Convert.ToInt32(wait.GetResponse().Result));
                    break;
                case MethodName.Get_AudioSamplesPerSec:
                    refValues.Add(Convert.ToInt32(wait.GetResponse().Result));
                    break;
                case MethodName.GetFrameCount:
                    refValues.Add(Convert.ToInt32(wait.GetResponse().Result));
                    break;
                case MethodName.GetFileTime:
                    refValues.Add(Convert.ToInt32(wait.GetResponse().Result));
                    break;
                case MethodName.SetPosition:
                    refValues.Add(Convert.ToInt32(wait.GetResponse().Result));
                    break;
                case MethodName.GetPosition:
                    refValues.Add(Convert.ToInt32(wait.GetResponse().Result));
                    break;
                case MethodName.Get_Features:
                    refValues.Add(Convert.ToInt32(wait.GetResponse().Result));
                    break;
                case MethodName.Get_Network:
                    // The cast requires Result to be a string; any other shape throws to the
                    // caller.
                    NullNetwork nullNetwork = JsonConvert.DeserializeObject<NullNetwork>((string)wait.GetResponse().Result);
                    refValues.Add(nullNetwork);
                    break;
                case MethodName.GetFrameRate:
                    refValues.Add(Convert.ToSingle(wait.GetResponse().Result));
                    break;
                default:
                    refValues.Add(wait.GetResponse().Result);
                    break;
            }

            // Appended after the result, so index 0 is always the return value and the Open
            // overloads read the updated result from index 1.
            refValues.AddRange(wait.GetResponse().RefValue);

            return refValues;
        }
        #endregion 主要函数

        #region 线程
        [MethodImpl(MethodImplOptions.NoInlining)]
        void _OnPingThreadLoop()
        {
            // Sends a Ping every five seconds while the child lives; WaitForExit returning true
            // means the child has ended, which stops the loop.
            if (_process == null)
                return;

            while (!_IsDisposed)
            {
                if (this._process.WaitForExit(5 * 1000))
                    break;

                // The returned value is discarded, and each Ping can block this thread for up to
                // the 30-second timeout.
                SendCall<DateTime>(MethodName.Ping);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void _OnCallbackThreadLoop()
        {
            // Sole reader of the up pipe after the handshake; any exception is logged and the loop
            // carries on with the next line.
            while (!_IsDisposed)
            {
                try
                {
                    string JsonStr = _upPipeSr.ReadLine();
                    // ReadLine returns null at end of stream; the line is skipped and the loop
                    // re-checks _IsDisposed.
                    if (JsonStr == null)
                        continue;

                    CallbackParameter cbp = CallbackParameter.JsonDeserialize(JsonStr);
                    switch (cbp.CallType)
                    {
                        case CallbackType.Method:
                            _OnMethodCallback(cbp);
                            break;

                        case CallbackType.Event:
                            _OnEventCallback(cbp);
                            break;

                        default:
                            SoftLogger.Logger.Error("no way...");
                            break;
                    }
                }
                catch (Exception ex)
                {
                    SoftLogger.Logger.Error("异步回调封包解析失败", ex);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void _OnMethodCallback(CallbackParameter cbp)
        {
            // Replies whose Id is not in the list, for example after Dispose has cleared it, are
            // silently dropped.
            lock (_waitList)
            {
                if (_waitList.ContainsKey(cbp.Id))
                {
                    PendingCall wait = _waitList[cbp.Id];
                    wait.SetResponse(cbp);
                    // The handle may already have been disposed by Dispose, so Set can throw; that
                    // is only logged.
                    try
                    {
                        wait.GetWaitHandle().Set();
                    }
                    catch (Exception ex)
                    {
                        SoftLogger.Logger.Error("发送方法回调异常", ex);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void _OnEventCallback(CallbackParameter cbp)
        {
            // Handlers run on the callback thread, so a handler that calls a decoder method blocks
            // the very thread that must read its reply, and that call waits out the full timeout.
            switch (cbp.EventName)
            {
                case EventName.DecoderDecodeCompleted:
                    try
                    {
                        _OnDecoderDecodeCompleted();
                    }
                    catch (Exception ex)
                    {
                        SoftLogger.Logger.Error("事件回调异常：DecoderDecodeCompleted", ex);
                    }
                    break;
                case EventName.DecoderSnaped:
                    try
                    {
                        _OnDecoderSnaped();
                    }
                    catch (Exception ex)
                    {
                        SoftLogger.Logger.Error("事件回调异常：DecoderSnaped", ex);
                    }
                    break;
                case EventName.Ping:
                    break;
                default:
                    SoftLogger.Logger.ErrorFormat("no way..{0}", cbp.EventName.ToString());
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void _OnFrameCallbackThreadLoop()
        {
            while (!_IsDisposed)
            {
                FrameData fd = null;
                try
                {
                    // Each Deserialize reads exactly one FrameData object from the stream,
                    // blocking until the child writes one.
                    fd = (FrameData)_formatter.Deserialize(this._imgPipe);
                    _OnFrameDataDecoded(fd.FrameNumber, fd);

                    // The frame is disposed as soon as the handler returns, so handlers must copy
                    // anything they need to keep.
                    fd.Dispose();
                }
                catch(Exception ex)
                {
                    SoftLogger.Logger.Error("进程反序列化视频帧异常", ex);
                }
            }
        }
        #endregion 线程

        #region 功能实现
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCurrentFile()
        {
            // Returns the name recorded by the last Open call, whether or not that open succeeded.
            return _CurrentFile;
        }

        public int AudioChannel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Every read goes to the child; the field only records the last value received.
                _audioChannel = SendCall<int>(MethodName.Get_AudioChannel);
                return _audioChannel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Stores the value the child returns, not the one passed in, so a timeout leaves 0
                // here.
                _audioChannel = SendCall<int>(MethodName.Set_AudioChannel, new List<object>() { value });
            }
        }

        public int AudioSampleBitPer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                _audioSampleBitPer = SendCall<int>(MethodName.Get_AudioSampleBitPer);
                return _audioSampleBitPer;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _audioSampleBitPer = SendCall<int>(MethodName.Set_AudioSampleBitPer, new List<object>() { value });
            }
        }

        public int AudioSamplesPerSec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                _audioSamplesPerSec = SendCall<int>(MethodName.Get_AudioSamplesPerSec);
                return _audioSamplesPerSec;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _audioSamplesPerSec = SendCall<int>(MethodName.Set_AudioSamplesPerSec, new List<object>() { value });
            }
        }

        public DecoderFeatures Features
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return SendCall<DecoderFeatures>(MethodName.Get_Features); }
        }

        public IMediaNetwork Network
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return SendCall<IMediaNetwork>(MethodName.Get_Network); }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Open(string fileName)
        {
            // The -5 placeholder is sent as the initial result, and whatever comes back is
            // discarded.
            int result = -5;
            return Open(fileName, ref result);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Open(string fileName, ref int result)
        {
            _CurrentFile = fileName;

            // The current result value travels with the file name; the child's updated value comes
            // back as the second list element.
            List<object> RefParams = SendCallEx(MethodName.Open,
                new List<object>() { fileName, result });
            if (RefParams.Count == 2)
                result = Convert.ToInt32(RefParams[1]);

            // An empty list (timeout or disposal) gives false; otherwise the first element must be
            // a bool or the cast throws.
            return RefParams.Count > 0 && (bool)RefParams[0];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Open(string fileName, ref int result, int hard, bool isAudio, object param)
        {
            _CurrentFile = fileName;

            // 初始化该参数
            _frameRate = -1f;
            _TotalFrame = -1;
            _FileTime = -1;

            // The caches are reset first, so frame rate, frame count and file time are fetched
            // again for the new file; param is sent as JSON, so the child receives whatever JSON
            // turns it into.
            List<object> RefParams = SendCallEx(MethodName.OpenEx,
                new List<object>() { fileName, result, hard, isAudio, param });
            if (RefParams.Count == 2)
                result = Convert.ToInt32(RefParams[1]);

            return RefParams.Count > 0 && (bool)RefParams[0];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Close()
        {
            // Reset after the call, so the next GetFrameRate, GetFrameCount or GetFileTime asks
            // the child again.
            SendCall<object>(MethodName.Close);

            // 重新初始化一次
            _frameRate = -1f;
            _TotalFrame = -1;
            _FileTime = -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Dispose(bool disposing)
        {
            // Set before anything else, so the thread loops stop and any new SendCallEx call skips
            // waiting.
            _IsDisposed = true;
            if (disposing)
            {
                // Signalling each pending handle wakes its blocked caller, which finds a null
                // response and returns an empty list.
                lock (_waitList)
                foreach (Guid theKey in _waitList.Keys)
                {
                    try
                    {
                        if (_waitList.ContainsKey(theKey))
                        {
                            PendingCall wait = _waitList[theKey];
                            wait.GetWaitHandle().Set();
                            wait.GetWaitHandle().Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        SoftLogger.Logger.Error("释放时，管道信息出错", ex);
                    }
                }

                try
                {
                    lock (_waitList)
                        _waitList.Clear();

                    // Because _IsDisposed is already true, this writes the Exit request and
                    // returns at once without waiting for a reply.
                    SendCall<bool>(MethodName.Exit);

                    _downPipeSw.Dispose();
                    #region
                    _downPipe.Dispose();
                    _imgPipe.Dispose();
                    _upPipe.Dispose();
                    #endregion

                    // Kills the child only if it has not exited on its own after Exit and the pipe
                    // closures.
                    if (!this._process.HasExited)
                        _process.Kill();
                }
                catch (Exception ex)
                {
                    SoftLogger.Logger.Error("释放处理器资源时出错", ex);
                }
            }

            if (disposing)
                GC.SuppressFinalize(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFileTime()
        {
            // Cached until Open with extra arguments, Close or Start resets it; a timed-out call
            // returns 0, which is then cached.
            if (_FileTime == -1)
                _FileTime = SendCall<int>(MethodName.GetFileTime);

            return _FileTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFrameCount()
        {
            // Same caching as GetFileTime, with -1 as the marker for not yet fetched.
            if (_TotalFrame == -1)
                _TotalFrame = SendCall<int>(MethodName.GetFrameCount);
            return _TotalFrame;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetFrameRate()
        {
            // A negative rate means not yet fetched; a rate of 0 from a timeout is cached like any
            // other value.
            if (_frameRate < 0)
                _frameRate = SendCall<float>(MethodName.GetFrameRate);

            return _frameRate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetPosition()
        {
            // Not cached: each call asks the child for the current position.
            return SendCall<int>(MethodName.GetPosition);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetPvgPlayCamera()
        {
            return SendCall<string>(MethodName.GetPvgPlayCamera);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VideoTypeSDK GetVideoType()
        {
            return SendCall<VideoTypeSDK>(MethodName.GetVideoType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Pause(bool pauseOrContinue)
        {
            // Sends only when the requested state differs from the last one sent or no state is
            // known; calling Pause(true) twice sends a single request.
            if (_isPause.HasValue)
                if (_isPause.Value == pauseOrContinue)
                    return;
                else
                {
                    SendCall<object>(MethodName.Pause, new List<object>() { pauseOrContinue });
                    _isPause = new bool?(pauseOrContinue);
                }
            else
            {
                SendCall<object>(MethodName.Pause, new List<object>() { pauseOrContinue });
                _isPause = new bool?(pauseOrContinue);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCallback(SnapedCallback snapBack, FrameDataDecodedCallback frameBack, DecodeCompletedCallback c)
        {
            _snapedHandle = snapBack;
            _decodeCompletedHandle = c;
            _frameDataDecodedHandle = frameBack;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SetPosition(int frameNum)
        {
            // Sends when no position is known, when the target differs, or when the target is
            // unchanged but playback is known to be running. Asking again for frame 100 while
            // paused at 100 returns the cached 100 without a call; the value stored is the one the
            // child returns.
            if (_trPosition < 0)
                _trPosition = SendCall<int>(MethodName.SetPosition, new List<object>() { frameNum });
            else if (_trPosition != frameNum)
                _trPosition = SendCall<int>(MethodName.SetPosition, new List<object>() { frameNum });
            else if (_isPause == false)
                _trPosition = SendCall<int>(MethodName.SetPosition, new List<object>() { frameNum });

            return _trPosition;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetRealStream(bool isrReal)
        {
            bool result = false;
            // After the first call, a request is sent only when the flag changes; an unchanged
            // flag returns false without contacting the child.
            if (_isrRealStream.HasValue)
                if (_isrRealStream.Value != isrReal)
                {
                    result = SendCall<bool>(MethodName.SetRealStream, new List<object>() { isrReal });
                    _isrRealStream = new bool?(isrReal);
                }

            // First call ever: always sent, and the flag is recorded.
            if (!_isrRealStream.HasValue)
            {
                result = SendCall<bool>(MethodName.SetRealStream, new List<object>() { isrReal });
                _isrRealStream = new bool?(isrReal);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Start()
        {
            // 重新初始化一次所有的变量
            _frameRate = -1f;
            _TotalFrame = -1;
            _FileTime = -1;
            _trPosition = -1;
            _isPause = new bool?();

            // Sent after every cache, the position and the pause state are cleared; the method
            // returns 0 whatever the child does.
            SendCall<object>(MethodName.Start);
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            // Leaves the caches untouched; only Start, Close and Open with extra arguments reset
            // them.
            SendCall<object>(MethodName.Stop);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsNVS_JVSV2()
        {
            return SendCall<bool>(MethodName.IsNVS_JVSV2, new List<object>());
        }
        #endregion 功能实现

        #region 回调函数
        [MethodImpl(MethodImplOptions.NoInlining)]
        void _OnDecoderSnaped()
        {
            // Delegates are read without a lock, so a SetCallback on another thread takes effect
            // from the next event.
            if (_snapedHandle != null)
                _snapedHandle.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void _OnFrameDataDecoded(int frameNum, FrameData frame)
        {
            // Runs on the frame thread, synchronously, before the frame is disposed.
            if (_frameDataDecodedHandle != null)
                _frameDataDecodedHandle.Invoke(frameNum, frame);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void _OnDecoderDecodeCompleted()
        {
            // Invoked on the callback thread when the child reports a decode-completed event.
            if (_decodeCompletedHandle != null)
                _decodeCompletedHandle.Invoke();
        }
        #endregion 回调函数
    }
}
