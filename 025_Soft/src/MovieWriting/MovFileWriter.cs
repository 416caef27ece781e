/*
 * Wraps a native MOV encoder handle from VIDSDK and turns managed frames into the unmanaged
 * structures that handle reads. The constructor allocates three unmanaged blocks, one each for
 * video parameters, audio parameters and per-frame data. CreateEncoder makes the handle,
 * OpenOutput fills the parameter blocks and opens the file, WriteFrame is then called once per
 * frame, and Dispose closes and releases everything. That order is required. One `_encData` struct
 * and its eight-entry arrays are reused for every frame, so a slot set for one frame keeps its
 * value until a later frame overwrites it.
 */
using System;
using Soft.VideoBase;
using System.Runtime.InteropServices;
using Soft.Logging;
using Soft.SDK;

namespace MovieWriting
{
    internal class MovFileWriter : FrameSinkBase, IDisposable
    {
        /// <summary>
        /// Native encoder handle. Zero means none was made, or it was released after a failed open;
        /// Dispose closes it only when it is nonzero.
        /// </summary>
        private IntPtr _mov = IntPtr.Zero;
        /// <summary>
        /// Per-frame plane pointers and line sizes. It is filled in managed form and then
        /// marshalled into `_pEncData` before each native write.
        /// </summary>
        private VIDSDK.VID_ENC_DATA_PARAM _encData;
        /// <summary>
        /// The three blocks are owned by this instance and freed only in Dispose; the native open
        /// and write calls read the marshalled copies held in them.
        /// </summary>
        private readonly IntPtr _pVideoParam;
        private readonly IntPtr _pAudioParam;
        private readonly IntPtr _pEncData;
        /// <summary>
        /// Audio channel count saved by OpenOutput. WriteFrame writes audio only when it is 1 or 2.
        /// </summary>
        private int _inType;
        /// <summary>
        /// Bits per audio sample, used to turn a plane's byte length into a sample count.
        /// </summary>
        private int _audioSampleBitPer;
        private int _trackIndex;
        private bool _disposed;

        /// <summary>
        /// A repeat call returns at once because of `_disposed`. The file is closed before the
        /// handle is released.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            if (_mov != IntPtr.Zero)
            {
                VIDSDK.VID_EncoderMov_CloseFile(_mov);
                VIDSDK.VID_EncoderMov_Release(_mov);

                _mov = IntPtr.Zero;
            }
            Marshal.FreeHGlobal(_pVideoParam);
            Marshal.FreeHGlobal(_pAudioParam);
            Marshal.FreeHGlobal(_pEncData);

            _encData.data = null;
            _encData.linesize = null;
        }

        /// <summary>
        /// The blocks are sized with Marshal.SizeOf of each struct so StructureToPtr fits them. The
        /// plane arrays have eight slots, of which WriteFrame fills at most the first three.
        /// </summary>
        public MovFileWriter()
        {
            _mov = IntPtr.Zero;
            _pVideoParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(VIDSDK.VID_AV_VideoEncodeParam)));
            _pAudioParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(VIDSDK.VID_AV_AudioEncodeParam)));
            _pEncData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(VIDSDK.VID_ENC_DATA_PARAM)));

            _encData.data = new IntPtr[8];
            _encData.linesize = new int[8];
        }

        /// <summary>
        /// Passes `_mov` by ref so the SDK stores the new handle there; a return code of 0 means
        /// success.
        /// </summary>
        public bool CreateEncoder()
        {
            return VIDSDK.VID_EncoderMov_Make(ref _mov) == 0;
        }

        /// <summary>
        /// Stores the audio channel count and bit depth for WriteFrame. When both Modify sizes are
        /// positive they replace the given size, e.g. a 1920x1080 source with Modify 1280x720 opens
        /// the encoder at 1280x720. On a nonzero result or an exception the handle is released and
        /// zeroed, and the method returns true only for result 0.
        /// </summary>
        public bool OpenOutput(string filePath, int videoWidth, int videoHeight, int chromaType, FFmpegEncodeParam _ffEncodeParam, int frameRate, int aSamplesPerSec, int aChannel, int eSampleBitPer)
        {
            int res = -1;

            try
            {
                _inType = aChannel;
                _audioSampleBitPer = eSampleBitPer;
                if (_ffEncodeParam.ModifyHeight > 0 && _ffEncodeParam.ModifyWidth > 0)
                {
                    videoWidth = _ffEncodeParam.ModifyWidth;
                    videoHeight = _ffEncodeParam.ModifyHeight;
                }
                VIDSDK.VID_ENC_MOV_PARAM mov = new VIDSDK.VID_ENC_MOV_PARAM();

                #region VIDEO_PARAM
                // Quantiser bounds 6 to 12 and a GOP of 25 are fixed; the frame rate is passed as
                // frameRate/1.
                VIDSDK.VID_AV_VideoEncodeParam vip = new VIDSDK.VID_AV_VideoEncodeParam()
                {
                    videoEncodeType = VIDSDK.VID_VIDEO_ENCODE_TYPE.VIDEO_ENCODE_FFMPEG,
                    qualityType = _ffEncodeParam.FfEncodeQuality,
                    width = videoWidth,
                    height = videoHeight,
                    qmin = 6,
                    qmax = 12,
                    max_qdiff = 6,
                    bitRate = _ffEncodeParam.BitRateOrQuantificatio,
                    frameRateDen = 1,
                    frameRateNum = frameRate,
                    gopSize = 25,
                    format = chromaType
                };
                Marshal.StructureToPtr(vip, _pVideoParam, true);
                #endregion

                mov.videoParam = _pVideoParam;

                #region AUDIO_PARAM
                // An audio track is described only when both the sample rate and the channel count
                // are nonzero. Its input is always declared as 16-bit PCM, whatever eSampleBitPer
                // is.
                if (aSamplesPerSec != 0 && aChannel != 0)
                {
                    VIDSDK.VID_AV_AudioEncodeParam aep = new VIDSDK.VID_AV_AudioEncodeParam();
                    aep.input.channels = aChannel;
                    aep.input.sampleFormat = VIDSDK.VID_AUDIO_SAMPLE_FORMAT.VID_SAMPLE_FMT_16;
                    aep.input.sampleRate = aSamplesPerSec;
                    aep.input.type = VIDSDK.VID_AUDIO_TYPE.VID_AUDIO_PCM;
                    Marshal.StructureToPtr(aep, _pAudioParam, true);
                    mov.audioParam = _pAudioParam;
                }
                else
                {
                    mov.audioParam = IntPtr.Zero;
                }
                #endregion

                res = VIDSDK.VID_EncoderMov_OpenFile(_mov, filePath, VIDSDK.VID_FFOutFileType.LOCAL_FILE, mov);
                if (res != 0)
                {
                    VIDSDK.VID_EncoderMov_Release(_mov);
                    _mov = IntPtr.Zero;
                }
            }
            catch (Exception e)
            {
                SoftLogger.Logger.Error(string.Format("Failed to open output file {0}: {1}", filePath, e));
                VIDSDK.VID_EncoderMov_Release(_mov);
                _mov = IntPtr.Zero;
            }
            return res == 0;
        }

        /// <summary>
        /// Takes ownership of each frame it writes and disposes it afterwards. Frames of other
        /// chroma types are not written.
        /// </summary>
        public void WriteFrame(FrameData frame)
        {
            if (frame == null)
            {
                return;
            }

            if (frame.ChromaType == ChromaType.I420 || frame.ChromaType == ChromaType.YV12)
            {
                #region ChromaType == I420 || == YV12
                _encData.mediaType = VIDSDK.VID_MediaType.VID_MEDIA_VIDEO;
                // Planar 4:2:0 layout: a Y plane of width*height bytes followed by two
                // quarter-size chroma planes. For 640x480 that is Y = 307200 bytes and len4 =
                // 76800, so the second plane starts at 307200 and the third at 384000.
                int leftLength = frame.Width * frame.Height;
                int len4 = leftLength >> 2;
                // YV12 stores V before U, so the offsets are swapped; slot 1 then holds U and slot
                // 2 holds V for both layouts.
                if (frame.ChromaType == ChromaType.YV12)
                {
                    _encData.data[2] = IntPtr.Add(frame.Buffer, leftLength);
                    _encData.data[1] = IntPtr.Add(frame.Buffer, leftLength + len4);
                }
                else
                {
                    _encData.data[1] = IntPtr.Add(frame.Buffer, leftLength);
                    _encData.data[2] = IntPtr.Add(frame.Buffer, leftLength + len4);
                }

                _encData.data[0] = frame.Buffer;
                _encData.linesize[0] = frame.Width;
                _encData.linesize[1] = _encData.linesize[2] = frame.Width / 2;

                _encData.width = frame.Width;
                _encData.height = frame.Height;
                _encData.duration = 1;

                Marshal.StructureToPtr(_encData, _pEncData, true);

                VIDSDK.VID_EncoderMov_WriteFrame(_mov, _pEncData);
                frame.Dispose();
                #endregion
            }
            else if (frame.ChromaType == ChromaType.AUDIO)
            {
                #region ChromaType == AUDIO
                // Mono passes the whole buffer as one plane of frame.Size bytes. Stereo splits the
                // buffer into two halves used as separate planes. For a 4096-byte stereo 16-bit
                // frame each plane is 2048 bytes, and samplesCount is 2048*8/16 = 1024.
                if (_inType == 1 || _inType == 2)
                {
                    _encData.data[0] = frame.Buffer;
                    if (_inType == 1)
                    {
                        _encData.linesize[0] = frame.Size;
                    }
                    if (_inType == 2)
                    {
                        _encData.data[1] = IntPtr.Add(frame.Buffer, frame.Size / 2);
                        _encData.linesize[0] = _encData.linesize[1] = frame.Size / 2;
                    }
                    _encData.samplesCount = _encData.linesize[0] * 8 / _audioSampleBitPer;
                    _encData.duration = 1;
                    _encData.mediaType = VIDSDK.VID_MediaType.VID_MEDIA_AUDIO;
                    Marshal.StructureToPtr(_encData, _pEncData, true);
                    VIDSDK.VID_EncoderMov_WriteFrame(_mov, _pEncData);
                    frame.Dispose();
                }
                #endregion
            }
        }

        public int GetTrackIndex()
        {
            return _trackIndex;
        }

        public void SetTrackIndex(int value)
        {
            _trackIndex = value;
        }
    }
}
