/*
 * Provides unique file-name generation and a buffered, cancellable file copy with progress
 * reporting. GetUniqueFileName combines the current Windows file time with a static counter shared
 * by all callers. Both CopyFile overloads run the same procedure; the second also passes a caller
 * object to every progress callback. Each checks the paths, streams the source into a newly
 * created target chunk by chunk, and reports progress after each chunk. On cancel or exception it
 * closes and deletes the partial target through DeleteUnfinishedCopy, and both streams are closed
 * in finally.
 */
using System;
using System.Drawing.Imaging;
using System.IO;

namespace Soft.Utils
{
    /// <summary>
    /// 文件相关的工具类
    /// </summary>
    class _FileUtil
    {


        #region 文件名相关
        /// <summary>
        /// Counter shared by all calls. It tells apart names generated within the same file-time
        /// value.
        /// </summary>
        private static int StartIndex = 0;

        /// <summary>
        /// 获取独一无二的文件名,返回取值规则: (仍然会存在小于1毫秒之内两个文件的问题)
        /// </summary>
        public static string GetUniqueFileName(string ext)
        {
            // After 10000 is handed out the counter holds 10001, so the next call resets it and
            // returns 0; suffixes run from 0 to 10000.
            if (StartIndex > 10000)
                StartIndex = 0;
            // The name is the file time, '_', the counter, then the extension with a leading dot
            // added if missing: "jpg" and ".jpg" both give ".jpg".
            return string.Format("{0}_{1}{2}", DateTime.Now.ToFileTime(), StartIndex++, ext.StartsWith(".") ? ext : ("." + ext));
        }

        #endregion
        /// <summary>
        /// 将文件中的内容复制到另一个文件里面去
        /// </summary>
        /// <param name="fromPath">源文件</param>
        /// <param name="toPath">目标文件</param>
        /// <param name="copyProgressEvent">复制进度事件</param>
        /// <param name="copyFlags">复制文件模式,暂时不起作用</param>
        /// <param name="bufferSize">写入的buffer大小,存储的图片大约在 100K- 3M ,默认大小为 3M</param>
        public static bool CopyFile(string fromPath, string toPath, FileUtil.CopyProgressRoutineEventHandler copyProgressEvent, FileUtil.CopyFileFlags copyFlags, int bufferSize = 3145728)
        {
            if (!File.Exists(fromPath))
            {
                return false;
            }
            // An existing target counts as success and is left untouched, with no size or content
            // check.
            if (File.Exists(toPath))
            {
                return true;
            }
            // Sizes below 100 bytes fall back to 3 MiB, the same as the default 3145728 (3 × 1024
            // × 1024).
            if (bufferSize < 100)
            {
                bufferSize = 1024 * 3 * 1024;
            }
            System.IO.FileStream fs = null;
            System.IO.FileStream tofs = null;
            try
            {
                byte[] b = new byte[bufferSize];
                fs = new System.IO.FileStream(fromPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                tofs = new System.IO.FileStream(toPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                Int64 AllSize = fs.Length;
                Int64 HasSize = 0;
                FileUtil.CopyProgressResult copyProgressResult = FileUtil.CopyProgressResult.Continue;
                do
                {
                    int nLen = fs.Read(b, 0, b.Length);
                    // The loop ends when Read returns 0. For an empty source this happens on the
                    // first read, before any callback, so the percentage is never computed with
                    // AllSize 0.
                    if (nLen == 0) break;
                    tofs.Write(b, 0, nLen);
                    HasSize += nLen;
                    if (copyProgressEvent != null)
                    {
                        // The percentage is bytes written × 100 / total, truncated: a 10 MiB
                        // source with a 3 MiB buffer reports 30, 60, 90, then 100.
                        copyProgressResult = copyProgressEvent(AllSize, HasSize, (int)((HasSize * 100) / AllSize));
                        if (copyProgressResult == FileUtil.CopyProgressResult.Cancel)
                        {
                            break;
                        }
                    }
                } while (true);
                // A Cancel from the callback ends the loop early; the partial target is closed and
                // deleted and false is returned, and the finally block still closes both streams.
                if (copyProgressResult == FileUtil.CopyProgressResult.Cancel)
                {
                    DeleteUnfinishedCopy(tofs, toPath);
                    return false;
                }
                if (copyProgressEvent != null)
                {
                    // After a complete copy one more 100 percent call is made, so the callback
                    // sees 100 twice when the last chunk already reached it; this call's return
                    // value is ignored.
                    copyProgressEvent(AllSize, AllSize, 100);
                }
            }
            catch (Exception )
            {
                // tofs is still null when the failure came before the target was opened, such as a
                // source open failure; in that case nothing is deleted.
                if (tofs != null)
                {
                    DeleteUnfinishedCopy(tofs, toPath);
                }
                return false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
                if (tofs != null)
                {
                    tofs.Close();
                    tofs.Dispose();
                    tofs = null;
                }
                GC.Collect();
                GC.Collect();
            }
            return true;
        }
        /// <summary>
        /// Closes the unfinished target and deletes it; failures during this cleanup are ignored.
        /// </summary>
        private static void DeleteUnfinishedCopy(System.IO.FileStream tofs, string toPath)
        {
            try
            {
                tofs.Close();
                File.Delete(toPath);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Same procedure as the overload above, except that userObj is passed to every progress
        /// call, including the final 100 percent one.
        /// </summary>
        public static bool CopyFile(string fromPath, string toPath, FileUtil.CopyProgressRoutineWithUserObjEventHandler copyProgressEvent, FileUtil.CopyFileFlags copyFlags, Object userObj, int bufferSize = 3145728)
        {
            if (!File.Exists(fromPath))
            {
                return false;
            }
            if (File.Exists(toPath))
            {
                return true;
            }
            if (bufferSize < 100)
            {
                bufferSize = 1024 * 3 * 1024;
            }
            System.IO.FileStream fs = null;
            System.IO.FileStream tofs = null;
            try
            {
                byte[] b = new byte[bufferSize];
                fs = new System.IO.FileStream(fromPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                tofs = new System.IO.FileStream(toPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                Int64 AllSize = fs.Length;
                Int64 HasSize = 0;
                FileUtil.CopyProgressResult copyProgressResult = FileUtil.CopyProgressResult.Continue;
                do
                {
                    int nLen = fs.Read(b, 0, b.Length);
                    if (nLen == 0) break;
                    tofs.Write(b, 0, nLen);
                    HasSize += nLen;
                    if (copyProgressEvent != null)
                    {
                        // The percentage is computed as in the other overload, with userObj as the
                        // fourth argument.
                        copyProgressResult = copyProgressEvent(AllSize, HasSize, (int)((HasSize * 100) / AllSize), userObj);
                        if (copyProgressResult == FileUtil.CopyProgressResult.Cancel)
                        {
                            break;
                        }
                    }
                } while (true);
                // Cancel handling matches the other overload: the partial target is deleted and
                // false is returned.
                if (copyProgressResult == FileUtil.CopyProgressResult.Cancel)
                {
                    DeleteUnfinishedCopy(tofs, toPath);
                    return false;
                }
                if (copyProgressEvent != null)
                {
                    copyProgressEvent(AllSize, AllSize, 100, userObj);
                }
            }
            catch (Exception)
            {
                if (tofs != null)
                {
                    DeleteUnfinishedCopy(tofs, toPath);
                }
                return false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
                if (tofs != null)
                {
                    tofs.Close();
                    tofs.Dispose();
                    tofs = null;
                }
                GC.Collect();
                GC.Collect();
            }
            return true;
        }
    }
}
