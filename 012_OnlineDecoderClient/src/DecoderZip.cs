/*
 * Thin static wrappers around Zip: one extracts a single archive, one builds a single archive, and
 * CompressFolder zips each subfolder of a directory into its own archive.
 */
using System;
using System.IO;
using System.Linq;

namespace OnlineDecoderClient
{
    static class DecoderZip
    {

        /// <summary>
        /// 解压Zip
        /// </summary>
        /// <param name="soureFolder">源文件夹</param>
        /// <param name="destFolder">目标文件夹</param>
        /// <param name="zipFileName">zip文件</param>
        public static bool UnCompress(string soureFolder, string destFolder,string zipFileName)
        {
            // Passes the ZipResult's Errors flag straight back to the caller.
            ZipResult result=  Zip.Decompress(soureFolder,destFolder,zipFileName);
            System.Diagnostics.Debug.WriteLine(string.Format("解压成功：{0}", destFolder));
            
            return result.Errors;
        }

        /// <summary>
        /// 压缩Zip
        /// </summary>
        /// <param name="soureFolder">源文件夹</param>
        /// <param name="destFolder">目标文件夹</param>
        /// <param name="zipFileName">Zip文件名</param>
        public static bool Compress(string soureFolder, string destFolder, string zipFileName)
        {
            ZipResult result = Zip.Compress(soureFolder,destFolder , zipFileName);
            System.Diagnostics.Debug.WriteLine(string.Format("压缩成功：{0}", soureFolder));
            return result.Errors;
        }


        /// <summary>
        /// 压缩文件目录下的接下所有的子目录
        /// </summary>
        /// <param name="folderName">目录</param>
        public static void CompressFolder(string folderName)
        {
            // A folder that does not exist is ignored silently.
            DirectoryInfo dir = new DirectoryInfo(folderName);
            if (!dir.Exists)
            {
                return;
            }
            // Only immediate children are listed; each one is compressed into folderName itself as
            // "<child name>.zip", so folderName\lib becomes folderName\lib.zip.
            DirectoryInfo[] dirs = dir.GetDirectories();
            for (int i = 0; i < dirs.Count(); i++)
            {
                string path = dirs[i].FullName;
                Compress(path,folderName,dirs[i].Name+".zip");
            }
        }
    }
}
