/*
 * Copies a byte range of an encrypted recording into a new file, snapping the range to key frames
 * that the playback SDK finds. The source is opened on an SDK port for the key-frame lookups. The
 * range is then streamed in 100 KB blocks, with progress raised after each block, and the port is
 * closed before the over event reports the result. The cut parameters and the _killProcess flag
 * come from CutVideoAbstract, and the flag ends the copy loop early.
 */
using System.IO;

using Soft.SDK;
using Soft.VideoBase;

namespace VideoCutting
{
    //海康加密录像切片
    internal class VideoCutter : CutVideoAbstract
    {
        public override void Start()
        {
            // The port and the open file serve only the key-frame queries, and both are released
            // after the try block whatever happens.
            HikSDK.HikPlayGetPort(ref _port);

            HikSDK.HikPlayOpenFile(_port, _fileName);

            try
            {
                // Each Start reports its own outcome: true unless the cut throws below.
                _result = true;
                FileStream fsR = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                FileStream fsW = new FileStream(_saveFileName, FileMode.Create);

                // A cut that does not begin at the file start first gets the file header copied.
                // If the SDK returns -1 for the header length, 100 KB is used instead.
                if (_startPercent > 0)//添加文件头
                {
                    int headLength = HikSDK.PlayM4_GetFileHeadLength();
                    if (headLength == -1)
                    {
                        headLength = 1024 * 100;
                    }
                    byte[] bHead = new byte[headLength];
                    fsR.Read(bHead, 0, bHead.Length);
                    fsW.Write(bHead, 0, bHead.Length);
                }

                byte[] buff = new byte[1024 * 100];//每次读100K
                // The positions worked out from the percentages are fallbacks. For example, a
                // 1,000,000-byte file with _startPercent 0.25 starts at 250,000.
                long startPos = (long)(fsR.Length * _startPercent);//找到开始关键帧的位置
                long endPos = (long)(fsR.Length * _endPercent);
                HikSDK.PFRAME_POS youPos = new HikSDK.PFRAME_POS();
                bool bRet = HikSDK.PlayM4_GetKeyFramePos(_port, (uint)_startFrame, (ushort)HikSDK.PAN_POS_SRART.BY_I_FRAME, ref youPos);
                if (_startPercent > 0 && bRet == true)
                {
                    startPos = youPos.nFilePos;
                }

                bRet = HikSDK.PlayM4_GetNextKeyFramePos(_port, (uint)_endFrame, (ushort)HikSDK.PAN_POS_SRART.BY_I_FRAME, ref youPos);
                if (_endPercent < 1 && bRet == true)
                {
                    // The next key frame after _endFrame is taken only if it lies between the
                    // percentage end and the file length. Otherwise the percentage end stays.
                    endPos = youPos.nFilePos >= endPos && youPos.nFilePos <= fsR.Length ? youPos.nFilePos : endPos;
                }

                // A zero start copies from byte 0, overriding any key-frame result.
                if (_startPercent == 0)
                {
                    startPos = 0;
                }

                // This is ceiling division. For example, 250,000 bytes gives 2 full blocks of
                // 102,400 plus a remainder, so total is 3.
                int total = (endPos - startPos) % buff.Length == 0 ? (int)((endPos - startPos) / buff.Length) : (int)((endPos - startPos) / buff.Length) + 1;//总共读取次数

                fsR.Seek(startPos, SeekOrigin.Begin);

                int readLen = 0;
                for (int i = 0; i < total; i++)
                {
                    if (_killProcess)
                    {
                        break;
                    }
                    readLen = fsR.Read(buff, 0, 1024 * 100);

                    // The last block is cut to the remainder: 250,000 - 204,800 = 45,200 bytes.
                    if (i == total - 1)
                    {
                        readLen = (endPos - startPos) % buff.Length == 0 ? readLen : (int)(endPos - startPos - buff.Length * (total - 1));
                    }

                    fsW.Write(buff, 0, readLen);

                    buff.Initialize();

                    // Progress is counted by blocks, so with a total of 3 the first block reports
                    // 33.
                    _progress = ((i + 1) * 100 / total);
                    if (CutVideoProgressEvent != null)
                    {
                        CutVideoProgressEvent((int)_progress);
                    }
                }

                fsR.Flush();
                fsR.Close();
                fsW.Flush();
                fsW.Close();

                // After a cancel, progress stays at the last block's value instead of 100.
                if (!_killProcess)
                {
                    _progress = 100;
                    if (CutVideoProgressEvent != null)
                    {
                        CutVideoProgressEvent((int)_progress);
                    }
                }
            }
            catch
            {
                // A missing or locked source or an unwritable target is reported as a failed cut.
                _result = false;
            }

            HikSDK.HikPlayCloseFile(_port);
            HikSDK.HikPlayFreePort(_port);

            // This event is raised after success, failure and cancel alike. A cancelled cut still
            // reports true, since nothing sets _result to false.
            if (CutVideoOverEvent != null)
            {
                CutVideoOverEvent(_result);
            }
        }
    }
}
