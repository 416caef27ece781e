/*
 * Checks Soft.Utils helpers: reading times from file names, pinyin initials, FileUtil's chunked
 * copy with its progress callback, MessageBoxEx keyboard handling, YUV 4:2:0 to BGR24 conversion
 * into padded rows, and a bitmap copy that cannot lock its source. Answer drives a modal box
 * through a WinForms timer that fires while Show blocks. Convert and the odd-width test pin
 * managed arrays so the converters can take raw pointers, and they free the handles in finally
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Soft.Utils;
using Xunit;

namespace BraviVel.Tests.Core
{
    public class UtilsJobTests
    {
        [Fact]
        public void StringUtilReadsTheTimeFromAFileName()
        {
            // The yyyy-MM-dd_HH-mm-ss part of the name gives a single time, and a name without one
            // gives an empty result.
            Assert.Equal(new[] { new DateTime(2023, 5, 6, 7, 8, 9) }, StringUtil.GetFileTimeFromNameString(@"D:\rec\ch01_2023-05-06_07-08-09.mp4"));
            Assert.Empty(StringUtil.GetFileTimeFromNameString("clip.mp4"));
        }

        [Fact]
        public void GivesThePinyinInitialsOfAChineseName()
        {
            Assert.Equal("ZSF", PinYinUtil.GetPym("张三丰"));
            // Non-Chinese characters pass through, with letters upper-cased: "王a1" gives "WA1".
            Assert.Equal("WA1", PinYinUtil.GetPym("王a1"));
        }

        [Fact]
        public void FileUtilCopiesWithProgressAndCancels()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bvtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string src = Path.Combine(dir, "a.bin"), dst = Path.Combine(dir, "b.bin"), cancelled = Path.Combine(dir, "c.bin");
            // At 10000 bytes with 4096-byte chunks the copy takes three chunks. The fixed seed
            // makes the data repeatable.
            byte[] data = new byte[10000];
            new Random(1).NextBytes(data);
            File.WriteAllBytes(src, data);

            var percents = new List<int>();
            Assert.True(FileUtil.CopyFile(src, dst, (total, done, percent) => { percents.Add(percent); return FileUtil.CopyProgressResult.Continue; },
                FileUtil.CopyFileFlags.COPY_FILE_FAIL_IF_EXISTS, 4096));
            Assert.Equal(data, File.ReadAllBytes(dst));
            // The percentages are truncated: 4096*100/10000 = 40.96 gives 40, 8192 gives 81 and
            // 10000 gives 100. A further report of 100 follows the last chunk.
            Assert.Equal(new[] { 40, 81, 100, 100 }, percents);

            // Returning Cancel makes CopyFile return false, and the partial destination must not
            // remain.
            Assert.False(FileUtil.CopyFile(src, cancelled, (total, done, percent) => FileUtil.CopyProgressResult.Cancel,
                FileUtil.CopyFileFlags.COPY_FILE_FAIL_IF_EXISTS, 4096));
            Assert.False(File.Exists(cancelled));
        }

        [Fact]
        public void FileUtilCopiesAgainAfterACopyThatFailedPartway()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bvtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string src = Path.Combine(dir, "a.bin"), dst = Path.Combine(dir, "b.bin");
            byte[] data = new byte[10000];
            new Random(2).NextBytes(data);
            File.WriteAllBytes(src, data);

            // An exception from the callback becomes a false result. The retry uses
            // COPY_FILE_FAIL_IF_EXISTS, so it only succeeds if the failed copy left no destination
            // file.
            Assert.False(FileUtil.CopyFile(src, dst, (total, done, percent) => { throw new IOException("read failed"); },
                FileUtil.CopyFileFlags.COPY_FILE_FAIL_IF_EXISTS, 4096));
            Assert.True(FileUtil.CopyFile(src, dst, (total, done, percent) => FileUtil.CopyProgressResult.Continue,
                FileUtil.CopyFileFlags.COPY_FILE_FAIL_IF_EXISTS, 4096));
            Assert.Equal(data, File.ReadAllBytes(dst));
        }

        [Fact]
        public void MessageBoxExKeepsAYesNoBoxOpenOnTabAndGivesTheButtonThenPressed()
        {
            // The first box is answered with its Y key; in the second the user tabs on and presses No.
            Assert.Equal(DialogResult.Yes, Answer(box => Press(box, Keys.Y)));
            // Counts the ticks on which a visible box was found; the first tick presses Tab and a
            // later one clicks No.
            int ticks = 0;
            Assert.Equal(DialogResult.No, Answer(box =>
            {
                // Tab must not close the box, otherwise the next tick would find no box to click.
                if (++ticks == 1) Press(box, Keys.Tab);
                else box.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.No).PerformClick();
            }));
        }

        private static void Press(Form box, Keys key)
        {
            // 0x0100 is the Win32 key-down message, with the key code in wParam.
            Message down = Message.Create(box.Handle, 0x0100, (IntPtr)(int)key, IntPtr.Zero);
            // Sends the key through the form's own key preprocessing, as typing it would.
            box.PreProcessMessage(ref down);
        }

        /// <summary>Shows a Yes/No MessageBoxEx and hands it to the action on each timer tick while it is up.</summary>
        private static DialogResult Answer(Action<Form> onBox)
        {
            // This is the WinForms timer, so its Tick runs on the UI thread through the modal
            // box's message loop while Show blocks.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.OfType<MessageBoxEx>().FirstOrDefault(f => f.Visible);
                    if (box != null) onBox(box);
                };
                timer.Start();
                // Show returns only once the box is answered; the timer is disposed after that.
                return MessageBoxEx.Show("Delete the recording?", "Recorder", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
        }

        [Fact]
        public void Yuv420ToRgbGivesTheRightPixel()
        {
            // A 2x2 red frame in BT.601: Y=81, U=90, V=240. I420 holds U before V, YV12 V before U.
            Assert.Equal(new byte[] { 0, 0, 254, 0, 0, 254, 0, 0, 0, 0, 254, 0 }, Convert(new byte[] { 81, 81, 81, 81, 90, 240 }, YuvUtil.Yv12UVToRgb24Downward));
            // The same pixel with U and V swapped, for the converter that reads V first.
            Assert.Equal(new byte[] { 0, 0, 254, 0, 0, 254, 0, 0, 0, 0, 254, 0 }, Convert(new byte[] { 81, 81, 81, 81, 240, 90 }, YuvUtil.Yv12ToRgb24Downward));
        }

        [Fact]
        public void Yuv420ToRgbKeepsTheRowsOfAnOddWidthFrame()
        {
            // A 5x4 I420 frame, black in rows 0-1 and white in rows 2-3; BGR rows of 15 bytes padded to 16.
            byte[] frame = new byte[40];
            // The Y plane is 20 bytes: the first 10 (rows 0-1) are 16, black, and the next 10 are
            // 255, white. The remaining chroma bytes of 128 add no colour.
            for (int i = 0; i < frame.Length; i++) frame[i] = (byte)(i < 10 ? 16 : i < 20 ? 255 : 128);
            // Four padded rows of 16 bytes use 64 bytes; the extra 32 must stay zero.
            byte[] rgb = new byte[96];
            var src = GCHandle.Alloc(frame, GCHandleType.Pinned);
            var dst = GCHandle.Alloc(rgb, GCHandleType.Pinned);
            try { YuvUtil.Yv12UVToRgb24Downward(src.AddrOfPinnedObject(), dst.AddrOfPinnedObject(), 5, 4); }
            finally { src.Free(); dst.Free(); }
            // Each row holds 5 pixels times 3 bytes = 15 bytes, padded to 16.
            for (int row = 0; row < 4; row++)
                for (int x = 0; x < 15; x++)
                    Assert.Equal(row < 2 ? 0 : 255, rgb[row * 16 + x]);
            Assert.All(rgb.Skip(64), b => Assert.Equal(0, b));
        }

        [Fact]
        public void BmpRgb24ToRgb24BufferReportsABitmapItCannotLock()
        {
            using (var bmp = new System.Drawing.Bitmap(3, 2, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                // Locking the bitmap here first makes the method's own lock on it fail.
                var data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, 3, 2), System.Drawing.Imaging.ImageLockMode.ReadOnly, bmp.PixelFormat);
                // 3 x 2 pixels at 3 bytes each = 18 bytes.
                IntPtr buffer = Marshal.AllocHGlobal(18);
                try { Assert.ThrowsAny<Exception>(() => YuvUtil_V2.BmpRgb24ToRgb24Buffer(bmp, buffer)); }
                finally { Marshal.FreeHGlobal(buffer); bmp.UnlockBits(data); }
            }
        }

        private static byte[] Convert(byte[] frame, Action<IntPtr, IntPtr, int, int> convert)
        {
            // Rows of 2 BGR pixels padded to 8 bytes; the first 12 bytes cover row 0, its padding and row 1's first pixel.
            var src = GCHandle.Alloc(frame, GCHandleType.Pinned);
            // Each row is 2 pixels times 3 = 6 bytes, padded to 8; two rows need 16 bytes.
            var rgb = new byte[16];
            var dst = GCHandle.Alloc(rgb, GCHandleType.Pinned);
            try { convert(src.AddrOfPinnedObject(), dst.AddrOfPinnedObject(), 2, 2); }
            finally { src.Free(); dst.Free(); }
            byte[] head = new byte[12];
            Array.Copy(rgb, head, 12);
            return head;
        }
    }
}
