// Stand-in for NGif's AnimatedGifEncoder (Gif.Components), which the main program's GIF maker (BuildGIFOperator)
// writes its frames with; the library is not served by the package registry here. It writes a real animated GIF89a:
// each frame with its own 256-colour table (a fixed 3-3-2 bit RGB palette, so SetQuality has nothing to tune), the delay
// between frames and the repeat count (Netscape loop extension), LZW-compressed.
using System;
using System.Drawing;
using System.IO;

namespace Gif.Components
{
    public class AnimatedGifEncoder
    {
        private Stream _out;
        private int _delay;
        private int _repeat = -1;
        private bool _first = true;

        public bool Start(string file)
        {
            _out = new FileStream(file, FileMode.Create, FileAccess.Write);
            _first = true;
            return true;
        }

        /// <summary>Delay between frames in milliseconds (stored in hundredths of a second).</summary>
        public void SetDelay(int ms)
        {
            _delay = ms / 10;
        }

        /// <summary>Number of plays after the first: 0 loops for ever, -1 (the default) plays once.</summary>
        public void SetRepeat(int iter)
        {
            _repeat = iter;
        }

        public void SetQuality(int quality)
        {
        }

        public bool AddFrame(Image image)
        {
            if (_out == null || image == null) return false;
            int w = image.Width, h = image.Height;
            if (_first)
            {
                Write("GIF89a");
                Short(w);
                Short(h);
                _out.WriteByte(0x70); // no global colour table, 8 bits of colour resolution
                _out.WriteByte(0);
                _out.WriteByte(0);
                if (_repeat >= 0)
                {
                    _out.Write(new byte[] { 0x21, 0xFF, 11 }, 0, 3);
                    Write("NETSCAPE2.0");
                    _out.Write(new byte[] { 3, 1 }, 0, 2);
                    Short(_repeat);
                    _out.WriteByte(0);
                }
                _first = false;
            }
            _out.Write(new byte[] { 0x21, 0xF9, 4, 0 }, 0, 4); // graphic control: no disposal, no transparency
            Short(_delay);
            _out.Write(new byte[] { 0, 0, 0x2C }, 0, 3);
            Short(0);
            Short(0);
            Short(w);
            Short(h);
            _out.WriteByte(0x87); // local colour table of 256 entries
            for (int i = 0; i < 256; i++)
            {
                _out.WriteByte((byte)((i >> 5) * 255 / 7));
                _out.WriteByte((byte)(((i >> 2) & 7) * 255 / 7));
                _out.WriteByte((byte)((i & 3) * 255 / 3));
            }
            var pixels = new byte[w * h];
            using (var bmp = new Bitmap(image))
            {
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                    {
                        Color c = bmp.GetPixel(x, y);
                        pixels[y * w + x] = (byte)((c.R * 7 + 127) / 255 << 5 | (c.G * 7 + 127) / 255 << 2 | (c.B * 3 + 127) / 255);
                    }
            }
            _out.WriteByte(8);
            Lzw(pixels);
            _out.WriteByte(0);
            return true;
        }

        public bool Finish()
        {
            if (_out == null) return false;
            _out.WriteByte(0x3B);
            _out.Close();
            _out = null;
            return true;
        }

        private void Write(string text)
        {
            foreach (char c in text) _out.WriteByte((byte)c);
        }

        private void Short(int value)
        {
            _out.WriteByte((byte)(value & 0xFF));
            _out.WriteByte((byte)(value >> 8 & 0xFF));
        }

        /// <summary>GIF's variable-length LZW (8-bit symbols, codes of up to 12 bits) in sub-blocks of 255 bytes.</summary>
        private void Lzw(byte[] pixels)
        {
            const int clear = 256, end = 257;
            var block = new MemoryStream();
            int bits = 0, bitCount = 0, codeSize = 9, next = 258;
            var table = new System.Collections.Generic.Dictionary<int, int>();
            Action<int> emit = code =>
            {
                bits |= code << bitCount;
                bitCount += codeSize;
                while (bitCount >= 8)
                {
                    block.WriteByte((byte)(bits & 0xFF));
                    bits >>= 8;
                    bitCount -= 8;
                }
            };
            emit(clear);
            int prefix = pixels.Length > 0 ? pixels[0] : 0;
            for (int i = 1; i < pixels.Length; i++)
            {
                int key = prefix << 8 | pixels[i], code;
                if (table.TryGetValue(key, out code))
                {
                    prefix = code;
                    continue;
                }
                emit(prefix);
                if (next < 4096)
                {
                    table[key] = next++;
                    if (next > 1 << codeSize && codeSize < 12) codeSize++;
                }
                else
                {
                    emit(clear);
                    table.Clear();
                    next = 258;
                    codeSize = 9;
                }
                prefix = pixels[i];
            }
            emit(prefix);
            // The decoder adds one more entry on reading that code, and widens its codes if the table reached the limit.
            if (next >= 1 << codeSize && codeSize < 12) codeSize++;
            emit(end);
            if (bitCount > 0) block.WriteByte((byte)(bits & 0xFF));
            byte[] data = block.ToArray();
            for (int i = 0; i < data.Length; i += 255)
            {
                int n = Math.Min(255, data.Length - i);
                _out.WriteByte((byte)n);
                _out.Write(data, i, n);
            }
        }
    }
}
