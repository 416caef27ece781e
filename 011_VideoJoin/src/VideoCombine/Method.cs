/*
 * Static helpers for the join step: two read the largest width and height from "W*H" strings, one
 * picks the value nearest a target, and CombineAVIFiles merges AVI files into one output by
 * running an external ffmpeg_C.exe. CombineAVIFiles works in three rounds, each with an argument
 * list built by StringAppend and run by StartMerge. Up to 20 inputs go into each TempCom file, up
 * to 20 of those go into each TempComEnd file, and all TempComEnd files go into the output.
 * StartMerge waits for each process to exit, so the rounds run strictly in order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Soft.Logging;
using Soft.VideoBase;
using System.Runtime.CompilerServices;

namespace VideoCombine
{
    public class Method
    {

        /// <summary>
        /// The protected constructor keeps outside code from creating instances, so the members are
        /// reached through the class name.
        /// </summary>
        protected Method()
        {
        }

        /// <summary>
        /// 获取最大宽度
        /// </summary>
        /// <returns></returns>
        public static int GetWidthMax(List<string> resolution)
        {
            if (resolution.Count == 0)
            {
                return 0;
            }
            int[] values = new int[resolution.Count];
            for (int i = 0; i < resolution.Count; i++)
            {
                // Each entry is read as "W*H", so "640*480" yields 640. A part that does not parse
                // leaves 0 in its slot, so it only wins when every entry fails.
                int.TryParse(resolution[i].Split(new char[] { '*' })[0], out values[i]);
            }
            return values.Max();
        }

        /// <summary>
        /// 获取最大高度
        /// </summary>
        /// <returns></returns>
        public static int GetHeightMax(List<string> resolution)
        {
            if (resolution.Count == 0)
            {
                return 0;
            }
            int[] values = new int[resolution.Count];
            for (int i = 0; i < resolution.Count; i++)
            {
                // The height is the part after '*'. An entry with no '*' has no second part and
                // throws IndexOutOfRangeException.
                int.TryParse(resolution[i].Split(new char[] { '*' })[1], out values[i]);
            }
            return values.Max();
        }

        /// <summary>
        /// 获取最近的值
        /// </summary>
        /// <param name="values">可选的值集合</param>
        /// <param name="value">目标值</param>
        /// <returns></returns>
        public static int GetValueClose(List<int> values, int value = 25)
        {
            // values must hold at least one entry. Only a strictly smaller distance replaces the
            // current pick, so the first nearest value is kept: for 25 with {24, 30, 26} the
            // result is 24, and 26 at equal distance does not replace it.
            int valueDelta = Math.Abs(values[0] - value);
            int index = 0;
            for (int i = 0; i < values.Count - 1; i++)
            {
                if (Math.Abs(values[i + 1] - value) < valueDelta)
                {
                    valueDelta = Math.Abs(values[i + 1] - value);
                    index = i + 1;
                }
            }
            return values[index];
        }

        /// <summary>
        /// 合并后生成目标文件
        /// </summary>
        /// <param name="files">需要合并的文件名集合。</param>
        /// <param name="outputFile">输出文件名。</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CombineAVIFiles(string[] files, string outputFile, bool isdeltemp = true, bool isdelSource = false)
        {
            if (files == null || files.Length == 0)
            {
                return;
            }

            SoftLogger.Logger.Info("开始执行合成过程。");

            // A single file is moved, not merged. An existing output is deleted first, a failure
            // is only logged, and the delete flags are not applied on this path.
            if (files.Length == 1)
            {
                try
                {
                    //把临时文件移动到指定位置
                    if (File.Exists(outputFile))
                    {
                        File.Delete(outputFile);
                    }
                    File.Move(files[0], outputFile);
                }
                catch
                {
                    SoftLogger.Logger.Info("拷贝文件失败。");
                }
                return;
            }

            //文件分割成“Files”组。
            int groupCount = files.Length % 20 == 0 ? files.Length / 20 : files.Length / 20 + 1;
            StringBuilder fileStr = new StringBuilder(2000);
            for (int i = 0; i < groupCount; i++)
            {
                //清空
                fileStr.Clear();
                // StringAppend skips any path that does not exist, so a missing input is left out
                // of its group rather than stopping the merge.
                for (int j = i * 20; (j < (i + 1) * 20) && j < files.Length; j++)
                {
                    StringAppend(files[j], fileStr);
                }
                //开始合并（临时合并在_TempCom文件名后面）
                StartMerge(string.Format("-o \"{1}\" -i {0} -orderby PTS", fileStr, TempComPath(outputFile, i)));
            }

            //groupCount分组数量同时作为第二次合并文件数量。每20个合并一个文件
            int groupCount1 = groupCount % 20 == 0 ? groupCount / 20 : groupCount / 20 + 1;
            // Each group count is a ceiling of a division by 20. For example, 45 files give 3
            // groups of 20, 20 and 5, merged into TempCom0 to TempCom2. groupCount1 is then 1, so
            // TempComEnd0 takes all three and the final round reads that single file.
            for (int i = 0; i < groupCount1; i++)
            {
                //清空
                fileStr.Clear();
                for (int j = i * 20; (j < (i + 1) * 20) && j < groupCount; j++)
                {
                    StringAppend(TempComPath(outputFile, j), fileStr);
                }
                //开始合并（临时合并在_TempComEnd文件名后面）
                StartMerge(string.Format("-o \"{1}\" -i {0} -orderby PTS", fileStr, TempComEndPath(outputFile, i)));
            }

            //睡眠一秒为了确定临时文件保存完毕。
            Thread.Sleep(1000);
            //清空，最终合并，在文件名后面直接添加
            fileStr.Clear();
            for (int i = 0; i < groupCount1; i++)
            {
                StringAppend(TempComEndPath(outputFile, i), fileStr);
            }
            //开始合并（正式文件）
            StartMerge(string.Format("-o \"{1}\" -i {0} -orderby PTS", fileStr, outputFile));


            //删除临时文件
            if (isdeltemp)
            {
                // Intermediate files are removed only after the final merge has read them. Each
                // failed delete is logged and the loop goes on.
                for (int i = 0; i < groupCount; i++)
                {
                    try
                    {
                        File.Delete(TempComPath(outputFile, i));
                    }
                    catch (Exception ex)
                    {
                        SoftLogger.Logger.Info(ex.Message);
                    }
                }

                for (int i = 0; i < groupCount1; i++)
                {
                    try
                    {
                        File.Delete(TempComEndPath(outputFile, i));
                    }
                    catch (Exception ex)
                    {
                        SoftLogger.Logger.Info(ex.Message);
                    }
                }
            }

            //删除源文件
            if (isdelSource && File.Exists(outputFile))
            {
                // Inputs are deleted only when the output file exists after the final merge, and
                // each failure is logged and skipped.
                foreach (var file in files)
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception ex)
                    {
                        SoftLogger.Logger.Info(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// 设置临时合成文件格式2
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private static string TempComEndPath(string dst, int index)
        {
            // The extension is replaced by a numbered suffix: D:\out\x.avi with index 2 gives
            // D:\out\x_TempComEnd2.avi.
            string ext = Path.GetExtension(dst);
            return dst.Replace(ext, @"_TempComEnd" + index.ToString() + @".avi");
        }

        /// <summary>
        /// 设置临时合成文件格式
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private static string TempComPath(string dst, int index)
        {
            // This is the same naming as the final-round temporaries, but for the first round:
            // D:\out\x.avi with index 0 gives D:\out\x_TempCom0.avi.
            string ext = Path.GetExtension(dst);
            return dst.Replace(ext, @"_TempCom" + index.ToString() + @".avi");
        }

        /// <summary>
        /// 开始执行批量合成命令
        /// </summary>
        /// <param name="cmdCom"></param>
        private static void StartMerge(string cmdCom)
        {
            // The tool is looked up in a folder under the application's startup path. Any failure,
            // such as a missing executable, is logged and swallowed, so CombineAVIFiles goes on
            // with the next round.
            try
            {
                //ffmpeg_c的路径
                string ffmpegc = Path.Combine(Application.StartupPath, @"Python27\Scripts\ffmpeg_C.exe");

                SoftLogger.Logger.Info(string.Format("ffmpeg_C.exe路径====>{0}\r\n合成命令为=====>{1}", ffmpegc, cmdCom));

                Process process = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo(ffmpegc, cmdCom)
                {
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                process.StartInfo = startInfo;
                // WaitForExit blocks until the tool ends, then a fixed two-second sleep follows.
                // The exit code is not read.
                process.Start();
                //等待进程退出
                process.WaitForExit();
                //睡眠两秒，等待文件保存完毕。
                Thread.Sleep(2000);
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
            }
        }

        private static void StringAppend(string dst, StringBuilder fileStr)
        {
            if (File.Exists(dst))
            {
                // Each existing path is written as "|path ", so a group's argument reads like -i
                // |a.avi |b.avi followed by -orderby PTS. The paths are not quoted.
                fileStr.Append(@"|" + dst + @" ");
            }
            else
            {
                SoftLogger.Logger.Info(string.Format("文件:{0}不存在", dst));
            }
        }
    }


}
