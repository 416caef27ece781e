// Stand-in for the vendor's MBF file-cutting SDK (MbfSdk_nj), which is not in the repo and is Windows-only: it opens no
// file and never calls back, so NMbfSpeedCutVideo cuts nothing. Only the members NMbfSpeedCutVideo calls are here.
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public static class MbfSdk_nj
    {
        public delegate void MBF_FileCutProcessCallBack(IntPtr pProcess, IntPtr pUser);

        public delegate void MBF_FileRefDoneCallBack(IntPtr pUser);

        public delegate void MBF_FileCutEndCallBack(IntPtr pUser);

        [StructLayout(LayoutKind.Sequential)]
        public struct MBF_FILE_PROCESS
        {
            public int nProcess;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MBF_FILE_CUT_PARAM
        {
            public string srcFilePath;
            public string dstFilePath;
            public MBF_FileCutProcessCallBack processCallBack;
            public MBF_FileRefDoneCallBack RefDoneCallBack;
            public MBF_FileCutEndCallBack FileCutEndCallBack;
            public IntPtr cutProcessData;
            public IntPtr refDoneData;
            public IntPtr fileEndData;
        }

        public static int MBF_SDK_Init() { return -1; }
        public static int MBF_SDK_FileCut_Open(ref IntPtr port, MBF_FILE_CUT_PARAM param) { return -1; }
        public static int MBF_SDK_FileCut_Process(IntPtr port, int startFrame, int endFrame) { return -1; }
        public static int MBF_SDK_FileCut_Close(IntPtr port) { return -1; }
    }
}
