/*
 * Public entry point for creating unique file names and for copying files with progress callbacks.
 * Every method forwards its arguments unchanged to _FileUtil, and the enums and delegates define
 * the shapes callers pass in.
 */
namespace Soft.Utils
{
    public class FileUtil
    {
        /// <summary>
        /// Values 0 to 3 follow the order of the Win32 PROGRESS_CONTINUE, CANCEL, STOP and QUIET
        /// results.
        /// </summary>
        public enum CopyProgressResult
        {
            Continue,
            Cancel,
            Stop,
            Quiet
        }

        /// <summary>
        /// Bit flags with the same values as the Win32 CopyFileEx flags, combined with |.
        /// </summary>
        public enum CopyFileFlags
        {
            COPY_FILE_FAIL_IF_EXISTS = 1,
            COPY_FILE_RESTARTABLE = 2,
            COPY_FILE_OPEN_SOURCE_FOR_WRITE = 4,
            COPY_FILE_ALLOW_DECRYPTED_DESTINATION = 8,
            COPY_FILE_COPY_SYMLINK = 0x800
        }

        public delegate CopyProgressResult CopyProgressRoutineEventHandler(long TotalFileSize, long TotalBytesTransferred, int percent);
        public delegate CopyProgressResult CopyProgressRoutineWithUserObjEventHandler(long TotalFileSize, long TotalBytesTransferred, int percent, object userObj);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetUniqueFileName(string ext)
        {
            return _FileUtil.GetUniqueFileName(ext);
        }

        /// <summary>
        /// The default buffer of 3145728 bytes is 3 MiB (3 × 1024 × 1024); the callback receives
        /// total size, bytes copied and a percent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CopyFile(string fromPath, string toPath, CopyProgressRoutineEventHandler copyProgressEvent, CopyFileFlags copyFlags, int bufferSize = 3145728)
        {
            return _FileUtil.CopyFile(fromPath, toPath, copyProgressEvent, copyFlags, bufferSize);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CopyFile(string fromPath, string toPath, CopyProgressRoutineWithUserObjEventHandler copyProgressEvent, CopyFileFlags copyFlags, object userObj, int bufferSize = 3145728)
        {
            return _FileUtil.CopyFile(fromPath, toPath, copyProgressEvent, copyFlags, userObj, bufferSize);
        }
    }
}
