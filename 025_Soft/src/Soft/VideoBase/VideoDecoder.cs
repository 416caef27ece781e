using System;
using System.IO;
using System.Linq;
using Soft.Logging;
using Soft.SDK;

namespace Soft.VideoBase
{
    /// <summary>
    /// 进程内解码器：按各解码器类型的 [SupportSdkRule] 规则（以文件名和文件头判断）依次尝试，
    /// 用第一个能打开文件并读出时长的解码器，之后所有调用都转给它。FileVideoDecoder 接受任何存在的文件，排在最后。
    /// </summary>
    public class VideoDecoder : IVideoDecoder
    {
        /// <summary>规则读取的文件头字节数</summary>
        private const int HeaderSize = 1024;

        private static readonly Type[] decoderTypes = typeof(VideoDecoder).Assembly.GetTypes()
            .Where(t => typeof(VideoDecoderBase).IsAssignableFrom(t) && !t.IsAbstract && t.IsDefined(typeof(SupportSdkRuleAttribute), false))
            .OrderBy(t => t == typeof(FileDecoding.FileVideoDecoder) ? 1 : 0).ThenBy(t => t.FullName, StringComparer.Ordinal)
            .ToArray();

        private IVideoDecoder _decoder;
        private SnapedCallback _snaped;
        private FrameDataDecodedCallback _frameDecoded;
        private DecodeCompletedCallback _decodeCompleted;

        private static byte[] ReadHeader(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    using (FileStream stream = File.OpenRead(fileName))
                    {
                        byte[] header = new byte[Math.Min(HeaderSize, stream.Length)];
                        stream.Read(header, 0, header.Length);
                        return header;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return new byte[0];
        }

        public bool Open(string fileName)
        {
            int result = -5;
            return Open(fileName, ref result);
        }

        public bool Open(string fileName, ref int result)
        {
            return Open(fileName, ref result, VideoBaseConfig.DecodeFlag, VideoBaseConfig.IsOpenAudio, null);
        }

        public bool Open(string fileName, ref int result, int hard, bool isAudio, object param)
        {
            IVideoDecoder previous = _decoder;
            _decoder = null;
            if (previous != null)
            {
                previous.Close();
            }
            if (string.IsNullOrEmpty(fileName))
            {
                Release(previous);
                return false;
            }
            byte[] header = ReadHeader(fileName);
            foreach (Type type in decoderTypes)
            {
                SupportSdkRuleAttribute attribute = (SupportSdkRuleAttribute)Attribute.GetCustomAttribute(type, typeof(SupportSdkRuleAttribute));
                IVideoDecoder decoder = null;
                try
                {
                    SdkRule rule = (SdkRule)Activator.CreateInstance(attribute.RuleType, true);
                    if (!rule.Support(fileName, header))
                    {
                        continue;
                    }
                    // The decoder of the previous file is used again when it is of the same type.
                    decoder = previous != null && previous.GetType() == type ? previous : (IVideoDecoder)Activator.CreateInstance(type, true);
                    decoder.SetCallback(_snaped, _frameDecoded, _decodeCompleted);
                    if (decoder.Open(fileName, ref result, hard, isAudio, param))
                    {
                        // Some decoders open without touching their SDK; asking for the length makes sure it can read the file.
                        decoder.GetFileTime();
                        _decoder = decoder;
                        if (decoder != previous)
                        {
                            Release(previous);
                        }
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // A vendor decoder whose SDK is missing on this machine cannot be created or opened.
                    SoftLogger.Logger.Info(string.Format("[视频解码：{0} 不可用] {1}", type.Name, ex.Message));
                }
                if (decoder != null && decoder != previous)
                {
                    Release(decoder);
                }
            }
            Release(previous);
            return false;
        }

        /// <summary>
        /// Closes and disposes a decoder; one whose SDK is missing fails in doing so, which changes nothing.
        /// </summary>
        private static void Release(IVideoDecoder decoder)
        {
            if (decoder == null)
            {
                return;
            }
            try
            {
                decoder.Close();
            }
            catch (Exception)
            {
            }
            try
            {
                decoder.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 选中的是否 NVS / JVS V2 录像的解码器
        /// </summary>
        public bool IsNVS_JVSV2()
        {
            return _decoder is JvsDecoders.JvsVideoDecoder;
        }

        public void SetCallback(SnapedCallback snapBack, FrameDataDecodedCallback frameBack, DecodeCompletedCallback c)
        {
            _snaped = snapBack;
            _frameDecoded = frameBack;
            _decodeCompleted = c;
            if (_decoder != null)
            {
                _decoder.SetCallback(snapBack, frameBack, c);
            }
        }

        public int AudioChannel
        {
            get { return _decoder == null ? 0 : _decoder.AudioChannel; }
            set { if (_decoder != null) _decoder.AudioChannel = value; }
        }

        public int AudioSamplesPerSec
        {
            get { return _decoder == null ? 0 : _decoder.AudioSamplesPerSec; }
            set { if (_decoder != null) _decoder.AudioSamplesPerSec = value; }
        }

        public int AudioSampleBitPer
        {
            get { return _decoder == null ? 0 : _decoder.AudioSampleBitPer; }
            set { if (_decoder != null) _decoder.AudioSampleBitPer = value; }
        }

        public DecoderFeatures Features
        {
            get { return _decoder == null ? DecoderFeatures.Base : _decoder.Features; }
        }

        public IMediaNetwork Network
        {
            get { return _decoder == null ? null : _decoder.Network; }
        }

        public void Close()
        {
            if (_decoder != null)
                _decoder.Close();
        }

        public int Start()
        {
            return _decoder == null ? -1 : _decoder.Start();
        }

        public void Stop()
        {
            if (_decoder != null)
                _decoder.Stop();
        }

        public void Pause(bool pauseOrContinue)
        {
            if (_decoder != null)
                _decoder.Pause(pauseOrContinue);
        }

        public int SetPosition(int frameNum)
        {
            return _decoder == null ? frameNum : _decoder.SetPosition(frameNum);
        }

        public int GetPosition()
        {
            return _decoder == null ? 0 : _decoder.GetPosition();
        }

        public int GetFrameCount()
        {
            return _decoder == null ? 0 : _decoder.GetFrameCount();
        }

        public float GetFrameRate()
        {
            return _decoder == null ? 0f : _decoder.GetFrameRate();
        }

        public int GetFileTime()
        {
            return _decoder == null ? 0 : _decoder.GetFileTime();
        }

        public VideoTypeSDK GetVideoType()
        {
            return _decoder == null ? VideoTypeSDK.NonSupport : _decoder.GetVideoType();
        }

        public bool SetRealStream(bool isrReal)
        {
            return _decoder != null && _decoder.SetRealStream(isrReal);
        }

        public string GetPvgPlayCamera()
        {
            return _decoder == null ? string.Empty : _decoder.GetPvgPlayCamera();
        }

        public void Dispose()
        {
            IVideoDecoder decoder = _decoder;
            _decoder = null;
            if (decoder != null)
            {
                decoder.Dispose();
            }
        }
    }
}
