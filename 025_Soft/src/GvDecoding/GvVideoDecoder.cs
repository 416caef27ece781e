/*
 * Plays files through a third native SDK addressed by port number and forwards decoded pictures to
 * the base decoder. Open opens the file and, on success, registers the reference callback. Start
 * resets the position, registers the decode callback and starts playback. Decoded frames of three
 * known types reach RawFrame, and the reference-done and file-end handlers raise OnSnaped and
 * OnDecodeCompleted. A static 128-slot table, guarded by one lock and created in the static
 * constructor, holds instances by index, and Dispose frees the slot numbered by _port.
 */
using System;
using Soft.SDK;
using Soft.VideoBase;

namespace GvDecoding
{
    [SupportSdkRule(typeof(GvVideoDecoder.GvSupportRule))]
    internal class GvVideoDecoder : VideoDecoderBase
    {
        /// <summary>
        /// A fixed table of 128 slots shared by all instances. An index into it has the same value
        /// as a port number.
        /// </summary>
        private static object[] s_instances;
        private static object s_instancesLock;
        private GV4SDK.GVPlayDecCallBack _decCallBack;
        private GV4SDK.GVPlayFileRefCallBack _fileRefCallBack;
        private int _port;

        /// <summary>
        /// Scans from slot 0 for the first empty slot, stores the instance there and returns its
        /// index, or returns -1 when all 128 are taken. The lock makes the find and the claim one
        /// step.
        /// </summary>
        private static int RegisterInstance(object instance)
        {
            lock (GvVideoDecoder.s_instancesLock)
            {
                for (int i = 0; i < 128; i++)
                {
                    if (GvVideoDecoder.s_instances[i] == null)
                    {
                        GvVideoDecoder.s_instances[i] = instance;
                        return i;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Indexes outside the table are ignored. A valid index has its slot emptied.
        /// </summary>
        private static void ReleaseInstance(int index)
        {
            lock (GvVideoDecoder.s_instancesLock)
            {
                if (index >= 0 && index < GvVideoDecoder.s_instances.Length)
                {
                    GvVideoDecoder.s_instances[index] = null;
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Only a non-negative port frees a slot, and the slot freed is the one whose index
            // equals the port.
            if (this._port >= 0)
            {
                GvVideoDecoder.ReleaseInstance(this._port);
            }
            base.Dispose(disposing);
        }
        public override bool Open(string file)
        {
            bool result;
            // The reference callback is registered only after the file has opened successfully.
            if (GV4SDK.GVPlay_OpenFile(this._port, file))
            {
                GV4SDK.GVPlay_SetFileRefCallBack(this._port, this._fileRefCallBack, 0);
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        public override bool Open(string file, ref int error)
        {
            return this.Open(file);
        }
        public override bool Open(string file, ref int error, int flag, bool isopenaudio, object windowhandle)
        {
            return this.Open(file);
        }
        public override int Start()
        {
            // The position is reset to 0 before the decode callback is attached and playback
            // begins.
            base.SetPosition(0);
            GV4SDK.GVPlay_SetDecCallBack(this._port, this._decCallBack);
            GV4SDK.GVPlay_Play(this._port, IntPtr.Zero);
            return 0;
        }
        public override void Stop()
        {
            GV4SDK.GVPlay_Stop(this._port);
            base.SetPosition(0);
        }
        public override void Close()
        {
            GV4SDK.GVPlay_CloseFile(this._port);
        }
        public override int GetFrameCount()
        {
            return (int)GV4SDK.GVPlay_GetFileTotalFrames(this._port);
        }
        /// <summary>
        /// Frames divided by whole seconds: 1500 frames over 60 s gives 25. When either value is 0,
        /// a fixed 24 is returned.
        /// </summary>
        public override float GetFrameRate()
        {
            int frameCount = this.GetFrameCount();
            int fileTime = this.GetFileTime();
            float result;
            if (fileTime == 0 || frameCount == 0)
            {
                result = 24f;
            }
            else
            {
                result = (float)frameCount / (float)fileTime;
            }
            return result;
        }
        public override int GetFileTime()
        {
            // The SDK time is divided by 1000 in unsigned integer arithmetic, which truncates, so
            // 59999 becomes 59.
            return (int)(GV4SDK.GVPlay_GetFileTime(this._port) / 1000u);
        }
        public override int SetPosition(int pos)
        {
            int result;
            if (base.GetPosition() != pos)
            {
                // The frame number goes straight to the SDK, with no pause and no frame skipping
                // around the jump.
                GV4SDK.GVPlay_SetCurrentFrameNum(this._port, pos);
                base.SetPosition(pos);
                result = pos;
            }
            else
            {
                result = pos;
            }
            return result;
        }

        private unsafe void OnDecodeFrame(int nPort, IntPtr pBuf, int nSize, IntPtr pFrameInfo, int nUser, int nReserved2)
        {
            GV4SDK.FRAME_INFO* ptr = (GV4SDK.FRAME_INFO*)(void*)pFrameInfo;
            // Types 1, 3 and 7 map to UYVY, YV12 and RGB32. All other types are dropped, so the
            // default branch never runs.
            if (ptr->nType == 1 || ptr->nType == 3 || ptr->nType == 7)
            {
                int nWidth = ptr->nWidth;
                int nHeight = ptr->nHeight;
                int nType = ptr->nType;
                ChromaType chromaType;
                switch (nType)
                {
                    case 1:
                        chromaType = ChromaType.UYVY;
                        break;
                    case 3:
                        chromaType = ChromaType.YV12;
                        break;
                    case 7:
                        chromaType = ChromaType.RGB32;
                        break;
                    default:
                        chromaType = ChromaType.YV12;
                        break;
                }
                // The timestamp is always 0.
                base.RawFrame(pBuf, nWidth, nHeight, nSize, chromaType, 0L);
            }

        }


        private void OnFileRefDone(int nPortNo, int nUser)
        {
            base.OnSnaped();
        }


        private void OnFileEnd(int nPort, int nUser)
        {
            base.OnDecodeCompleted();
        }
        internal class GvSupportRule : SdkRule
        {
            public override bool Support(string file, byte[] header)
            {
                bool result;
                // Only a substring test on the path decides support. The header is not read.
                if (file.Contains("ash.ihv"))
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
                return result;
            }
        }
        /// <summary>
        /// Creates the shared table and its lock before any static member is used.
        /// </summary>
        static GvVideoDecoder()
        {
            GvVideoDecoder.s_instances = new object[128];
            GvVideoDecoder.s_instancesLock = new object();
        }
    }
}
